// The start: builds scmain and reads typed commands, one a line, until the input ends or the game quits;
// then, as the engine does when the player quits, it writes the preferences.
using UnityEngine;

Game.Start();
string line;
while (!Host.Quitting && (line = System.Console.ReadLine()) != null)
    Game.Do(line);
PlayerPrefs.Save();
