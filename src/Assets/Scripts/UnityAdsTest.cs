/*
 * Starts Unity Ads with the inspector's game id, and MostrarPublicidad plays a video ad only when
 * one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

[Serializable]
public class UnityAdsTest : MonoBehaviour {
	
	public string gameId;
	
	 void Start () {
		Advertisement.Initialize(gameId);
	}
	
	//Muestra un video de Unity Ads
	public void MostrarPublicidad () {
		if(Advertisement.isReady())
			Advertisement.Show();
	}
}
