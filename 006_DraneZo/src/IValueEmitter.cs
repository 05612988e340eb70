/// <summary>
/// Lets subclasses write a value tree. Scalars are written for null, string, boolean, and two
/// WriteInteger overloads, one for long and one for double. Sequences and mappings use matching
/// Begin and End calls, and WriteKey emits mapping keys.
/// </summary>
internal abstract class IValueEmitter
{
    public abstract void WriteNull();
    public abstract void WriteInteger(long value);
    public abstract void WriteInteger(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBoolean(bool value);
    public abstract void BeginSequence();
    public abstract void EndSequence();
    public abstract void BeginMapping();
    public abstract void WriteKey(string key);
    public abstract void EndMapping();
}
