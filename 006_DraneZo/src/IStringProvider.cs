/// <summary>
/// Named condition that evaluates to a boolean against a ValueContext.
/// </summary>
internal interface IStringProvider {
    string Name();
    bool Evaluate(ValueContext context);
}
