/// <summary>
/// Measures a node's glyphs at a given size and returns width, height, per-glyph positions and a
/// clipped flag through out parameters; IntegrateBands differs only by its extra includeSpacing
/// switch.
/// </summary>
internal interface IGlyphLayout
{
  void IntegrateBands(
    IDocumentNode3 node,
    ElementBinder binder,
    double size,
    out double width,
    out double height,
    out CoordinatePair2[] positions,
    out bool clipped,
    bool includeSpacing);

  void MeasureCharacters(
    IDocumentNode3 node,
    ElementBinder binder,
    double size,
    out double width,
    out double height,
    out CoordinatePair2[] positions,
    out bool clipped);
}
