// Stand-in for the Unity player: loads a scene layout, then runs the commands of a script file or of
// standard input, one a line (see README.md and HostRunner).
using System;
using System.IO;

public static class Program {

	public static int Main(string[] args)
	{
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: Host SCENE [script]");
			return 2;
		}
		HostRunner runner = new HostRunner(Console.Out);
		runner.Start(args[0]);
		TextReader input = args.Length > 1 ? new StreamReader(args[1]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
			runner.Run(line);
		return 0;
	}
}
