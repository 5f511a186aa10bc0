/*
 * Runs the level-selection screen. Start wires the back button, the message close button and Play
 * onto every level button, then restores whichever of three level pages saveData.CurrentScreen
 * names and clears that record. Play finds the clicked button through the EventSystem and reads
 * its Level_Configuration. It starts the level when the saved max level reaches its stage number;
 * otherwise it shows the not-found panel and records it in CurrentScreen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Selection_UI : MonoBehaviour
{
	//For Singleton
	public static Selection_UI Instance;
	//For initation into level
	public static bool res = false;

	//Buttons for clicking..
	public List<UnityEngine.UI.Button> buttons = new List<UnityEngine.UI.Button>();
	public UnityEngine.UI.Button backbutton;

	public static bool changed;

	int index;

	public static bool BuyB;

	//Levels screens here..
	public GameObject Levels1;
	public GameObject Levels2;
	public GameObject Levels3;

	string choice;

	public GameObject notFoundPanel;
	public UnityEngine.UI.Button closemessage;

	string extraScreenHandler;

	void Start()
	{
		// Instance is assigned in Start, so it is null before this object's Start runs.
		Instance = this;
		backbutton.onClick.AddListener(CloseSelection);

		//add Play to every level button
		for (int i = 0; i < buttons.Count; i++)
		{
			
			// Every button shares one handler; Play tells them apart by reading the currently
			// selected object.
			buttons[i].onClick.AddListener(Play);
		}
		closemessage.onClick.AddListener(closethemessage);
		if (saveData.Instance.CurrentScreen != null)
		{
			// Only the names Levels1 to Levels3 are matched; any other value, such as the panel
			// name Play stores, stays in place and the pages keep their scene state.
			if (saveData.Instance.CurrentScreen == "Levels1")
			{
				saveData.Instance.CurrentScreen = null;
				Levels1.SetActive(true);
				Levels2.SetActive(false);
				Levels3.SetActive(false);
			}
			else if (saveData.Instance.CurrentScreen == "Levels2")
			{
				saveData.Instance.CurrentScreen = null;
				Levels1.SetActive(false);
				Levels2.SetActive(true);
				Levels3.SetActive(false);
			}
			else if (saveData.Instance.CurrentScreen == "Levels3")
			{
				saveData.Instance.CurrentScreen = null;
				Levels1.SetActive(false);
				Levels2.SetActive(false);
				Levels3.SetActive(true);
			}
		}
	}

    public void closethemessage()
    {
		if (UIHandler.instance != null)
		{
			UIHandler.instance.uiButtonClicked();
		}

		notFoundPanel.SetActive(false);
		// Puts back the screen held in extraScreenHandler, replacing the panel name stored by
		// Play.
		saveData.Instance.CurrentScreen = extraScreenHandler;
    }
    public void Play()
	{
		if (UIHandler.instance != null)
		{
			UIHandler.instance.uiButtonClicked();
		}

		// Renames this selection object to the clicked button's name.
		this.name = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name;
		Level level = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Level_Configuration>().level;

		

		if (level != null)
		{
			// Example: Stage_Number 5 with maxLevelReached 4 shows the panel, while
			// maxLevelReached 5 or more starts the level.
			if (saveData.Instance.mData.maxLevelReached >= level.Stage_Number)
			{
				// Mode 1 marks level play; Obstacle recycles planets only in mode 0.
				GameManager.instance.GameMode = 1;
				GameManager.instance.CurrentLevel = level;
				GameManager.instance.increasePlayedGames();
				Debug.Log("Level Found");

				dataAnalysis.instance.setLevel_StartEvent("Level " + level.Stage_Number);
				LevelSelector.Instance.LoadLevel("Gameplay");
			}
			else
            {
				notFoundPanel.SetActive(true);
				saveData.Instance.CurrentScreen = notFoundPanel.name;
            }
		}
	}

	public void CloseSelection()
	{
		if (UIHandler.instance != null)
		{
			UIHandler.instance.uiButtonClicked();
		}
		LevelSelector.Instance.LoadLevel("MainMenu");
	}

}
