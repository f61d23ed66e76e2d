using System;
using RocketFootball.Example;

// The host: builds the game screen with the given number of player panels (default 2) and the football kf
// view, or the rocket one with the second argument "rocket", then reads the server's and the devices'
// commands from standard input, one a line (see ScreenHost).
var host = new ScreenHost(args.Length > 0 ? int.Parse(args[0]) : 2, Console.Out, args.Length > 1 && args[1] == "rocket");
string line;
while ((line = Console.ReadLine()) != null)
	host.Execute(line);
