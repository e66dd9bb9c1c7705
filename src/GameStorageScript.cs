/*
 * Writes tournament-stage and league team lists to separate files under the app's persistent data
 * path with BinaryFormatter, and reads them back into GameConstants. Each save overwrites its file
 * with the list passed in. Each load runs only if the file exists, replaces the matching
 * GameConstants list, and uses TeamSaveBinder to restrict which types may be rebuilt. Save and
 * load pairs must use the same file name, e.g. wcS4Save and wcSFLoad share wcSFTeamInfo.dat.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

/// <summary>
/// Limits deserialization to types from tournamentTeam's assembly, ArrayList, primitives, string
/// and object arrays; any other type name in a file throws SerializationException and the load
/// fails.
/// </summary>
public class TeamSaveBinder : SerializationBinder
{
	public override Type BindToType (string assemblyName, string typeName)
	{
		// Tries the assembly-qualified name first; if that does not resolve, looks the bare type
		// name up in tournamentTeam's assembly, so a file recorded under a different assembly name
		// can still find these types.
		Type type = Type.GetType (typeName + ", " + assemblyName);
		if (type == null) {
			type = typeof (tournamentTeam).Assembly.GetType (typeName);
		}
		// The type must pass this check even when found by full name, so a resolvable type from
		// another assembly is still rejected.
		if (type != null && (type.Assembly == typeof (tournamentTeam).Assembly || type == typeof (ArrayList)
			|| type.IsPrimitive || type == typeof (string) || type == typeof (object[]))) {
			return type;
		}
		throw new SerializationException ("Unexpected type in save data: " + typeName);
	}
}

public class GameStorage : MonoBehaviour
{

	public static GameStorage storage;

	public float health;
	public float experience;

	public GameStorage ()
	{
	}

	public void Awake ()
	{
	
	}

	public static void wcSave (ArrayList wcTeams)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		// File.Create truncates any existing file, so the previous save is gone before serializing
		// starts.
		FileStream file = File.Create (Application.persistentDataPath + "/wcTeamInfo.dat");
		// Walks GameConstants.wcPlayingTeams, not the argument, casting each element to
		// tournamentTeam.
		for (int i = 0; i < GameConstants.wcPlayingTeams.Count; i++) {
			tournamentTeam temp = (tournamentTeam)GameConstants.wcPlayingTeams [i];
		}
		// Only the argument is written, so callers must pass the list they want stored.
		bf.Serialize (file, wcTeams);
		file.Close ();
	}

	public static void wcLoad ()
	{
		// Without a file, the current GameConstants.wcPlayingTeams is left unchanged.
		if (File.Exists (Application.persistentDataPath + "/wcTeamInfo.dat")) {
			BinaryFormatter bf = new BinaryFormatter (); 
			bf.Binder = new TeamSaveBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/wcTeamInfo.dat", FileMode.Open);
			// The cast expects the file's root to be an ArrayList, as wcSave writes; any other
			// root throws InvalidCastException.
			GameConstants.wcPlayingTeams = (ArrayList)bf.Deserialize (file);
			// Casting every element means a list holding anything but tournamentTeam throws
			// InvalidCastException after the GameConstants list was already replaced.
			for (int i = 0; i < GameConstants.wcPlayingTeams.Count; i++) {
				tournamentTeam temp = (tournamentTeam)GameConstants.wcPlayingTeams [i];
			}
		}

	}

	public static void wcS8Save (ArrayList wcSuper8Teams)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/wcSuper8TeamInfo.dat");
		for (int i = 0; i < GameConstants.wcKOTeams.Count; i++) {
			tournamentTeam temp = (tournamentTeam)GameConstants.wcKOTeams [i];
		}
		bf.Serialize (file, wcSuper8Teams);
		file.Close ();
	}

	public static void wcS8Load ()
	{
		if (File.Exists (Application.persistentDataPath + "/wcSuper8TeamInfo.dat")) {
			BinaryFormatter bf = new BinaryFormatter (); 
			bf.Binder = new TeamSaveBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/wcSuper8TeamInfo.dat", FileMode.Open);
			GameConstants.wcKOTeams = (ArrayList)bf.Deserialize (file);
			for (int i = 0; i < GameConstants.wcKOTeams.Count; i++) {
				tournamentTeam temp = (tournamentTeam)GameConstants.wcKOTeams [i];
			}
		}
	}

	public static void wcS4Save (ArrayList wcSFTeams)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/wcSFTeamInfo.dat");
		for (int i = 0; i < GameConstants.wcSFTeams.Count; i++) {
			tournamentTeam temp = (tournamentTeam)GameConstants.wcSFTeams [i];
		}
		bf.Serialize (file, wcSFTeams);
		file.Close ();
	}

	public static void wcSFLoad ()
	{
		if (File.Exists (Application.persistentDataPath + "/wcSFTeamInfo.dat")) {
			BinaryFormatter bf = new BinaryFormatter (); 
			bf.Binder = new TeamSaveBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/wcSFTeamInfo.dat", FileMode.Open);
			GameConstants.wcSFTeams = (ArrayList)bf.Deserialize (file);
			for (int i = 0; i < GameConstants.wcSFTeams.Count; i++) {
				tournamentTeam temp = (tournamentTeam)GameConstants.wcSFTeams [i];
			}
		}
	}

	public static void wcFinalSave (ArrayList wcFinalTeams)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/wcfinalTeamInfo.dat");
		for (int i = 0; i < GameConstants.wcFinalTeams.Count; i++) {
			tournamentTeam temp = (tournamentTeam)GameConstants.wcFinalTeams [i];
		}
		bf.Serialize (file, wcFinalTeams);
		file.Close ();
	}

	public static void wcFinalLoad ()
	{
		if (File.Exists (Application.persistentDataPath + "/wcfinalTeamInfo.dat")) {
			BinaryFormatter bf = new BinaryFormatter (); 
			bf.Binder = new TeamSaveBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/wcfinalTeamInfo.dat", FileMode.Open);
			GameConstants.wcFinalTeams = (ArrayList)bf.Deserialize (file);
			for (int i = 0; i < GameConstants.wcFinalTeams.Count; i++) {
				tournamentTeam temp = (tournamentTeam)GameConstants.wcFinalTeams [i];
			}
		}

	}


	public static void SaveLeaguae (ArrayList leaguaeTeams)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		// League teams go to their own file and are cast to leaguaeTeam, which must also live in
		// tournamentTeam's assembly for the binder to accept it on load.
		FileStream file = File.Create (Application.persistentDataPath + "/saveleaguage.dat");
		for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++) {
			leaguaeTeam temp = (leaguaeTeam)GameConstants.leaguaePlayingTeams [i];
		}
		bf.Serialize (file, leaguaeTeams);
		file.Close ();
	}

	public static void LoadLeaguae ()
	{
		if (File.Exists (Application.persistentDataPath + "/saveleaguage.dat")) {
			BinaryFormatter bf = new BinaryFormatter (); 
			bf.Binder = new TeamSaveBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/saveleaguage.dat", FileMode.Open);
			GameConstants.leaguaePlayingTeams = (ArrayList)bf.Deserialize (file);
			for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++) {
				leaguaeTeam temp = (leaguaeTeam)GameConstants.leaguaePlayingTeams [i];
			}
		}

	}
}
