/*
 * Power button that shows its skill's level in a label, an optional arrow, and either the
 * disabled-state object or the level object.
 */
using UnityEngine;

public class TrainingPowerView : PowerView {

	public SpriteText label;

	public GameObject disabledState; 

	public GameObject level;

	public GameObject background;

	/// <summary>
	/// Идентификатор навыка
	/// </summary>
	public string skillId;


	public GameObject arrow;

	public void UpdateLabelLevel()
	{
		// Power must be a Skill, or this cast throws.
		label.Text = ((Skill)Power).SkillLevel.ToString();
	}


	public void Disable()
	{
		disabledState.SetActiveRecursively(true);
		level.SetActiveRecursively(false);
	}

	public void Enable()
	{
		disabledState.SetActiveRecursively(false);
		level.SetActiveRecursively(true);
	}

	
	public void SetArrowVisible(bool enable)
	{
		arrow.SetActiveRecursively(enable);
	}

}
