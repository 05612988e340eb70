/// <summary>
/// Applies styles to a target, optionally from element properties, paragraph state or a named node
/// map; Convert builds that map from an evaluator and properties.
/// </summary>
internal interface IStyleApplier2
{
    void Apply(StyleTarget target);
    void Apply(StyleTarget target, IElementProperties properties);
    void Apply(StyleTarget target, IParagraphState state);
    void Apply(StyleTarget target, INamedNodeMap map);
    INamedNodeMap Convert(IFormulaEvaluator evaluator, IElementProperties properties);
    int GetSize();
}
