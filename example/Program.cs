using UnityEngine;

// Starts in MainMenu, or in the scene named by the first argument, then runs typed commands.
Host.Start(args.Length > 0 ? args[0] : "MainMenu");
string line;
while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
    Host.Run(line);
