/*
 * Training screen for the pet's skills. Start builds a view per skill child, using the learned
 * skill or a level-0 one, and registers it by skill id. A view calls UsePower to select its skill,
 * which moves the selection marker and shows the next level's name, cost, pet level and mana
 * icons. Learn sends a learn or level-up request to the server strategy. The reply events rebuild
 * the skill, update pet data and save, then refresh the selected skill and every view's upgrade
 * arrow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using renbeMex.iPet.Client;
using renbeMex.iPet.Client.Models;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.Configuration;
using renbeMex.iPet.Common.Lib.Configuration;

public class UITrainingController : UIRiggingViewController, IPowerController
{
    public Transform[] leftIconPositions;
    public Transform[] rightIconPositions;
    public Transform redInfo;
    public Transform greenInfo;
    public Transform blueInfo;
    public Transform attackInfo;
    public Transform defenceInfo;
    public Transform healthInfo;
    public Transform energyInfo;
    public Transform cache;
    public Transform skillsParent;
    public Transform skillSelection;
    public SpriteText nameLabel;
    public SpriteText costLevelLabel;
    public SpriteText descriptionLevelLabel;
    public UIButton learnButton;
    public GameObject passiveLabel;
    private Skill selectedSkill;
    private int leftGroupCount;
    private int rightGroupCount;
    /// <summary>
    /// Maps skill id to its view; UsePower, UpdateUI and UpdateSkillAvailability all look views up
    /// here.
    /// </summary>
    private Dictionary<string, TrainingPowerView> views = new Dictionary<string, TrainingPowerView>();

    protected void OnEnable()
    {
        TrainingStrategy.SkillLearned += TrainingStrategy_SkillUpdated;
        TrainingStrategy.SkillLevelUp += TrainingStrategy_SkillUpdated;
    }

    protected void OnDisable()
    {
        TrainingStrategy.SkillLearned -= TrainingStrategy_SkillUpdated;
        TrainingStrategy.SkillLevelUp -= TrainingStrategy_SkillUpdated;
    }

    protected override void Start()
    {
        base.Start();
        passiveLabel.SetActiveRecursively(false);
        learnButton.controlIsEnabled = false;

        // Every child of skillsParent needs a TrainingPowerView, and skill ids must be unique,
        // because Dictionary.Add throws on a duplicate key.
        for (int i = 0; i < skillsParent.childCount; i++)
        {
            var powerView = skillsParent.GetChild(i).GetComponent<TrainingPowerView>();

            Skill skill = Game.MyPet.LearnedSkills.GetSkillById(powerView.skillId);

            if (skill == null)
            {
                skill = SkillFactory.CreateSkill(powerView.skillId, 0);
            }

            powerView.Power = skill;
            powerView.Controller = this;
            powerView.UpdateLabelLevel();

            // Unlearned skills start disabled; UpdateUI enables the view once the skill's level is
            // above 0.
            if (skill.SkillLevel == 0)
            {
                powerView.Disable();
            }

            views.Add(powerView.skillId, powerView);
        }

        UpdateSkillAvailability();
    }

    public IPower SelectedPower
    {
        get { return selectedSkill; }
    }

    /// <summary>
    /// Level 0 means the skill is not yet learned, so a learn request is sent; otherwise a level-up
    /// is requested. The UI changes only when the strategy's events arrive.
    /// </summary>
    public void Learn()
    {
        if (selectedSkill != null)
        {
            if (selectedSkill.SkillLevel == 0)
            {
                BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<TrainingStrategy>().LearnSkill(selectedSkill.Id);
            }
            else
            {
                BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<TrainingStrategy>().UpSkillLevel(selectedSkill.Id);
            }
        }

        SoundPlayer.PlaySound("ButtonClick");
    }

    public void UsePower(IPower power, ContextData data)
    {
        Skill skill = (Skill)power;

        // The passive label is shown for any skill that is not an ActiveSkill.
        if(skill is ActiveSkill)
        {
            passiveLabel.SetActiveRecursively(false);
        }
        else
        {
            passiveLabel.SetActiveRecursively(true);    
        }

        selectedSkill = skill;
        var powerView = views[skill.Id];

        // The marker is reparented under the selected view's background and placed at local z -2.
        skillSelection.parent = powerView.background.transform;
        skillSelection.localPosition = new Vector3(0.0f, 0.0f, -2.0f);

        UpdateUI(skill);
    }

    /// <summary>
    /// Shows data for the next level, since that is what Learn would buy. For example, with a skill
    /// at level 2, the name, cost and required pet level shown are those of level 3.
    /// </summary>
    private void UpdateUI(Skill skill)
    {
        var powerView = views[skill.Id];
        powerView.Power = skill;
        powerView.UpdateLabelLevel();
        
        Skill nextSkill = SkillFactory.CreateSkill(skill.Id, skill.SkillLevel + 1);

        nameLabel.Text = nextSkill.Name.ToUpper();
        descriptionLevelLabel.Text = nextSkill.Description;
        costLevelLabel.Text = string.Format("Цена: {0}   Уровень пета: {1}", nextSkill.Cost, nextSkill.PetLevel);

        DisplayIconInformation(skill);

        // The button and arrow are enabled only when both the pet level and the virtual balance
        // meet the next level's needs.
        if (Game.MyPet.Level >= nextSkill.PetLevel && Game.MyPet.Balance.Virtual >= nextSkill.Cost)
        {
            learnButton.controlIsEnabled = true;
            powerView.SetArrowVisible(true);
        }
        else
        {
            learnButton.controlIsEnabled = false;
            powerView.SetArrowVisible(false);
        }

        if (skill.SkillLevel > 0)
        {
            views[skill.Id].Enable();

            // This check runs after the affordability test so that a maxed skill is always locked,
            // even if the next level would be affordable.
            if (skill.SkillLevel >= skill.MaxLevel)
            {
                learnButton.Text = "Макс уровень";
                learnButton.controlIsEnabled = false;
                powerView.SetArrowVisible(false);
            }
            else
            {
                learnButton.Text = "Улучшить";
            }
        }
        else
        {
            learnButton.Text = "Изучить";
        }
    }

    private void UpdateSkillAvailability()
    {
        foreach (var skillView in views)
        {
            // Rebuilds each view's skill at its current level plus one to read the requirements
            // for the next upgrade.
            Skill skill = SkillFactory.CreateSkill(skillView.Key, ((Skill)skillView.Value.Power).SkillLevel + 1);

            // Subtracting 1 from the next-level skill's level compares the current level with
            // MaxLevel. With a level passed through unchanged, current 3 and max 3 give 3 < 3, so
            // the arrow is hidden.
            if (Game.MyPet.Level >= skill.PetLevel && Game.MyPet.Balance.Virtual >= skill.Cost && skill.SkillLevel - 1 < skill.MaxLevel)
            {
                skillView.Value.SetArrowVisible(true);
            }
            else
            {
                skillView.Value.SetArrowVisible(false);
            }
        }
    }
    /// <summary>
    /// Both slot counters are reset and every icon is returned to the cache before placing any.
    /// Only active skills place icons: red, green and blue mana costs fill left slots in that
    /// order.
    /// </summary>
    private void DisplayIconInformation(Skill item)
    {
        leftGroupCount = 0;
        rightGroupCount = 0;

        ResetIconsPosition();

        if (item is ActiveSkill)
        {
            var skill = (ActiveSkill) item;

            RemoveIconFromCache(redInfo, skill.ManaCost[BattleManaTypes.Red.ToString()], IconSide.Left);
            RemoveIconFromCache(greenInfo, skill.ManaCost[BattleManaTypes.Green.ToString()], IconSide.Left);
            RemoveIconFromCache(blueInfo, skill.ManaCost[BattleManaTypes.Blue.ToString()], IconSide.Left);
        }
        else
        {
            ResetIconsPosition();
        }
    }

    /// <summary>
    /// The value is written as "x N" to the SpriteText on the icon's first child; a value of 2
    /// displays "x 2".
    /// </summary>
    private void SetTextToChildObject(Transform parent, int value)
    {
        Transform childText = parent.GetChild(0);

        if (childText != null)
        {
            SpriteText spriteText = childText.GetComponent<SpriteText>();

            if(spriteText != null)
            {
                spriteText.Text = string.Format("x {0}", value);
            }
            else
            {
                Debug.LogError("There are no SpriteText object in IconObj");
            }
        }
        else
        {
            Debug.LogError("There are no child object in IconObj");
        }

        return;
    }

    private void ResetIconsPosition()
    {
        MoveIconToCahce(attackInfo);
        MoveIconToCahce(defenceInfo);
        MoveIconToCahce(energyInfo);
        MoveIconToCahce(healthInfo);
        MoveIconToCahce(redInfo);
        MoveIconToCahce(greenInfo);
        MoveIconToCahce(blueInfo);
    }

    /// <summary>
    /// Returning an icon to the cache takes it out of its slot so the slot can be filled again.
    /// </summary>
    private void MoveIconToCahce(Transform obj)
    {
        obj.parent = cache;
        obj.localPosition = Vector3.zero;
    }

    enum IconSide {
        Right,
        Left
    }

    /// <summary>
    /// Each side has a hard limit of three icons, so leftIconPositions and rightIconPositions need
    /// at least three entries. A fourth icon on a side is skipped with a warning.
    /// </summary>
    private void RemoveIconFromCache(Transform obj, int value, IconSide side)
    {
        if((side == IconSide.Left && leftGroupCount >= 3) || (side == IconSide.Right && rightGroupCount >= 3))
        {
            Debug.LogWarning("There is no enough slot's to display item's effects");
            return;
        }

        if (side == UITrainingController.IconSide.Left)
        {
            obj.parent = leftIconPositions[leftGroupCount];
            leftGroupCount++;
        }
        else if (side == UITrainingController.IconSide.Right)
        {
            obj.parent = rightIconPositions[rightGroupCount];
            rightGroupCount++;
        }

        obj.localPosition = Vector3.zero;

        SetTextToChildObject(obj, value);
    }

    /// <summary>
    /// Handles both learning and level-up events. The new skill also becomes the selection, and the
    /// pet's skills, balance and save are updated. All arrows are then refreshed, because the
    /// changed balance can change which other skills are affordable.
    /// </summary>
    private void TrainingStrategy_SkillUpdated(object sender, SkillLearnedEventArgs e)
    {
        Skill skill = SkillFactory.CreateSkill(e.SkillId, e.SkillLevel);
        selectedSkill = skill;
        Game.MyPet.LearnedSkills.Learn(skill);
        Game.MyPet.SetBalance(e.Balance);
        SavesManager.SavePet(e.ServerTimestamp);

        UpdateUI(skill);
        UpdateSkillAvailability();
    }
}
