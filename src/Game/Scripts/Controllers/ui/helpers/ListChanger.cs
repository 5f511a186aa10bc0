/*
 * Pages through the GameObjects in lists one at a time, wrapping at both ends, and turns the old
 * page off and the new one on. Each click also calls UIHandler.uiButtonClicked when a UIHandler
 * exists.
 */
using UnityEngine;

public class ListChanger : MonoBehaviour {

    public GameObject[] lists;
    /// <summary>
    /// Index of the page currently on. It starts at 0, so lists[0] should start active.
    /// </summary>
    private int currentSelectedList = 0;

    public void right()
    {
        if (UIHandler.instance != null)
        {
            UIHandler.instance.uiButtonClicked();
        }
        int length = lists.Length;
        // From the last index, right wraps to 0. With three lists, index 2 turns lists[2] off and
        // lists[0] on.
        if (currentSelectedList == (length-1)) {
            currentSelectedList = 0;
            lists[length - 1].SetActive(false);
            lists[0].SetActive(true);
        } else if (currentSelectedList >= 0)
        {
            currentSelectedList += 1;
            lists[currentSelectedList-1].SetActive(false);
            lists[currentSelectedList].SetActive(true);
        }
    }

    public void left()
    {
        if (UIHandler.instance != null)
        {
            UIHandler.instance.uiButtonClicked();
        }
        int length = lists.Length;
        // From index 0, left wraps to the last index. With three lists, it turns lists[0] off and
        // lists[2] on.
        if (currentSelectedList == 0)
        {
            currentSelectedList = length -1;
            lists[0].SetActive(false);
            lists[currentSelectedList].SetActive(true);
        } else if (currentSelectedList <= (length - 1))
        {
            currentSelectedList -= 1;
            lists[currentSelectedList + 1].SetActive(false);
            lists[currentSelectedList].SetActive(true);
        }
    }
}
