/*
 * Lab variant that takes its start time from the pet's level in the level config, hides its
 * renderer, and counts down smoothly by frame time rather than whole seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class Match3TimerLab : Match3Timer {

	public override void StartTimer(){
		LevelDependentStatsConfig stats = Game.LevelDependentConfig;
		// Level 1 reads index 0; when the array is shorter than the level, the inspector
		// defaultTime is kept.
		if ((stats.LabGameTimeFlow.Length >= Game.MyPet.Level)) {
			defaultTime = stats.LabGameTimeFlow[Game.MyPet.Level - 1];
		}
		Renderer renderer = gameObject.GetComponent<Renderer>();
		if (renderer != null){
			renderer.enabled = false;
		}
		
		base.StartTimer();
		
	}
	
	protected override IEnumerator Countdown(){
		while (currentTick > 0){
    		Text = currentTick.ToString();
    		OnTimerTick(new TimerTickEventArgs{Ticks = currentTick, MaxValue = defaultTime});
    		currentTick-=  Time.deltaTime;
    		yield return null;
    	}
		OnTimeEnds(new EventArgs());
	}
}
