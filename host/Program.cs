using System;
using System.IO;
using UnityEngine;

// The start: `dotnet run --project host`, then commands on standard input (see README).
SystemInfo.deviceUniqueIdentifier = Environment.GetEnvironmentVariable("GOLF_DEVICE") ?? SystemInfo.deviceUniqueIdentifier;
Facebook.Unity.LocalAccount.Name = Environment.GetEnvironmentVariable("GOLF_FACEBOOK") ?? Facebook.Unity.LocalAccount.Name;
Game.Start(Environment.GetEnvironmentVariable("GOLF_PREFS") ?? Path.Combine(Path.GetTempPath(), "golf-prefs.txt"),
    Environment.GetEnvironmentVariable("GOLF_SERVER") ?? Path.Combine(Path.GetTempPath(), "golf-server.json"));
string line;
while ((line = Console.ReadLine()) != null) Console.Write(Commands.Execute(line));
