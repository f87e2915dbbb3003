/*
 * Button for one power. A click hands the power and a fresh ContextData to its Controller, which
 * must already be set, and the button shows a cooldown counter with its overlay.
 */
using UnityEngine;

public class PowerView : UIListButton
{
	[SerializeField]SpriteText cooldownLabel;
	
	[SerializeField] GameObject cooldownParent;

	[SerializeField] PackedSprite circle;
	int cooldownValue;

	public IPower Power{ get; set; }

	public IPowerController Controller{ get; set; }

	protected override void Awake()
	{
		base.Awake();
		// Routes the button press to Click by method name, so renaming Click breaks the link.
		scriptWithMethodToInvoke = this;
		methodToInvoke = "Click";
	}
	
	public void Click()
	{
        Controller.UsePower(Power, new ContextData());
		SoundPlayer.PlaySound("ButtonClick");
	}
	
	

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateCooldown(cooldownValue);
    }

	public void UpdateCooldown(int cooldown)
	{
		if (!m_started) return;

        cooldownValue = cooldown;

		cooldownLabel.Text = cooldown.ToString();
		cooldownParent.SetActiveRecursively(cooldown > 0);
        circle.PlayAnim(0);
	}
}
