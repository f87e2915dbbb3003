public interface ICondition
{
    /// <summary>
    /// Returns whether the condition holds for the given context data.
    /// </summary>
    bool Check(ContextData context);
}
