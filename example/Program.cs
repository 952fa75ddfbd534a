// The start: plays the Unity player. It loads "menu", then runs a typed command and a frame a line
// until the input ends or the game quits.
using System;
using UnityEngine;

Scenes.Register();
Player.Start("menu");
for (string line = Console.ReadLine(); line != null && !Player.quit; line = Console.ReadLine())
{
    Commands.Run(line);
}
