using System;
using UnityEngine;

// The start: the intro runs, then each line typed clicks the button of that name.
Host.Start();
Host.Run(9);
Console.Write(Host.Screen());
string line;
while (!PlayerLoop.quitRequested && (line = Console.ReadLine()) != null)
{
    string scene = PlayerLoop.sceneName;
    if (!Host.Click(line.Trim()))
    {
        Console.WriteLine($"No button \"{line.Trim()}\" on screen.");
        continue;
    }
    if (PlayerLoop.quitRequested)
        break;
    Host.Run(2);
    if (PlayerLoop.sceneName != scene)
        Console.WriteLine($"Scene \"{PlayerLoop.sceneName}\" loaded: Mode {PlayerPrefs.GetInt("Mode")}, Difficulty {PlayerPrefs.GetInt("Difficulty")}");
    Console.Write(Host.Screen());
}
