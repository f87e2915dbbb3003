/*
 * Slides the Info panel to its end position with the given text, then slides it back to its start
 * position after 2.5 seconds. Each move takes half a second.
 */
using System.Collections;
using UnityEngine;

public class CraftNotification : MonoBehaviour 
{
	public GameObject Info;
	public SpriteText InfoLabel;
	public Transform InfoStartPosition;
	public Transform InfoEndPosition;
	
	private IEnumerator HideSkillInfo()
	{
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(Info, iTween.Hash("position", InfoStartPosition.position, "time", 0.5f));
	}
	
	public void ShowSkillInfo(string text)
	{
		InfoLabel.Text = text;
		iTween.MoveTo(Info, iTween.Hash("position", InfoEndPosition.position, "time", 0.5f));
		// Each call starts its own hide timer, so a second call within 2.5 seconds can be hidden
		// early by the first call's timer.
		StartCoroutine(HideSkillInfo());
	}
}
