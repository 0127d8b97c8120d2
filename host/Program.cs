using System;
using System.IO;

// The start: `dotnet run --project host`, then commands on standard input (see README).
Game.Start(Environment.GetEnvironmentVariable("GOLF_PREFS") ?? Path.Combine(Path.GetTempPath(), "golf-prefs.txt"));
string line;
while ((line = Console.ReadLine()) != null) Console.Write(Commands.Execute(line));
