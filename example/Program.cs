using System;
using UnityEngine;

/// <summary>
/// Boots level intro, then plays the actions read from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Boot();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Host.Do(line);
	}
}
