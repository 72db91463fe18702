// The example host: does the Unity player's part. It loads the first scene, then reads one host
// event a line from standard input (see README.md) until the input ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("splash");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            try { Command(a); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Command(string[] a)
    {
        switch (a[0])
        {
            case "wait": Host.Run(Number(a[1])); break;
            case "click": Scenes.Click(a[1]); break;
            case "down": Scenes.Down(a[1]); break;
            case "up": Scenes.Up(a[1]); break;
            case "send":
                if (a.Length > 3) Scenes.Find(a[1]).SendMessage(a[2], Number(a[3]));
                else Scenes.Find(a[1]).SendMessage(a[2]);
                break;
            case "axis": Host.SetAxis(a[1], Number(a[2])); break;
            case "key": Host.PressKey(a[1]); break;
            case "enter": Host.Enter(Scenes.Find(a[1]), Scenes.Find(a[2])); break;
            case "exit": Host.Exit(Scenes.Find(a[1]), Scenes.Find(a[2])); break;
            case "show": Show(Scenes.Find(a[1])); break;
            default: Console.WriteLine("? unknown command " + a[0]); break;
        }
    }

    static void Show(GameObject go)
    {
        var s = $"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}";
        var text = go.GetComponent<Text>();
        if (text != null) s += $", text \"{text.text}\", colour {text.color}";
        var mesh = go.GetComponent<TextMesh>();
        if (mesh != null) s += $", text \"{mesh.text}\", colour {mesh.color}";
        var image = go.GetComponent<Image>();
        if (image != null) s += $", sprite {(image.sprite ? image.sprite.name : "none")}, fill {image.fillAmount:F3}";
        Console.WriteLine(s);
    }
}
