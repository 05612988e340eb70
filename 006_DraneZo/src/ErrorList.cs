/*
 * Record at a given stream offset holding a list of errors that starts empty; GetCount and
 * GetError give read access, and GetError throws ArgumentOutOfRangeException for an index outside
 * 0 to count − 1.
 */
using System.Collections.Generic;

internal sealed class ErrorList : RecordBase
{
    private readonly List<Priority4> errors;

    internal ErrorList(long offset)
        : base(offset)
    {
        errors = new List<Priority4>();
    }

    internal int GetCount()
    {
        return errors.Count;
    }

    public Priority4 GetError(int index)
    {
        return errors[index];
    }

    private sealed class Span2
    {
        public readonly ushort start;

        public readonly ushort end;

        public Span2(ushort langCode, ushort hexCode)
        {
            start = langCode;
            end = hexCode;
        }
    }
}
