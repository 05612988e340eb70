/// <summary>
/// Three-part integer value that is copied and compared field by field.
/// </summary>
internal sealed class IntTriple
{
    internal int Major;

    internal int Minor;

    internal int Revision;

    public IntTriple()
    {
    }

    internal void CopyFrom(IntTriple source)
    {
        Major = source.Major;
        Minor = source.Minor;
        Revision = source.Revision;
    }

    /// <summary>
    /// Checks Major, then Minor, then Revision, and returns false at the first mismatch; only a
    /// triple that matches on all three returns true.
    /// </summary>
    internal bool IsEqualTo(IntTriple other)
    {
        if (Major != other.Major)
        {
            return false;
        }

        if (Minor != other.Minor)
        {
            return false;
        }

        if (Revision != other.Revision)
        {
            return false;
        }

        return true;
    }
}
