/*
 * Wraps a byte array and a type string as a blob whose Size is the array length; Slice copies a
 * byte range into a new BinaryBlob with its own type.
 */
using System;

/// <summary>Blob which wraps in-memory binary data.</summary>
[Scriptable]
[Tag("Blob")]
internal class BinaryBlob : ObservableModel, IBlobHandle
{

    /// <summary>data</summary>
    private byte[] data;

    /// <summary>type of binary data</summary>
    private string type;

    public BinaryBlob(byte[] data, string type) {
        SetData(data);
        Type = type;
    }

    /// <summary>Gets data.</summary>
    /// <returns>data</returns>
    internal byte[] GetData() {
        return data;
    }

    private void SetData(byte[] value) {
        data = value;
    }

    public ulong Size {
        get {
            return (ulong)GetData().Length;
        }
    }

    public string Type {
        get {
            return type;
        }
        private set { type = value; }
    }

    public IBlobHandle Slice(ulong start, ulong end, string mimeType) {
        // The range excludes end: start 4 and end 10 copy the six bytes at indexes 4 to 9. Neither
        // bound is clamped to Size, so Array.Copy throws when end is past it.
        long v_length = (long)(end - start);
        byte[] v_content = new byte[v_length];
        Array.Copy(GetData(), (long)start, v_content, 0, v_length);
        return new BinaryBlob(v_content, mimeType);
    }
}
