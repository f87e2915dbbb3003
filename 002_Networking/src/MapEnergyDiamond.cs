/*
 * A clickable button that routes its click to its controller and destroys its own object when the
 * controller's tween finishes.
 */
using UnityEngine;

public class MapEnergyDiamond : UIButton
{
    public MapEnergyBonusController MapEnergyBonusController;
	
    protected override void OnEnable()
    {
        scriptWithMethodToInvoke = this;
    }
	
    public void Click()
    {
        MapEnergyBonusController.ClickOnDiamond(this);
    }
	
    public void DestroyDiamond()
    {
        DestroyObject(gameObject);
    }
}
