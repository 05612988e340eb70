/// <summary>
/// Provides the pen and text font used for painting.
/// </summary>
internal interface IPaintSource
{
    IPen GetPen();

    ITextFont GetFont();
}
