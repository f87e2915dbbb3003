/*
 * Counts down from defaultTime in one-second steps inside a coroutine, showing the value as text,
 * raising the static Tick event each step and TimeEnds once the count runs out; while enabled it
 * also adds seconds whenever Match3Controller raises AddTime.
 */
using UnityEngine;
using System.Collections;
using System;

public class Match3Timer : SpriteText {
	
    public static event EventHandler<TimerTickEventArgs> Tick;
    public static event EventHandler TimeEnds;
    public int defaultTime;
    protected float currentTick;
	
	protected virtual void OnEnable(){
		Match3Controller.AddTime += Match3Controller_AddTime;
	} 
	
	protected override void OnDisable() {
        base.OnDisable();
        Match3Controller.AddTime -= Match3Controller_AddTime;
    }
    
    public virtual void StartTimer(){

        currentTick = defaultTime;
        StartCoroutine("Countdown");
    }
    
    public void StopTimer() {
        StopCoroutine("Countdown");
    }
    
    public void AddTime(int time){
    	currentTick += time;
    }
    
    public void RestartTimer(){
    	// Stopping first keeps two Countdown coroutines from running at once and decrementing the
    	// same counter.
    	StopCoroutine("Countdown");
    	currentTick = defaultTime;
    	StartCoroutine("Countdown");
    }
    
    protected virtual IEnumerator Countdown(){
    	// Tick is raised before the decrement, so with defaultTime 3 listeners see 3, 2, 1, and
    	// TimeEnds follows about three seconds after the start.
    	while (currentTick > 0){
    		Text = currentTick.ToString();
			OnTimerTick(new TimerTickEventArgs{Ticks = currentTick, MaxValue = defaultTime});
    		currentTick--;
    		yield return new WaitForSeconds(1f);
    	}
		OnTimeEnds(new EventArgs());
    }
    
    protected virtual void OnTimeEnds(EventArgs args) {
        if (TimeEnds != null) {
            TimeEnds(this, args);
        }
    }
    
    protected virtual void OnTimerTick(TimerTickEventArgs args) {
        if (Tick != null) {
            Tick(this, args);
        }
    }
    
    private void Match3Controller_AddTime(object sender, AddTimeEventArgs e) {
        AddTime(e.Seconds);
    }
}
