// The start: plays the Unity player's part. Loads scene 0, then follows typed commands, one a
// line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// This is the step passed to every PlayerLoop.Frame call here; wait divides its seconds by it
    /// to get a frame count.
    /// </summary>
    public const float FrameTime = 0.02f;

    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>A fresh engine with the scenes and prefabs registered, scene 0 loaded.</summary>
    public static void Start()
    {
        PlayerLoop.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        PlayerLoop.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // The line splits into at most four parts, so the fourth keeps any spaces: "send Board
        // SetText hello world" gives words[3] = "hello world". A blank line gives no words and an
        // empty command, which ends as an unknown command.
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "show" && words.Length == 1)
        {
            Console.WriteLine("scene: " + PlayerLoop.sceneName);
            foreach (GameObject root in PlayerLoop.Roots())
                Show(root, 0);
            return;
        }
        // The seconds are rounded to whole frames, so "wait 1" gives 1 / 0.02 = 50 frames, and a
        // zero or negative time runs none.
        if (command == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                PlayerLoop.Frame(FrameTime);
            return;
        }
        // The key name is matched ignoring case, so "key escape" works; a name TryParse rejects
        // falls through to unknown command.
        if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key))
        {
            PlayerLoop.PressKey(key);
            PlayerLoop.Frame(FrameTime);
            return;
        }
        if (command == "load" && words.Length == 2)
        {
            if (int.TryParse(words[1], out int index))
                Application.LoadLevel(index);
            else
                Application.LoadLevel(words[1]);
            PlayerLoop.Frame(FrameTime);
            return;
        }
        bool send = command == "send" && words.Length >= 3;
        bool onObject = (command == "press" || command == "release" || command == "aim") && words.Length == 2;
        if (!send && !onObject)
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("no object: " + words[1]);
            return;
        }
        // aim needs an object tagged Player that carries a MyFpsController, as GamePlay builds; it
        // only turns that camera and runs no frame.
        if (command == "aim")
        {
            Transform cam = GameObject.FindGameObjectWithTag("Player").GetComponent<MyFpsController>().FpsMain.transform;
            cam.rotation = Quaternion.LookRotation(target.transform.position - cam.position);
            return;
        }
        // A fourth word goes through Argument, so "send Soldier Hit 10" passes the int 10.
        if (send && words.Length == 4)
            target.SendMessage(words[2], Argument(words[3]));
        else if (send)
            target.SendMessage(words[2]);
        else
        {
            // touchCount is set before OnPress goes out, so a receiver sees 1 during press and 0
            // during release.
            Input.touchCount = command == "press" ? 1 : 0;
            target.SendMessage("OnPress", command == "press");
        }
        PlayerLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Tries int, then bool, then keeps the text: 10 gives an int, True gives a bool and 1.5 stays
    /// a string.
    /// </summary>
    static object Argument(string text)
    {
        if (int.TryParse(text, out int number))
            return number;
        if (bool.TryParse(text, out bool flag))
            return flag;
        return text;
    }

    static void Show(GameObject go, int depth)
    {
        UILabel label = go.GetComponent<UILabel>();
        UISlider slider = go.GetComponent<UISlider>();
        // A label's text wins over a slider's value, and the value prints with up to two decimals,
        // so 0.456 prints 0.46 and 1 prints 1.
        string value = label != null ? ": " + label.text : slider != null ? ": " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture) : "";
        Console.WriteLine(new string(' ', depth * 2) + go.name + value);
        foreach (GameObject child in PlayerLoop.Children(go))
            Show(child, depth + 1);
    }
}
