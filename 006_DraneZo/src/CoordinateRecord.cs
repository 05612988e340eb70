using System.Text;

/// <summary>
/// A record of start and end coordinates with an optional thickness.
/// </summary>
internal sealed class CoordinateRecord : ValueRecordBase
{
    /// <summary>
    /// Thickness of the record.
    /// </summary>
    private float thickness;

    /// <summary>
    /// Start X coordinate.
    /// </summary>
    private float startX = -1.0737418E+09F;

    /// <summary>
    /// Start Y coordinate.
    /// </summary>
    private float startY = -1.0737418E+09F;

    /// <summary>
    /// End X coordinate.
    /// </summary>
    private float endX = -1.0737418E+09F;

    /// <summary>
    /// End Y coordinate.
    /// </summary>
    private float endY = -1.0737418E+09F;

    /// <summary>
    /// Gets the tag of the record.
    /// </summary>
    /// <returns>The tag of the record.</returns>
    public override string Tag()
    {
        return StringTable2.GetString2(-1499886029);
    }

    /// <summary>
    /// Gets the start X coordinate.
    /// </summary>
    /// <returns>The start X coordinate.</returns>
    public float GetStartX()
    {
        return this.startX;
    }

    /// <summary>
    /// Sets the start X coordinate.
    /// </summary>
    /// <param name="value">The start X coordinate.</param>
    public void SetStartX(float value)
    {
        startX = value;
    }

    /// <summary>
    /// Gets the start Y coordinate.
    /// </summary>
    /// <returns>The start Y coordinate.</returns>
    public float GetStartY()
    {
        return this.startY;
    }

    /// <summary>
    /// Sets the start Y coordinate.
    /// </summary>
    /// <param name="value">The start Y coordinate.</param>
    public void SetStartY(float value)
    {
        startY = value;
    }

    /// <summary>
    /// Gets the end X coordinate.
    /// </summary>
    /// <returns>The end X coordinate.</returns>
    public float GetEndX()
    {
        return this.endX;
    }

    /// <summary>
    /// Sets the end X coordinate.
    /// </summary>
    /// <param name="value">The end X coordinate.</param>
    public void SetEndX(float value)
    {
        endX = value;
    }

    /// <summary>
    /// Gets the end Y coordinate.
    /// </summary>
    /// <returns>The end Y coordinate.</returns>
    public float GetEndY()
    {
        return this.endY;
    }

    /// <summary>
    /// Sets the end Y coordinate.
    /// </summary>
    /// <param name="value">The end Y coordinate.</param>
    public void SetEndY(float value)
    {
        endY = value;
    }

    /// <summary>
    /// Gets the thickness.
    /// </summary>
    /// <returns>The thickness.</returns>
    public float GetThickness()
    {
        return this.thickness;
    }

    /// <summary>
    /// Sets the thickness.
    /// </summary>
    /// <param name="value">The thickness.</param>
    public void SetThickness(float value)
    {
        thickness = value;
    }

    /// <summary>
    /// Parses the record values.
    /// </summary>
    /// <param name="coordinates">The attribute value.</param>
    /// <returns>Always zero.</returns>
    public override int ParseValues(string coordinates)
    {
        // Values of two characters or fewer leave every field unchanged. The first two characters
        // are always skipped before tokenizing and are never parsed as numbers.
        if (coordinates.Length > 2)
        {
            ValueTokenizer hints = new ValueTokenizer(coordinates.Substring(2), StringTable2.GetString2(-1500211782));
            // The four coordinates are read in fixed order: start X, start Y, end X, end Y. If
            // float.Parse throws on a later token, the fields assigned before it keep their new
            // values.
            this.startX = float.Parse(hints.agbu(), ValueRecordBase.cztz);
            this.startY = float.Parse(hints.agbu(), ValueRecordBase.cztz);
            this.endX = float.Parse(hints.agbu(), ValueRecordBase.cztz);
            this.endY = float.Parse(hints.agbu(), ValueRecordBase.cztz);
            // Thickness is read only when hints.agbt() returns true. Otherwise it keeps its
            // previous value, which is zero for a new record.
            if (hints.agbt())
            {
                this.thickness = float.Parse(hints.agbu(), ValueRecordBase.cztz);
            }
        }

        // The result is zero whether or not anything was parsed, so callers cannot use it to
        // detect a short value.
        return 0;
    }

    /// <summary>
    /// Draws the rectangle described by the record.
    /// </summary>
    /// <param name="surface">The output surface.</param>
    public override void Render(IRenderSurface surface)
    {
        ITextLayoutEngine graphics = surface.GetTransform();
        graphics.DrawRect(this.startX, this.startY, this.endX, this.endY, this.thickness, false);
    }

    /// <summary>
    /// Gets description of the record.
    /// </summary>
    /// <returns>The description of the record.</returns>
    public override string ToString()
    {
        // The text starts with the same string that Tag() returns. Fields are separated by ',' and
        // the record ends with ';'.
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(-1499886029));
        builder.Append(__n16cdddb397dd08733dc230ac(this.startX, null));
        builder.Append(',');
        builder.Append(__n16cdddb397dd08733dc230ac(this.startY, null));
        builder.Append(',');
        builder.Append(__n16cdddb397dd08733dc230ac(this.endX, null));
        builder.Append(',');
        builder.Append(__n16cdddb397dd08733dc230ac(this.endY, null));
        // Only a thickness of -1 or less is left out. A new record, whose thickness is zero, still
        // gets it appended.
        if (this.thickness > -1f)
        {
            builder.Append(',');
            builder.Append(__n16cdddb397dd08733dc230ac(this.thickness, null));
        }

        builder.Append(';');

        return builder.ToString();
    }
}
