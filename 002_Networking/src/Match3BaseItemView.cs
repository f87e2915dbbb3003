/*
 * Grid item button whose Awake points the button callback at its own Click, which passes this item
 * to GridView.SelectItem.
 */
using UnityEngine;

public class Match3BaseItemView : UIButton
{
	public Point Coords{get;set;}
	
	public GridView GridView{get;set;}
	
	public Match3ItemType ItemType{get;set;}

    protected override void Awake() {
        base.Awake();
        scriptWithMethodToInvoke = this;
        methodToInvoke = "Click";
    }
	
	public void Click(){
		GridView.SelectItem(this);
	}
}
