using UnityEngine;

public static partial class Levels
{
	static void Racetrack() { }
	static void ResultOffline() { }
	static void ResultOnline() { }
	static void ResultChallenge() { }
}
