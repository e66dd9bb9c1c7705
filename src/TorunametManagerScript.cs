/*
 * Singleton that lives only while a tournament is active. Awake destroys it when isTorunament is
 * false, keeps the first instance across scene loads and picks a random opponent.
 */
using UnityEngine;
using System.Collections;

public class TorunametManagerScript: MonoBehaviour
{
	 private static TorunametManagerScript mInstance;

		public static TorunametManagerScript instance
		{
			get {
				if(mInstance == null)
					Debug.Log("Instance is null");
				return mInstance; 
			}
		}
	public static int depthOfTournament = 3;
	ArrayList arrayOfTeams;
	public int tournamentProgressStatus = 1;

    public void Awake(){
		
		if(!ControllerScript.isTorunament){
			Destroy(gameObject);
			return;
		}
		if(mInstance == null)
		{
			mInstance = this;
			arrayOfTeams = new ArrayList();
			Debug.Log("DontDestroyOnLoad");
			DontDestroyOnLoad(gameObject);
			selectRandomTeamsForTournament();			
		}
		else
		{
			Debug.Log("DESTROY");
			Destroy(gameObject);
		}
	}

	void Start(){
		
	}

    void Update(){
		
	}

	/// <summary>
	/// Draws an index from 0 to 8 (the int bound 9 is excluded) and retries recursively until the
	/// team is neither already chosen nor the host. The chosen index becomes team2.
	/// </summary>
	public void selectRandomTeamsForTournament(){
		string[] arrayOfTeams1 = ControllerScript.getArrayOfTopInternationalTeams;
		int random = Random.Range(0,9);
		string team = arrayOfTeams1[random];
		if((!arrayOfTeams.Contains(team))&&(!team.Equals(ControllerScript.team1Name))){
			arrayOfTeams.Add(team);
			ControllerScript.team2 = random;
			Debug.Log(ControllerScript.team1 +" VS "+ ControllerScript.team2);
		}else{
			selectRandomTeamsForTournament();
		}
	}

}
