/// <summary>
/// Turns comma-separated text into one flat list by recursing on each piece. Each trimmed piece
/// becomes an int when it parses as one, otherwise the literal parser's result, otherwise the raw
/// string.
/// </summary>
internal sealed class ValueList2 : System.Collections.Generic.List<object>
{
    public static ValueList2 ParseList(string text)
    {
        var returnVl = new ValueList2();
        var array = text.Split(new char[] { ',' });
        // Text with no comma is a single piece and is parsed directly. For example, "1, x" splits
        // into "1" and " x", which give 1 and then whatever the literal parser or raw text yields
        // for "x".
        if (array.Length > 1)
        {
            foreach (var instance in array)
            {
                var list = ValueList2.ParseList(instance);
                returnVl.AddRange(list);
            }
        }
        else
        {
            var arg = array[0].Trim();
            var obj = null as object;
            try
            {
                // Only a FormatException falls back to the literal parser. Any other exception,
                // such as an OverflowException, leaves obj null, so that piece is not added.
                obj = int.Parse(arg);
            }
            catch (System.Exception ex)
            {
                if(ex is System.FormatException)
                {
                    obj = LiteralParser.Parse(arg);
                    if(obj == null)
                    {
                        obj = arg;
                    }
                }
            }
            if (obj != null)
            {
                returnVl.Add(obj);
            }
        }
        return returnVl;
    }
}
