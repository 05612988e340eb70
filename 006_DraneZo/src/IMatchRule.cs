/// <summary>
/// Declares a bool match test over an action, pattern elements, a builder and a context.
/// </summary>
internal interface IMatchRule {
    bool Matches(IPdfAction action, PatternElement[] elements, MatrixBuilder builder, PatternContext context);
}
