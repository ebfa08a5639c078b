using System;

/// <summary>
/// The console host: builds the scene, then reads one command a line from standard input
/// (see README.md) until "quit" or the end of the input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		new Host(Console.Out).Run(Console.In);
		return 0;
	}
}
