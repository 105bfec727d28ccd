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
    string command = line.Trim();
    if (!Host.Click(command))
    {
        Console.WriteLine($"No button \"{command}\" on screen.");
        continue;
    }
    if (PlayerLoop.quitRequested)
        break;
    Host.Run(2);
    if (PlayerLoop.sceneName != scene)
        Console.WriteLine($"Scene \"{PlayerLoop.sceneName}\" loaded: Mode {PlayerPrefs.GetInt("Mode")}, Difficulty {PlayerPrefs.GetInt("Difficulty")}");
    Console.Write(Host.Screen());
}
