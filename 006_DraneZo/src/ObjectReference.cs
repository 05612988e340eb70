/// <summary>
/// A value pair of two ints with equality and hashing on both fields.
/// </summary>
internal struct ObjectReference
{
    public readonly int first;
    public readonly int second;

    /// <summary>
    /// Empty is the default value (0, 0), so any reference built with two zeros compares equal to
    /// Empty.
    /// </summary>
    public static readonly ObjectReference Empty = default;

    public ObjectReference(int first, int second)
    {
        this.first = first;
        this.second = second;
    }

    public bool Equals(ObjectReference other) => first == other.first && second == other.second;

    /// <summary>
    /// Mixes in the fields one at a time, so (1, 2) and (2, 1) usually hash differently.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = -729061841;
        hashCode = hashCode * -1521134295 + first;
        hashCode = hashCode * -1521134295 + second;
        return hashCode;
    }

    public static bool operator ==(ObjectReference left, ObjectReference right) => left.Equals(right);

    public static bool operator !=(ObjectReference left, ObjectReference right) => !left.Equals(right);
}
