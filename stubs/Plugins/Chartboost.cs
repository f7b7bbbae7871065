// Stand-in of the Chartboost ad plug-in: no ad network is reached; asking for the more-apps page writes a line.
using UnityEngine;

public class Chartboost
{
	public static void showMoreApps() { Debug.Log("Chartboost: more apps page requested"); }
}
