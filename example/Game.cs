using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays Unity's part for the game: starts it from the first scene and carries out one command a
// line: click NAME, key space, touch PHASE X Y, tilt X, frames N, pause, resume, show, quit.
public static class Game
{
    public static void Start()
    {
        // Scenes are registered before the first scene is loaded.
        Scenes.Register();
        Engine.LoadFirstScene("Preloader");
    }

    // false once the game is to quit
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // touch needs a phase and two coordinates, four words in all; the other listed commands
        // need one argument. pause, resume, show and quit take none and pass through.
        if (words.Length < (words[0] == "touch" ? 4 : 2) && words[0] is "click" or "key" or "touch" or "tilt" or "frames")
        {
            output.WriteLine("missing argument to " + words[0]);
            return true;
        }
        // Every command that reaches the loop below advances one frame, unless frames sets another
        // count. A count of zero or less runs no frames.
        int frames = 1;
        switch (words[0])
        {
            case "click":
                // Only enabled, interactable buttons count. If several share a name, the first one
                // found is used.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1] && b.enabled && b.interactable);
                if (button == null)
                {
                    output.WriteLine("no button " + words[1]);
                    break;
                }
                // The button is selected before its handlers run, as a pointer click would leave
                // it.
                EventSystem.current?.SetSelectedGameObject(button.gameObject);
                button.onClick.Invoke();
                break;
            case "key":
                Engine.PressKey(words[1]);
                break;
            case "touch":
                // Phase names match in any letter case. A bad phase or number throws out of Run.
                Engine.SetTouches(new Touch { phase = Enum.Parse<TouchPhase>(words[1], true), position = new Vector2(Number(words[2]), Number(words[3])) });
                break;
            case "tilt":
                Engine.SetTilt(new Vector3(Number(words[1]), 0f, 0f));
                break;
            case "frames":
                frames = int.Parse(words[1]);
                break;
            case "pause":
            case "resume":
                Engine.SendApplicationPause(words[0] == "pause");
                break;
            case "show":
                // show and the error paths return before the frame loop, so they leave game time
                // untouched.
                Show(output);
                return true;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command " + words[0]);
                return true;
        }
        for (int i = 0; i < frames; i++) Engine.RunFrame();
        return true;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any machine locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // the screen: scene, texts, clickable buttons and, in Gameplay, the ball, planets, enemies and coins
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text text in Object.FindObjectsOfType<Text>())
            output.WriteLine("text " + text.name + ": " + text.text.Replace("\n", " "));
        foreach (Button button in Object.FindObjectsOfType<Button>())
            if (button.enabled && button.interactable) output.WriteLine("button " + button.name);
        // The ball and level objects are read only in the Gameplay scene.
        if (SceneManager.GetActiveScene().name != "Gameplay") return;
        Ball ball = Ball.Instance;
        if (ball.gameObject.activeInHierarchy)
            output.WriteLine("ball " + (Vector2)ball.transform.position + " scale " + ball.transform.localScale.x.ToString("F2") + " on " + ball.attached.name + " wearing " + ball.GetComponent<SpriteRenderer>().sprite.name);
        foreach (Obstacle planet in Object.FindObjectsOfType<Obstacle>())
            output.WriteLine("planet " + planet.name + " " + (Vector2)planet.transform.position);
        foreach (RotateObstacle enemy in Object.FindObjectsOfType<RotateObstacle>())
            output.WriteLine("enemy " + enemy.name + " " + (Vector2)enemy.transform.position);
        foreach (Coin_Script coin in Object.FindObjectsOfType<Coin_Script>())
            if (coin.tag == "coin") output.WriteLine("coin " + (Vector2)coin.transform.position);
    }
}
