/// <summary>
/// Reports a width and a height as floats.
/// </summary>
internal interface IMeasure2D {
    float Width();
    float Height();
}
