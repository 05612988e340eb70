/// <summary>
/// Get and set pairs for an indentation kind and for first-line and hanging indents, which are
/// nullable floats so either can be absent.
/// </summary>
internal interface IIndentSettings
{
    IndentationKind GetIndentation();

    void SetIndentation(IndentationKind value);

    float? GetFirstLine();

    void SetFirstLine(float? value);

    float? GetHangingIndent();

    void SetHangingIndent(float? value);
}
