using UnityEngine;

public static partial class Levels
{
	static void ChallengeAccept() { Buttons("back"); }
	static void Challenges() { Buttons("back"); }
	static void Accept() { Buttons("back"); }
	static void SentChallenges() { Buttons("back"); }
	static void ChallengeTop() { Buttons("back"); }
}
