internal sealed class ViewportChangeRule : ValueBase3
{
    /// <summary>
    /// Gets the name of the rule.
    /// </summary>
    public override string GetLabel()
    {
        return "TextEnding";
    }

    /// <summary>
    /// Gets the order for the given key.
    /// </summary>
    /// <param name="value">The key.</param>
    /// <returns>Always 0.</returns>
    public override int GetOrder(string value)
    {
        return 0;
    }

    /// <summary>
    /// Ends the current text run when position or spacing has changed.
    /// </summary>
    /// <param name="scan">Rendering context.</param>
    public override void ApplyViewportChange(RenderContext2 scan)
    {
        // The run ends if the text position has left the line start or the text bounds width
        // differs from the spacing. Either one alone is enough.
        bool broken = false;
        if (scan.GetGraphicsState().GetTextPosition().X != scan.GetGraphicsState().GetLineStart())
        {
            broken = true;
        }

        if (scan.GetGraphicsState().GetTextBounds().Width != scan.GetState().GetSpacing())
        {
            broken = true;
        }

        if (broken)
        {
            // Pending text is added before the layout is updated.
            scan.GetGraphicsState().AddText();
            scan.GetGraphicsState().UpdateLayout();
        }
    }

    /// <summary>
    /// Returns the prefixed name of the rule.
    /// </summary>
    public override string ToString()
    {
        return NAME_PREFIX + "TextEnding";
    }
}
