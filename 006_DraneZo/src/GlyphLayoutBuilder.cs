internal sealed partial class GlyphLayoutBuilder
{
    /// <summary>
    /// Maps each encodable character to its element pattern, filled by _InitializeBitPatternTable
    /// in the constructor.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<char, byte[]> _bitPatternTable;

    internal GlyphLayoutBuilder()
    {
        _bitPatternTable = new System.Collections.Generic.Dictionary<char, byte[]>();
        _InitializeBitPatternTable();
    }

    /// <summary>
    /// The label always begins and ends with the same delimiter string, which is added at whichever
    /// end lacks it.
    /// </summary>
    internal BarcodeSequence BuildPatternSequence(string valueString, double n, int num4)
    {
        if (!valueString.StartsWith(StringDecoder2.GetString(1580707054)))
        {
            valueString = StringDecoder2.GetString(1580707054) + valueString;
        }

        if (!valueString.EndsWith(StringDecoder2.GetString(1580707054)))
        {
            valueString = valueString + StringDecoder2.GetString(1580707054);
        }

        // Each character yields nine element widths plus one gap, and no gap follows the last
        // character, so five characters need 5*10-1 = 49 entries.
        var pieces = new BarcodeSequence((valueString.Length * 10) - 1);
        // The wide-to-narrow ratio is clamped to the range 2.2 to 3, so 4 becomes 3 and 1.5
        // becomes 2.2.
        n = System.Math.Min(System.Math.Max(n, 2.2), 3);
        pieces.SetAverage(n);
        pieces.SetLabel(valueString);
        pieces.SetIndex(num4);

        for (var i = 0; i < valueString.Length; i++)
        {
            // A character that is missing from the table throws KeyNotFoundException.
            var num3 = _bitPatternTable[valueString[i]];
            var values = new double[9];
            for (var j = 0; j < num3.Length; j++)
            {
                // A pattern byte of 1 gives a narrow width of 1, and any other byte gives the wide
                // width n.
                values[j] = (num3[j] == 1) ? 1 : n;
            }

            pieces.AddRange(values);
            if (i < (valueString.Length - 1))
            {
                pieces.Add(1);
            }
        }

        return pieces;
    }
}
