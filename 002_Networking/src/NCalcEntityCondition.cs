using System.Collections.Generic;
using NCalc;

/// <summary>
/// Evaluates an NCalc boolean expression against a dictionary taken from the context under
/// EntityKey.
/// </summary>
public abstract class NCalcEntityCondition : ICondition
{
    //Mathematic boolean expression
    public string NCalcExpression { get; set; }

    /// <summary>
    /// Context key under which the subclass's parameter dictionary is stored.
    /// </summary>
    protected abstract string EntityKey { get; }

    protected NCalcEntityCondition(string nCalcExpression)
    {
        this.NCalcExpression = nCalcExpression;
    }

    protected NCalcEntityCondition() { }

    /// <summary>
    /// Check the condition within the context
    /// </summary>
    /// <param name="context">Data </param>
    /// <returns>True when the condition successfylly checked, otherwise False</returns>
    public virtual bool Check(ContextData context)
    {
        var expr = new Expression(this.NCalcExpression);

        // The dictionary's keys become the expression's parameter names.
        var dict = context.Get<Dictionary<string, object>>(EntityKey);
        if (dict == null)
        {
            throw new System.NullReferenceException("dictionary");
        }

        expr.Parameters = dict;
        // The cast throws when the expression does not evaluate to a boolean.
        return (bool)expr.Evaluate();
    }
}
