/// <summary>
/// Holds three LayoutOptions slots, each created on first request by its getter and kept
/// afterwards. The fields are internal, so code that reads them directly sees null until the
/// matching getter has run.
/// </summary>
internal sealed class SeriesFormat
{
    internal int slotCount = 3;

    internal LayoutOptions primaryBuffer;

    internal LayoutOptions secondaryBuffer;

    internal LayoutOptions tertiaryBuffer;

    internal LayoutOptions GetPrimaryBuffer()
    {
        if (primaryBuffer == null)
        {
            primaryBuffer = new LayoutOptions();
        }
        return primaryBuffer;
    }

    internal LayoutOptions GetSecondaryBuffer()
    {
        if (secondaryBuffer == null)
        {
            secondaryBuffer = new LayoutOptions();
        }
        return secondaryBuffer;
    }

    internal LayoutOptions GetTertiaryBuffer()
    {
        if (tertiaryBuffer == null)
        {
            tertiaryBuffer = new LayoutOptions();
        }
        return tertiaryBuffer;
    }
}
