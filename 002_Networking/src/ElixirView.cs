/*
 * Power button that also shows an item count and switches to a wider background for counts from 10
 * up.
 */
using UnityEngine;

public class ElixirView : PowerView {

	[SerializeField]GameObject bigBg;

	[SerializeField] GameObject smallBg;

	[SerializeField] SpriteText countLabel;

	public int Count{ get; private set;}

	public void SetCount(int countOfItems){
		this.Count = countOfItems;
		RecalulateNumbers();
		this.countLabel.Text = Count.ToString();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RecalulateNumbers();
	}

	void RecalulateNumbers(){
		if (!this.m_started) return;

		// A count of 9 keeps the small background; 10 and above use the big one. Before start the
		// backgrounds are left alone.
		if (Count >= 10){
			bigBg.SetActiveRecursively(true);
			smallBg.SetActiveRecursively(false);
		}else{
			bigBg.SetActiveRecursively(false);
			smallBg.SetActiveRecursively(true);
		}
	}

}
