/// <summary>
/// The IndexOperand value.
/// </summary>
internal sealed class IndexOperand : NumberFormatterBase
{
    /// <summary>
    /// The value of the index.
    /// </summary>
    internal int Index = 1;

    /// <summary>
    /// The constructor of IndexOperand.
    /// </summary>
    public IndexOperand()
    {
    }

    /// <summary>
    /// Get the name of the element node.
    /// </summary>
    /// <returns>The name of the element node.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1580449318);
    }

    /// <summary>
    /// Get the value of the index.
    /// </summary>
    /// <returns>The value of the index.</returns>
    public int GetIndex()
    {
        return Index;
    }

    /// <summary>
    /// Set the value of the index.
    /// </summary>
    /// <param name="value">The value of the index.</param>
    public void SetIndex(int value)
    {
        this.Index = value;
    }

    /// <summary>
    /// Set Attribute.
    /// </summary>
    /// <param name="tok">Key.</param>
    /// <returns>Status code.</returns>
    public override int SetAttribute(string tok)
    {
        // Only the single character after the two-character prefix is read, so indexes range 0 to
        // 9; "xx12" gives 1.
        if (tok.Length > 2)
        {
            char val = default(char);
            val = tok[2];
            // A non-digit third character makes int.Parse throw before IsEnabled is set.
            this.Index = int.Parse(val.ToString());
            this.IsEnabled = true;
        }

        return 0;
    }

    /// <summary>
    /// Apply the index to the graphics context.
    /// </summary>
    /// <param name="parentElement">The graphics context.</param>
    public override void Accept(IGraphicsContext3 parentElement)
    {
        // Any non-zero index locks the state; only 0 unlocks it.
        parentElement.GetGraphicsState().SetLocked(this.Index != 0);
    }

    /// <summary>
    /// Convert model to string.
    /// </summary>
    /// <returns> The string which represent model.</returns>
    public override string ToString()
    {
        // A disabled operand writes a fixed string instead of the key and index.
        if (IsEnabled)
        {
            return StringDecoder2.GetString(1580449318) + this.Index.ToString() + StringDecoder2.GetString(1580697006);
        }
        else
        {
            return StringDecoder2.GetString(1581196903);
        }
    }
}
