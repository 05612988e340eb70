/*
 * Declares text storage and transform contracts. TextBuffer and TextStore are abstract classes
 * with the same abstract members and the same IChecksum base, yet as separate types one cannot be
 * passed where the other is expected.
 */
using System.Runtime.CompilerServices;

internal interface IDataStore
{
    string GetKey(int index);

    void SetKey(string key, int index);

    void AddKey(string key);

    void RemoveAt(int index);

    string this[int index] { get; set; }

    byte[] ToBytes();
}

internal abstract class TextBuffer : IChecksum
{
    public abstract int GetLength();

    public abstract byte[] ToBytes();

    public abstract string GetText(int index);

    public abstract void Append(string text);

    public abstract void Insert(string text, int index);

    public abstract void RemoveAt(int index);

    public abstract string this[int index] { get; set; }
}

internal abstract class TextStore : IChecksum
{
    public abstract int GetLength();

    public abstract byte[] ToBytes();

    public abstract string GetText(int index);

    public abstract void Append(string text);

    public abstract void Insert(string text, int index);

    public abstract void RemoveAt(int index);

    public abstract string this[int index] { get; set; }
}

internal interface ITextEncoder
{
    string Encode(string text);
}

internal interface IIndexSource
{
    bool IsEmpty();

    /// <summary>
    /// The overload without a limit takes the same other parameters. Both return a jagged int
    /// array, whose inner arrays may differ in length.
    /// </summary>
    int[][] GetIndexes(ICharSequence sequence, string start, string end, int limit);

    int[][] GetIndexes(ICharSequence sequence, string start, string end);
}

internal interface IStringTransform2
{
    string Normalize(string text);

    string Format(string text, bool upper, bool trim);

    char Normalize(char character);

    char Format(char character);

    /// <summary>
    /// ref lets the callee replace the caller's CharSequence variable, and if CharSequence is a
    /// struct, changes the callee makes persist after the call.
    /// </summary>
    void Append(char character, ref CharSequence sequence);
}
