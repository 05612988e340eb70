/// <summary>
/// Declares three things: a batch that collects operator sources, a matcher that gets, updates or
/// validates a ValueDefinition for an emit context, and the text wrapping modes.
/// </summary>
internal interface IBatchSource {
    System.Collections.Generic.List<IOperatorSource> Items();
    void Add(IOperatorSource source);
}
internal interface IMatcher {
    bool TryGet(EmitContext context, MatchInput input, out ValueDefinition definition);
    /// <summary>
    /// TryUpdate takes the definition by ref, so an implementation can replace the caller's value
    /// in place.
    /// </summary>
    bool TryUpdate(EmitContext context, MatchInput input, ref ValueDefinition definition);
    bool TryGet(EmitContext context, object input, out ValueDefinition definition);
    bool IsValid(ValueDefinition definition);
}
internal enum TextWrap : byte {
    Normal = 0,
    Pre = 1,
    PreWrap = 2,
    PreLine = 3,
    NoWrap = 4,
    KHTMLNoWrap = 5,
}
