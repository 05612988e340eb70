/// <summary>
/// Script object that reports whether it is styled, its style name, and style values chosen by type
/// argument.
/// </summary>
internal interface IStyledNode : IScriptObject, IExpressionEvaluator {
    object GetStyleValue<T>();
    bool IsStyled();
    string GetStyleName();
}
