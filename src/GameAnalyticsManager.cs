/*
 * Survives scene loads and caches the device time zone and language at start. It keeps two
 * first-time flags in PlayerPrefs, where 0 or missing means first time and 1 means done.
 */
using System;
using UnityEngine;



public class GameAnalyticsManager : MonoBehaviour
{
	public static string deviceTimeZone;
	public static string deviceLanaguage;
	
	void Awake ()
	{
		// Without this the object would be destroyed on the next scene load and the quit handler
		// below would never run.
		DontDestroyOnLoad (this);
	}

	void	Start	()
	{
		// These statics stay null until some instance's Start has run.
		deviceTimeZone = TimeZone.CurrentTimeZone.StandardName;
		deviceLanaguage	=	Application.systemLanguage.ToString	();	
	}

	void Update	()
	{
		
	}

	public static	void	SendCustomEvent		(string	eventname)
	{
	}

	//This function is used for custom events with values
	public static	void	SendCustomEvent		(string	eventname,	string	eventValue)
	{
	}
		
	//This function to check if the user is playing first time on this device
	public static	bool	isUserPlayingFirstTime	()
	{
		return (PlayerPrefs.GetInt ("isUserPlayingMatchFirstTime", 0) == 0);
	}

	//Trigger when user is playing for the first time.
	public static	void	userPlayingFirstTime	()
	{
		PlayerPrefs.SetInt ("isUserPlayingMatchFirstTime", 1);
		PlayerPrefs.Save ();
	}

	//This function is to check if the user is completing a match for the first time
	public static	bool	isUserCompleteingMatchFirstTime	()
	{
		return (PlayerPrefs.GetInt ("isUserCompleteingMatchFirstTime", 0) == 0);
	}

	//This function is to update the value for the usercompleteing match first time.
	public static	void	userCompleteingMatchFirstTime	()
	{
		PlayerPrefs.SetInt ("isUserCompleteingMatchFirstTime", 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Clears both flags, so both checks report first time again.
	/// </summary>
	public static	void	resetUserPlayingFirstTime	()
	{
		PlayerPrefs.SetInt ("isUserPlayingMatchFirstTime", 0);
		PlayerPrefs.SetInt ("isUserCompleteingMatchFirstTime", 0);
		PlayerPrefs.Save ();
	}

	void	OnApplicationQuit	()
	{
		Debug.Log ("///////////////////////applicaton quit called.");
		//First check the first time button.
		if (isUserPlayingFirstTime ()) {
			userPlayingFirstTime ();
		}

	}
}
