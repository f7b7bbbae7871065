/*
 * Lap-race rules. While the race is started, each UpdateRace passes the time to the race manager
 * and ends the game once the player bike's lap count equals totallaps. standings starts empty and
 * nothing here adds to it, so getStandings returns that same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircuitRace : RaceType
{
	private List<BikerRaceProperties> bikersraceproperties;
	private List<BikerRaceProperties> standings;
	private RaceManager racemanager;

	public CircuitRace (List<BikerRaceProperties> bikersraceproperties, RaceManager racemanager)
	{
		this.racemanager = racemanager;
		this.bikersraceproperties = bikersraceproperties;
		this.standings = new List<BikerRaceProperties> ();
	}

	public int totallaps { get; set; }

	public bool isgamestart { get; set; }

	public void UpdateRace (float time)
	{
		if (isgamestart) {
			racemanager.setLapTime (time);
			// Stops at the first player bike on the final lap; opponents reaching it do not end
			// the race.
			for (int i = bikersraceproperties.Count - 1; i >= 0; i--) {
				BikerRaceProperties bikerraceproperties = bikersraceproperties [i];
				// Equality is tested, so the end is seen only while currentlap is exactly
				// totallaps.
				if (bikerraceproperties.currentlap == totallaps && bikerraceproperties.playertype == BikerRaceProperties.Type.player) {
					isgamestart = false;
					racemanager.endGame ();
					// Clears both this instance's flag and the static RaceManager flag.
					RaceManager.isgamestart = false;
					break;

				}
			}
		}
	}

	private void showResult ()
	{
		for (int i = 0; i < standings.Count; i++) {
				Debug.Log (standings [i].playertype);
		}
		isgamestart = false;
		
	}

	public List<BikerRaceProperties> getStandings ()
	{
		return standings;
	}
	
}
