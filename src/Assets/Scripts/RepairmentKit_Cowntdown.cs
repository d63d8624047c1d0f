/*
 * Adds one kit to GameManager.repairments every time seconds until it reaches
 * GameManager.maxRepairments, and shows the count and the seconds left.
 */
using UnityEngine;
using System;

[Serializable]
public class RepairmentKit_Cowntdown : MonoBehaviour {
	public int time;
	private int timeForRepairment;
	public GUIText repairmentText;
	
	 void Start () {
		timeForRepairment = time;
		
		// The countdown starts only when kits are missing, so a full count at start never runs the
		// timer.
		if(GameManager.repairments < GameManager.maxRepairments)
			InvokeRepeating("CountDown", 0, 1);
		
	}
	
	 void Update () {
		
		repairmentText.text= GameManager.repairments + "/" + GameManager.maxRepairments;
	}
	
	 void CountDown () {
		timeForRepairment--;
		
		// With time 3, the ticks leave 2, 1 and then 0, which adds a kit and resets the timer to
		// 3.
		if(timeForRepairment == 0)
		{
		
			AddRepairmentKit();
			timeForRepairment = time;
		}
		
		if(GameManager.repairments == GameManager.maxRepairments)
		{
			CancelInvoke();
			
			guiText.text = string.Empty;
		}
		else guiText.text = "(Next repairment kit in " + timeForRepairment + " seconds)";
		
	}
	
	 void AddRepairmentKit () {
		GameManager.repairments += 1;
	}
	
}
