/*
 * Holds flags and text for one coordinate pair, and turns its space-separated raw text into two
 * floats, each resolved through the owning shape and cached after the first call.
 */
using System;
using Aspose.Cells;
internal sealed class CoordinateSet
{
    [FieldFlag]
    private readonly PathShape5 pathShape;

    internal bool IsVisible;

    internal bool IsLocked;

    internal bool IsActive;

    internal string RawValues;

    private float[] values;

    internal string Label;

    internal string Title;

    internal string Tag;

    internal string Key;

    internal string Alias;

    internal string Code;

    internal string Note;

    private CoordinateSet()
    {
    }

    internal CoordinateSet(PathShape5 shape)
    {
        pathShape = shape;
    }

    public float[] GetValues()
    {
        // Parsed only once, so RawValues must be set before the first call, and later changes to
        // it are not seen.
        if (values == null)
        {
            values = new float[2];
            string[] array = RawValues.Split(new char[1] { ' ' });
            // Any other token count, such as "1 2 3" or a double space that yields an empty token,
            // leaves both values at 0.
            if (array.Length == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    values[i] = pathShape.ResolveValue(array[i].Trim());
                }
            }
        }
        return values;
    }
}
