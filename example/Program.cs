// The start: plays the engine's part. It builds the scenes, loads Main, and reads the player's
// commands, one a line: a button's name taps it, "wait S" lets S seconds pass, "drive" drives the
// bus to the stop shown. After each it prints the screen.
using System;

Game.Start();
Console.Write(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	Console.Write(Game.Do(line));
}
