using System;

// Starts the game and reads its commands from standard input, one a line, until quit or the end
Game.Start();
string line;
while ((line = Console.ReadLine()) != null && Game.Run(line, Console.Out))
{
}
