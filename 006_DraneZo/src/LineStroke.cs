/// <summary>
/// A line stroke with a width and start and end caps.
/// </summary>
internal sealed class LineStroke : LineStrokeBase
{
    /// <summary>
    /// The stroke width.
    /// </summary>
    private int strokeWidth;

    /// <summary>
    /// Gets the stroke width.
    /// </summary>
    /// <returns>The stroke width.</returns>
    internal int GetStrokeWidth()
    {
        return this.strokeWidth;
    }

    /// <summary>
    /// Sets the stroke width.
    /// </summary>
    /// <param name="value">The stroke width.</param>
    internal void SetStrokeWidth(int value)
    {
        this.strokeWidth = value;
    }

    /// <summary>
    /// Gets the start cap.
    /// </summary>
    /// <returns>The start cap.</returns>
    internal CapStyle GetStartCap()
    {
        return fnpb();
    }

    /// <summary>
    /// Sets the start cap.
    /// </summary>
    /// <param name="value">The start cap.</param>
    internal void SetStartCap(CapStyle value)
    {
        fnpc(value);
    }

    /// <summary>
    /// Gets the end cap.
    /// </summary>
    /// <returns>The end cap.</returns>
    internal CapStyle GetEndCap()
    {
        return fnpd();
    }

    /// <summary>
    /// Sets the end cap.
    /// </summary>
    /// <param name="value">The end cap.</param>
    internal void SetEndCap(CapStyle value)
    {
        fnpe(value);
    }

    /// <summary>
    /// Writes the stroke.
    /// </summary>
    /// <param name="writer">The writer.</param>
    /// <param name="level">The nesting level.</param>
    /// <param name="prefix">The prefix of the cap keys.</param>
    internal override void WriteTo(Writer writer, int level, string prefix)
    {
        writer.brcj(StringTable2.GetString2(-1500646600));
        // A width of exactly 1073741824 is written as a fixed string instead of a number.
        bool defaultWidth = this.strokeWidth == 1073741824;
        if (defaultWidth)
        {
            writer.brcg(StringTable2.GetString2(-1500646619));
        }
        else
        {
            writer.brcv(this.strokeWidth);
        }

        // The start block is written only when at least one of its four components is nonzero.
        // When all are zero, nothing is written for it.
        bool startShifted = fnph().fkqb().evbx() != 0 || fnph().fkqb().evby() != 0 || fnph().fkqd().evbx() != 0 || fnph().fkqd().evby() != 0;
        if (startShifted)
        {
            writer.brcg(StringTable2.GetString2(-1500646699));
            fnph().fkqf(writer);
        }

        // The end block follows the same rule as the start block.
        bool endShifted = fnpj().fkqb().evbx() != 0 || fnpj().fkqb().evby() != 0 || fnpj().fkqd().evbx() != 0 || fnpj().fkqd().evby() != 0;
        if (endShifted)
        {
            writer.brcg(StringTable2.GetString2(-1500646659));
            fnpj().fkqf(writer);
        }

        // Both caps are always written, after any shift blocks. The shared prefix plus two
        // different suffixes keeps the start and end keys distinct.
        writer.breg(this.GetStartCap(), prefix + StringTable2.GetString2(-1499663082), level);
        writer.breg(this.GetEndCap(), prefix + StringTable2.GetString2(-1499662781), level);
    }

    /// <inheritdoc/>
    public override void Dispose()
    {
        // Both caps are disposed, so a cap object shared with another stroke is disposed for that
        // stroke too.
        this.GetStartCap().Dispose();
        this.GetEndCap().Dispose();
    }
}
