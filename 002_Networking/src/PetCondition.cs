/// <summary>
/// Pet-keyed NCalc condition whose Check ignores the context and always returns true.
/// </summary>
public class PetCondition : NCalcEntityCondition
{
  public PetCondition(string nCalcExpression) : base(nCalcExpression)
  {
  }

  public override bool Check(ContextData context)
  {
    return true;  
  }

  protected override string EntityKey
  {
    get { return ConditionsEntityKey.Pet.ToString(); }
  }
}
