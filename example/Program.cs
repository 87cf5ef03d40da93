// The start: loads the level (or the scene given by --scene N) and plays it from an input script, read
// from standard input or from the file named as the argument. See README.md for the input and output.
using System;
using System.IO;

int first = 1;
TextReader input = Console.In;
for (int i = 0; i < args.Length; i++)
{
	if (args[i] == "--scene") first = int.Parse(args[++i]);
	else input = new StreamReader(args[i]);
}

var host = new Host(Console.Out);
host.Load(first);
string line;
while (UnityEngine.Engine.scene != 0 && (line = input.ReadLine()) != null) host.Play(line);
host.End();
