// Starts the building scene and plays it on commands typed on standard input, one a line.
using System;
using UnityEngine;

BuildingScene scene = new BuildingScene();
Console.Write(scene.Screen());
string line;
// Ends when a quit is requested or input runs out.
while (!Player.quitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
    {
        continue;
    }
    string said;
    try
    {
        said = scene.Do(line);
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        said = "cannot read: " + line;
    }
    Console.WriteLine("> " + line);
    if (said.Length > 0)
    {
        Console.WriteLine(said);
    }
    Console.Write(scene.Screen());
}
