/*
 * Disposable random-access reader over a stream that reads and peeks characters and bytes, reads
 * lines, tokens and position-based strings or bytes, and has three ReadUntil forms taking string,
 * string-array or char pairs with a case flag. Position can be moved by Rewind, Skip, SetPosition
 * or a saved ITokenNode state.
 */
using System;

internal interface IStreamReader : IDisposable, IRandomAccessStream
{
    char ReadCharacter();
    int Read(char[] buffer, int index, int count);
    int Read(byte[] buffer, int index, int count);
    byte ReadByte();
    string ReadUntil(string oldValue, string newValue, bool ignoreCase);
    string ReadUntil(string[] oldValues, string[] newValues, bool ignoreCase);
    string ReadUntil(char oldValue, char newValue, bool ignoreCase);
    string ReadLine();
    string ReadString(int pos);
    byte[] ReadBytesOf(int pos);
    char PeekCharacter();
    byte PeekByte();
    bool Skip(string endString, bool exactMatch);
    void Rewind();
    /// <summary>
    /// Mark and ResetToMark form a pair: the reset goes back to the last marked position.
    /// </summary>
    void Mark();
    void ResetToMark();
    void Close();
    System.IO.Stream GetStream();
    IStyleContext2 GetEncoding();
    string ReadToken(out bool nameDefined);
    long GetPosition2();
    void SetPosition(long value);
    ITokenNode GetState();
    void SetState(ITokenNode value);
}
