/*
 * Sets Global.isSuccess once Global.totalKill reaches killsNeeded; it never clears it.
 */
using UnityEngine;

public class MissonObjective : MonoBehaviour {
	public int killsNeeded = 1;
	
	public void UpdateMissionObjectives(){
		if(Global.totalKill >= killsNeeded)
			Global.isSuccess = true;
	}
}
