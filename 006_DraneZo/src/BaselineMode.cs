/// <summary>
/// Lists the baseline alignments, from top through bottom, plus two vertical modes.
/// </summary>
internal enum BaselineMode {
    NormalVertical,
    Top,
    Cap,
    Half,
    Base,
    Bottom,
    ContinuousVertical
}
