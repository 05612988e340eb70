/*
 * Character and byte reader over a stream, with peeking, scanning up to delimiters, token reading,
 * marking and positioning.
 */
using System;
using System.IO;
using System.Text;
interface IStreamReader2 : System.IDisposable, qnv
{
    /// <summary>
    /// Read, ReadChars and ReadBytes are declared new: a call through an IStreamReader2 reference
    /// binds here, while a call through a qnv reference binds to the inherited member.
    /// </summary>
    new char Read();
    new global::System.Int32 ReadChars(global::System.Char[] p0, global::System.Int32 p1, global::System.Int32 p2);
    new global::System.Int32 ReadBytes(global::System.Byte[] p0, global::System.Int32 p1, global::System.Int32 p2);
    global::System.Byte ReadByte();
    /// <summary>
    /// Three ReadUntil overloads take delimiter pairs as strings, string arrays or chars, each with
    /// a trailing Boolean; a fourth takes no arguments.
    /// </summary>
    global::System.String ReadUntil(global::System.String p0, global::System.String p1, global::System.Boolean p2);
    global::System.String ReadUntil(global::System.String[] p0, global::System.String[] p1, global::System.Boolean p2);
    global::System.String ReadUntil(global::System.Char p0, global::System.Char p1, global::System.Boolean p2);
    global::System.String ReadUntil();
    global::System.Text.StringBuilder GetBuilder();
    global::System.String Peek(global::System.Int32 p0);
    global::System.Byte[] ReadByteBlock(global::System.Int32 p0);
    char Peek();
    global::System.Byte PeekByte();
    global::System.Boolean StartsWith(global::System.String p0);
    void Skip();
    void Rewind();
    void Mark();
    void Reset();
    global::System.IO.Stream GetStream();
    IDocumentObject GetDecoder();
    /// <summary>
    /// Returns the token text, with an extra Boolean passed back through the out parameter.
    /// </summary>
    global::System.String ReadToken(out global::System.Boolean p0);
    global::System.Int64 GetPosition();
    void SetPosition(global::System.Int64 p0);
}
