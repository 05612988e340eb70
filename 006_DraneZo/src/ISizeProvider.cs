/// <summary>
/// Declares a float width and height.
/// </summary>
internal interface ISizeProvider {
    float GetWidth();

    float GetHeight();
}
