/*
 * Client side of skill training: LearnSkill and UpSkillLevel send the skill id as a custom
 * operation, and HandleOperationResponse routes the two replies to handlers that raise the static
 * SkillLearned or SkillLevelUp events. Both successful replies are unpacked by the same parser, so
 * the two events carry the same argument type and data. Refusals are only logged and raise no
 * event.
 */
using System;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.DAL;
using renbeMex.iPet.Client.Logic;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.Serialization;
using renbeMex.iPet.Common.DataContracts;

public class TrainingStrategy : AuthorisedStrategy
{
	public static event EventHandler<SkillLearnedEventArgs> SkillLearned;
	public static event EventHandler<SkillLearnedEventArgs> SkillLevelUp;
#region Main

	public TrainingStrategy(PhotonServer photonServer) : base(photonServer)
	{
	}

	public void LearnSkill(string skillId)
	{
		// The skill id goes under the SkillID parameter; nothing is checked locally before
		// sending.
		SendCustomOperation(OperationCodes.LearnSkill, ParametersCodes.SkillID, skillId);
	}

	public void UpSkillLevel(string skillId)
	{
		SendCustomOperation(OperationCodes.LevelUpSkill, ParametersCodes.SkillID, skillId);
	}

	public override void HandleOperationResponse(renbeMex.iPet.Client.Networking.OperationHandlingData operationHandlingData)
	{
		// Base handling runs first; other operation codes are left for other handlers, and
		// IsHandled is set only if the handler returns without throwing.
		base.HandleOperationResponse(operationHandlingData);

		switch (operationHandlingData.OperationResponse.OperationCode)
		{
		case OperationCodes.LearnSkill:
			HandleLearnSkill(operationHandlingData.OperationResponse);
			operationHandlingData.IsHandled = true;
			break;

		case OperationCodes.LevelUpSkill:
			HandleUpSkillLevel(operationHandlingData.OperationResponse);
			operationHandlingData.IsHandled = true;
			break;
		}
	}
	#endregion
	
	#region Game events handling
	
	protected virtual void OnSkillLearned(SkillLearnedEventArgs args)
	{
		if (SkillLearned != null)
		{
			SkillLearned(this, args);
		}
	}

	protected virtual void OnSkillLevelUp(SkillLearnedEventArgs args)
	{
		if (SkillLevelUp != null)
		{
			SkillLevelUp(this, args);
		}
	}

	private void HandleLearnSkill(OperationResponse operationResponse)
	{
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling LearnSkill response");

		switch (operationResponse.ReturnCode)
		{
		case ReturnCodes.Ok:
			// The parser throws before the event is raised if any required parameter is missing.
			OnSkillLearned(ParseLearnSkillResponse(operationResponse));
			break;
			
		// Unlike the shop's refused purchase, a refused skill raises no event.
		case ReturnCodes.ImpossibleLearnSkill:
			iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Impossible Learn Skill");
			break;

		default:
			iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the LearnSkill response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
			break;
		}
	}

	private void HandleUpSkillLevel(OperationResponse operationResponse)
	{
		iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Handling UpSkillLevel response");

		switch (operationResponse.ReturnCode)
		{
		case ReturnCodes.Ok:
			// A level-up reply carries the same parameters as a learn reply and is parsed the same
			// way.
			OnSkillLevelUp(ParseLearnSkillResponse(operationResponse));
			break;
			
		case ReturnCodes.ImpossibleLevelUpSkill:
			iPetLogger.Log(iPetLogger.LogTypes.Strategy, "Impossible Up Skill Level");
			break;

		default:
			iPetLogger.LogWarning(iPetLogger.LogTypes.Strategy, "Unknow operation return code received for the UpSkillLevel response. Return code: {0}. Dubug Message: {1}", operationResponse.ReturnCode, operationResponse.DebugMessage);
			break;
		}
	}

	private SkillLearnedEventArgs ParseLearnSkillResponse(OperationResponse operationResponse)
	{
        object temp;
		string id;
		int 		level;
		DateTime 	time;
		int virtualMoney;
        int realMoney;

        // The Skill, ServerTime, VirtualMoney and RealMoney parameters are read in that order and
        // each is required; the first absent one throws InvalidOperationException.
        if (operationResponse.Parameters.TryGetValue(ParametersCodes.Skill, out temp))
        {
            var skillDto = (SkillDTO) temp;
            id = skillDto.Id;
            level = skillDto.Level;
		}
        else
        {
            throw new InvalidOperationException("Can't get SkillDTO from LearnSkill(LevelUpSkill) response.");
        }

        if (operationResponse.Parameters.TryGetValue(ParametersCodes.ServerTime, out temp))
        {
            time = (DateTime)((DateTimeDTO)temp);
        }
        else
        {
            throw new InvalidOperationException("Can't get DateTimeDTO from LearnSkill(LevelUpSkill) response.");
        }

        if (operationResponse.Parameters.TryGetValue(ParametersCodes.VirtualMoney, out temp))
        {
            // The (int) unboxing requires a boxed int; any other numeric type throws
            // InvalidCastException.
            virtualMoney = (int)temp;
        }
        else
        {
            throw new InvalidOperationException("Can't get VirtualMoney from LearnSkill(LevelUpSkill) response.");
        }

        if (operationResponse.Parameters.TryGetValue(ParametersCodes.RealMoney, out temp))
        {
            realMoney = (int)temp;
        }
        else
        {
            throw new InvalidOperationException("Can't get RealMoney from LearnSkill(LevelUpSkill) response.");
        }
        
        // Money is built as (real, virtual), so a reply with VirtualMoney 50 and RealMoney 2 gives
        // Money(2, 50).
        return new SkillLearnedEventArgs(time, id, level, new Money(realMoney, virtualMoney));
	}
    #endregion
}
