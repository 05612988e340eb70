/*
 * Builds a fixed lookup from string keys to preconfigured option objects of three kinds, filled
 * entirely in the constructor. Callers index it by key, and each lookup of a key returns the
 * single instance created for that key when the table was built.
 */
using System.Collections.Generic;

internal sealed class OptionTable : Dictionary<string, OptionBase>
{
    /// <summary>
    /// The capacity of 34 equals the number of entries added below, so the dictionary fills without
    /// growing; changing the entry count leaves this value out of step.
    /// </summary>
    public OptionTable()
        : base(34)
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so every key in this list
        // must stay distinct or construction fails.
        Add("\u0004\u0006\u0012\u0005\u0007\u0018", new FlagOption(false, 2));
        Add("\u0004\u0007\u000b\u0010\b\r", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0010\b\t", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0010\b\u0012", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0010\b\u0018", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0007\t", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0007\u0012", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0007\u0018", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0006\r", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0006\u0016", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0005\u0006\u000b", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u000b", new FlagOption(true));
        // The GlyphSurrogate entries all start from an empty string and a true flag, and some pass
        // an extra count of 2 or 3 between them.
        Add("\u0004\u0007\u000b\u001b", new GlyphSurrogate(string.Empty, true));
        Add("\u0004\u0007\u000b\t", new GlyphSurrogate(string.Empty, true));
        Add("\u0004\u0007\u000b\u0016", new GlyphSurrogate(string.Empty, true));
        Add("\u0004\u0007\u000b\r", new GlyphSurrogate(string.Empty, 2, true));
        // From here, IndexOperand entries are built with only the zero argument, while those above
        // also pass 2.
        Add("\u0004\u0007\u000b\b\u000b", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\u0012", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\u0016", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\u001b", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\r", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\u0018", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0006\b", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0006\u000b", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0006\u0012", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0006\u0018", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0006\r", new IndexOperand(0));
        Add("\u0004\u0007\u000b\u0004\b", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0004\u001c", new GlyphSurrogate(string.Empty, true));
        Add("\u0004\u0007\u000b\u0004\f", new GlyphSurrogate(string.Empty, 2, true));
        // Unlike its neighbours, this key does not begin with the shared three-character prefix.
        Add("\u001b\u0006\r\u001c\u001c\u0016\u0013", new IndexOperand(0, 2));
        Add("\u0004\u0007\u000b\u0004\u0015", new GlyphSurrogate(string.Empty, 3, true));
        Add("\u0004\u0007\u000b\b\u0010", new IndexOperand(0));
        Add("\u0004\u0007\u000b\b\u0015", new GlyphSurrogate(string.Empty, 2, true));
    }
}
