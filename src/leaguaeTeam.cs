/*
 * Serializable league table row holding a team's name, points, fixture number, win, loss and draw
 * counts, and flags for the current fixture and for having played the host.
 */
using UnityEngine;

[System.Serializable]
public class leaguaeTeam{
	
	public string name;
	public int pointss;
	public int matchNumber;
	public int win;
	public int lose;
	public int draw;
	public bool playing;
	public bool alreadyPlayedWithHost;

	public leaguaeTeam(string name,int points,int matchNumber,bool playing,int win, int lose, int draw,bool alreadyPlayedWithHost)
	{
		this.name = name;
		this.pointss = points;
		this.matchNumber = matchNumber;
		this.playing = playing;
		this.win = win;
		this.lose = lose;
		this.draw = draw;
		this.alreadyPlayedWithHost = alreadyPlayedWithHost;
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
