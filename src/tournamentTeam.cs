/*
 * Plain serializable record of one team's tournament standing, stored in the ArrayLists that
 * GameStorage writes with BinaryFormatter.
 */
using System;
using UnityEngine;

[Serializable]
public class tournamentTeam  
{
	public string name;
	public string PlayerName;
	public int pointss;
	public int matchNumber;
	public int win;
	public int lose;
	public int draw;
	public bool playing;
	public bool alreadyPlayedWithHost;

	/// <summary>
	/// Parameter order differs from field order: points and matchNumber come before playing, then
	/// win, lose, draw.
	/// </summary>
	public tournamentTeam (string name, string playerName, int points, int matchNumber, bool playing, int win, int lose, int draw, bool alreadyPlayedWithHost)
	{
		this.name = name;
		this.PlayerName = playerName;
		pointss = points;
		this.matchNumber = matchNumber;
		this.playing = playing;
		this.win = win;
		this.lose = lose;
		this.draw = draw;
		this.alreadyPlayedWithHost = alreadyPlayedWithHost;
	}

	void Start ()
	{

	}
	
	void Update ()
	{
		
	}
}
