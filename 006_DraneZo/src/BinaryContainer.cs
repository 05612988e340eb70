/// <summary>
/// Abstract base, deriving from lpx, over a byte buffer that is also read and written as strings by
/// index: Data returns the bytes, string members get, set and insert text, SetLength and Length
/// handle size, and an int indexer gets and sets strings. Derived classes supply every member,
/// including how strings are stored.
/// </summary>
internal abstract class BinaryContainer : lpx
{
    public abstract byte[] Data();

    public abstract string GetString(int index);

    public abstract void SetString(string value);

    public abstract void InsertString(string value, int index);

    public abstract void SetLength(int length);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int Length();

    public abstract string this[int index] { get; set; }
}
