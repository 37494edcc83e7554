// The start: builds the game's scenes in code and plays them from commands typed one a line.
using System;
using UnityEngine;

Scenes.Register();
Engine.Load("Menu");
for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;)
    Host.Execute(line);
