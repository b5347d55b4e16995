/*
 * Scene singleton, set in Awake, that forwards ad rewards to selectLevelScript or mainScript.
 */
using UnityEngine;

public class CongratulationDialog : MonoBehaviour{
	protected static CongratulationDialog _instance;
	public static CongratulationDialog Instance{
		get{ return _instance; }
	}
	public selectLevel_script selectLevelScript;
	public Main_Script mainScript;

	void Awake(){
		_instance = this;	
	}

	public void ShowNotifPanel(){
		selectLevelScript.ShowNotifReward ();
	}

	public void BeriReward(){
		mainScript.SelesaiNontonVideo ();
	}
}
