/// <summary>
/// Exposes border, shading, tab stop, paragraph, character and frame objects, and accepts an aalq
/// range.
/// </summary>
internal interface ILayoutProvider {
    izm GetBorder();
    ora GetShading();
    abki GetTabStops();
    vqm GetParagraphFormat();
    yac GetCharacterFormat();
    ILogger3 GetFrame();
    void SetRange(aalq range);
}
