/*
 * Elimination rules. While the race is started, time accumulates, and every eliminationtime
 * seconds the entry at index totalbikersleft-1 of the list is eliminated, so the list order
 * decides who goes. standings is filled in elimination order. The race ends when the player is
 * eliminated or one biker remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class EliminationRace : RaceType
{
	private List<BikerRaceProperties> bikersraceproperties;
	private float currenttime;
	private List<BikerRaceProperties> standings;
	private int totalbikersleft;
	public  float eliminationtime = 20.0f;
	private RaceManager racemanager;

	public EliminationRace (List<BikerRaceProperties> bikersraceproperties, RaceManager racemanager)
	{
		this.racemanager = racemanager;
		this.bikersraceproperties = bikersraceproperties;
		this.standings = new List<BikerRaceProperties> ();
		this.totalbikersleft = this.bikersraceproperties.Count;
	}

	public int totallaps { get; set; }

	public bool isgamestart { get; set; }

	public void UpdateRace (float time)
	{
		if (isgamestart) {
			currenttime += time;
			// Countdown plus bikers left, for example 20 - 7.5 = 12.5 seconds shown.
			racemanager.setEliminationTime(eliminationtime-currenttime,totalbikersleft);
			// Resetting to 0 after each elimination drops any time beyond eliminationtime.
			if (currenttime >= eliminationtime && totalbikersleft>1) {
				doElimination ();
				currenttime = 0;
			}
		
		}
	}

	private void doElimination ()
	{
		
		// Entries are never removed; only the count shrinks, so this index is always the last slot
		// still in play.
		BikerRaceProperties eliminatedbiker = bikersraceproperties [totalbikersleft - 1];
		this.standings.Add (eliminatedbiker);
		if (eliminatedbiker.playertype == BikerRaceProperties.Type.player) {
						
			racemanager.setPlayerEliminatedLabel("You got Eliminated");
			
			// When the player is out, the rest are appended from index totalbikersleft-2 down to
			// 0, so index 0 ends up last in standings.
			for (int i = totalbikersleft - 2; i >= 0; i--) {
				this.standings.Add (bikersraceproperties [i]);
			}
			
			isgamestart = false;
			racemanager.endGame ();
		} else {
			racemanager.setPlayerEliminatedLabel("Player " + eliminatedbiker.bikername + " Eliminated");
			// Deactivating the opponent also stops its Update.
			eliminatedbiker.gameObject.SetActive (false);
			totalbikersleft--;
			// Example with 4 bikers: indexes 3, 2 and 1 go in turn, then index 0 is added and the
			// game ends.
			if (totalbikersleft == 1) {
				this.standings.Add (bikersraceproperties [0]);
				isgamestart = false;
				racemanager.endGame ();
			}
		}
	}

	public List<BikerRaceProperties> getStandings ()
	{
		return standings;
	}
}
