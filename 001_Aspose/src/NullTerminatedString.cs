/*
 * Wraps a Text record payload whose last byte must be zero, and reads it back as a string without
 * that terminator.
 */
using System;

internal sealed class NullTerminatedString : EncodedBlock
{
    public NullTerminatedString(bool firstFlag, bool secondFlag, byte[] data) : base(RecordType.Text, firstFlag, secondFlag, data)
    {
        // Rejects an empty payload or one that does not end in zero; a payload of {65, 0} passes.
        if (data.Length < 1 || data[data.Length - 1] != 0)
        {
            throw new ArgumentException(StringTable.GetString(-301786884));
        }
    }

    public NullTerminatedString(bool firstFlag, string text) : base(RecordType.Text, firstFlag, false, ToNullTerminatedBytes(text))
    {
    }

    public string GetText()
    {
        // Length minus one drops the trailing zero from the decoded text.
        return TextCodec2.GetString(GetPayload(), 0, GetPayload().Length - 1);
    }

    public byte[] GetRawBytes()
    {
        return GetPayloadCopy();
    }

    public string GetDisplayText()
    {
        return TextCodec2.GetString(GetPayload(), 0, GetPayload().Length - 1);
    }

    private static byte[] ToNullTerminatedBytes(string text)
    {
        byte[] bytes = TextCodec2.GetBytes(text, 0, 1);
        // The last byte of the encoded array is overwritten with the terminator.
        bytes[bytes.Length - 1] = 0;
        return bytes;
    }
}
