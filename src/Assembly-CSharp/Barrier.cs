/*
 * Cycles a barrier tube's animation up and down while the level runs. Update starts a coroutine
 * only when waiting is false. Each coroutine plays its clip, flips barrierState at once and keeps
 * waiting true for timeUp or timeDown seconds. Once LevelManager.gameEnded is set, the animation
 * is stopped every frame.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Barrier : MonoBehaviour {


    public GameObject barrierTube;
    public int timeUp = 5;
    public int timeDown = 5;
    
    private bool waiting;
    
    private string barrierState="down";
    
    private bool gameEnded;
	
	public void Update () {
	    if(barrierState=="down" && !waiting && !LevelManager.gameEnded)
            StartCoroutine(BarrierUp());
        if(barrierState=="up" && !waiting && !LevelManager.gameEnded)
            StartCoroutine(BarrierDown());
        if(LevelManager.gameEnded)
            barrierTube.animation.Stop();
	}
    
    public IEnumerator BarrierUp() {
        barrierTube.animation.Play("BarrierUp");
        waiting=true;
        barrierState="up";
        yield return new WaitForSeconds(timeUp);
        waiting=false;
    }
    
    public IEnumerator BarrierDown() {
        barrierTube.animation.Play("BarrierDown");
        waiting=true;
        barrierState="down";
        yield return new WaitForSeconds(timeDown);
        waiting=false;
    }
}
