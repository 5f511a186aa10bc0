using UnityEngine;

//Level opened by the level button this is on
public class Level_Configuration : MonoBehaviour
{
	public Level level;
}
