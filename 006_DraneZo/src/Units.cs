/// <summary>
/// Converts a twip count to points, since 20 twips make one point.
/// </summary>
internal static class Units
{
    public static float TwipsToPoints(int pdfTwipedVal)
    {
        return (float)pdfTwipedVal / 20f;
    }
}
