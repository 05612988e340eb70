/*
 * Abstract string buffer that also serves as an IChecksumSource; subclasses report a count, return
 * bytes, read a string by int, append, insert with an int, trim by an int, and get or set entries
 * through an indexer.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal abstract class StringBufferBase : IChecksumSource {
    /// <summary>
    /// SpecialName flags GetCount for special treatment by tools and compilers.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();
    public abstract byte[] GetBytes();
    public abstract string GetString(int p0);
    public abstract void Append(string p0);
    public abstract void Insert(string p0, int p1);
    public abstract void Trim(int p0);
    public abstract string this[int p0] { get; set; }
}
