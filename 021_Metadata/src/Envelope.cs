/*
 * Holds one typed, versioned block of bytes with a declared length. Each value has a plain get and
 * set pair, and the string form shows the three header values but not the payload.
 */
using System;

internal sealed class Envelope {
    private byte version;
    private byte category;
    private int length;
    private byte[] payload;

    /// <summary>
    /// Only the data is checked for null, and only here. The length is stored as given and never
    /// compared with the data's size.
    /// </summary>
    public Envelope(byte infoType, byte version, int length, byte[] data) {
        ArgumentGuard.ThrowIfNull(data, nameof(data));

        SetCategory(infoType);
        SetVersion(version);
        SetLength(length);
        SetPayload(data);
    }

    public byte GetVersion() {
        return version;
    }

    public void SetVersion(byte value) {
        version = value;
    }

    public byte GetCategory() {
        return category;
    }

    public void SetCategory(byte value) {
        category = value;
    }

    public int GetLength() {
        return length;
    }

    public void SetLength(int value) {
        length = value;
    }

    public byte[] GetPayload() {
        return payload;
    }

    public void SetPayload(byte[] value) {
        payload = value;
    }

    public override string ToString() {
        return string.Format("InfoType: {0}, Version: {1}, Length: {2}", GetCategory(), GetVersion(), GetLength());
    }
}
