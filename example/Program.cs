/*
 * Registers the example scenes, loads build index 0 and prints it, then reads console lines until
 * input ends or the game quits. Each line becomes a key press or a button click, followed by 60
 * frames and a fresh print.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the engine's part: a key or a button name a line, then a second of frames and the screen.
Scenes.Add();
Engine.Load(0);
Print();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // Key names are tried first, ignoring case. A number also parses as a KeyCode, so a numeric
    // line never reaches Click.
    if (Enum.TryParse(line, true, out KeyCode key)) Engine.Press(key);
    else if (!Engine.Click(line)) Console.WriteLine("unknown: " + line);
    for (int i = 0; i < 60 && !Engine.quit; i++) Engine.Frame();
    if (!Engine.quit) Print();
}

static void Print()
{
    Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
    foreach (Transform shown in UnityEngine.Object.FindObjectsOfType<Transform>())
    {
        GameObject g = shown.gameObject;
        string shows = "";
        if (g.GetComponent<Text>() is Text text) shows += $" \"{text.text}\" {Rgba(text.color)}";
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer art) shows += $" {art.sprite?.name} {Rgba(art.color)}";
        if (g.GetComponent<Image>() is Image image) shows += $" {image.sprite?.name} {Rgba(image.color)}";
        Console.WriteLine($"  {g.name} ({shown.position.x:0.##}, {shown.position.y:0.##}){shows}");
    }
}

static string Rgba(Color c) => $"rgba({c.r:0.##}, {c.g:0.##}, {c.b:0.##}, {c.a:0.##})";
