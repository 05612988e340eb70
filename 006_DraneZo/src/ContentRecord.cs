/*
 * Reads and writes one binary record whose layout is driven by a 32-bit flag word. ReadContent and
 * WriteContent, the BinaryRecord10 overrides, first handle the revision number and the flags. They
 * then handle the optional parts in a fixed order: title, subject, external path or inline
 * payload, comment, key and IV. The getters and setters only hold state between those passes, and
 * nothing keeps a flag and its field in step, so a caller that turns on a has-flag must also set
 * the matching value before writing. All strings share the length-prefixed UTF-16 form of
 * ReadString and WriteString.
 */
using System.IO;
using System.Text;

/// <summary>
/// Двоичная запись с флагами и необязательными полями.
/// </summary>
internal sealed class ContentRecord : BinaryRecord10
{
    /// <summary>
    /// Written as the first four bytes of the content, before the flag word.
    /// </summary>
    private uint revision;
    private bool hasObject;
    private bool hasSignature;
    private bool hasTimestamp;
    private bool hasComment;
    private bool hasTitle;
    private bool hasKey;
    private bool hasIv;
    private bool hasSubject;
    private bool isExternal;
    private bool isLocked;
    private string title;
    private string subject;
    private string externalPath;
    private string comment;
    private byte[] key;
    private byte[] iv;
    private ContentPayload payload;

    internal uint GetRevision()
    {
        return revision;
    }

    internal void SetRevision(uint value)
    {
        revision = value;
    }

    internal bool GetHasObject()
    {
        return hasObject;
    }

    internal void SetHasObject(bool value)
    {
        hasObject = value;
    }

    internal bool GetHasSignature()
    {
        return hasSignature;
    }

    internal void SetHasSignature(bool value)
    {
        hasSignature = value;
    }

    internal bool GetHasTimestamp()
    {
        return hasTimestamp;
    }

    internal void SetHasTimestamp(bool value)
    {
        hasTimestamp = value;
    }

    internal bool GetHasComment()
    {
        return hasComment;
    }

    internal void SetHasComment(bool value)
    {
        hasComment = value;
    }

    internal bool GetHasTitle()
    {
        return hasTitle;
    }

    internal void SetHasTitle(bool value)
    {
        hasTitle = value;
    }

    internal bool GetHasKey()
    {
        return hasKey;
    }

    internal void SetHasKey(bool value)
    {
        hasKey = value;
    }

    internal bool GetHasIv()
    {
        return hasIv;
    }

    internal void SetHasIv(bool value)
    {
        hasIv = value;
    }

    internal bool GetHasSubject()
    {
        return hasSubject;
    }

    internal void SetHasSubject(bool value)
    {
        hasSubject = value;
    }

    internal bool GetIsExternal()
    {
        return isExternal;
    }

    internal void SetIsExternal(bool value)
    {
        isExternal = value;
    }

    internal bool GetIsLocked()
    {
        return isLocked;
    }

    internal void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetSubject()
    {
        return subject;
    }

    internal void SetSubject(string value)
    {
        subject = value;
    }

    internal string GetExternalPath()
    {
        return externalPath;
    }

    internal void SetExternalPath(string value)
    {
        externalPath = value;
    }

    internal string GetComment()
    {
        return comment;
    }

    internal void SetComment(string value)
    {
        comment = value;
    }

    internal byte[] GetKey()
    {
        return key;
    }

    internal void SetKey(byte[] value)
    {
        key = value;
    }

    internal byte[] GetIv()
    {
        return iv;
    }

    internal void SetIv(byte[] value)
    {
        iv = value;
    }

    internal ContentPayload GetPayload()
    {
        return payload;
    }

    internal void SetPayload(ContentPayload value)
    {
        payload = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        revision = reader.ReadUInt32();
        // Each bit maps to one bool. For example, flags 273 (1 + 16 + 256) reads as hasObject,
        // hasTitle and isExternal, so a title and then an external path follow.
        uint flags = reader.ReadUInt32();
        hasObject = (flags & 1u) == 1u;
        hasSignature = (flags & 2u) == 2u;
        hasTimestamp = (flags & 4u) == 4u;
        hasComment = (flags & 8u) == 8u;
        hasTitle = (flags & 16u) == 16u;
        hasKey = (flags & 32u) == 32u;
        hasIv = (flags & 64u) == 64u;
        hasSubject = (flags & 128u) == 128u;
        isExternal = (flags & 256u) == 256u;
        isLocked = (flags & 512u) == 512u;
        // Payload is cleared first so that reading into a reused record does not keep an earlier
        // payload when the new flags carry none. The string and byte fields are not cleared and
        // keep their old values when their flag is off.
        payload = null;
        if (hasTitle)
        {
            ReadString(reader, ref title);
        }

        if (hasSubject)
        {
            ReadString(reader, ref subject);
        }

        // An object is either a path to external data or an inline payload, chosen by isExternal.
        // Without hasObject neither is read, whatever isExternal says.
        if (hasObject && isExternal)
        {
            ReadString(reader, ref externalPath);
        }

        if (hasObject && !isExternal)
        {
            // The payload reads its own bytes from the same reader, so its length decides where
            // the comment begins.
            payload = new ContentPayload();
            payload.ReadFrom(reader);
        }

        if (hasComment)
        {
            ReadString(reader, ref comment);
        }

        if (hasKey)
        {
            // Key and IV have fixed sizes of 16 and 8 bytes with no length prefix. WriteContent
            // writes them raw, so it must be given arrays of exactly these sizes or the bytes
            // after them are misread.
            key = reader.ReadBytes(16);
        }

        if (hasIv)
        {
            iv = reader.ReadBytes(8);
        }
    }

    /// <summary>
    /// Reads a count of UTF-16 code units, then twice that many bytes; a length of 3 reads 6 bytes.
    /// Trailing NUL characters are trimmed from the decoded text, so the stored terminator does not
    /// reach callers.
    /// </summary>
    internal static void ReadString(BinaryReader reader, ref string value)
    {
        uint length = reader.ReadUInt32();
        byte[] bytes = reader.ReadBytes((int)length * 2);
        value = Encoding.Unicode.GetString(bytes).TrimEnd('\0');
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(revision);
        // The bits mirror ReadContent exactly. hasSignature, hasTimestamp and isLocked control no
        // data here and only travel inside the flag word.
        uint flags = (uint)((hasObject ? 1 : 0)
            | (hasSignature ? 2 : 0)
            | (hasTimestamp ? 4 : 0)
            | (hasComment ? 8 : 0)
            | (hasTitle ? 16 : 0)
            | (hasKey ? 32 : 0)
            | (hasIv ? 64 : 0)
            | (hasSubject ? 128 : 0)
            | (isExternal ? 256 : 0)
            | (isLocked ? 512 : 0));
        writer.Write(flags);
        if (hasTitle)
        {
            WriteString(writer, title);
        }

        if (hasSubject)
        {
            WriteString(writer, subject);
        }

        if (hasObject && isExternal)
        {
            WriteString(writer, externalPath);
        }

        // The payload must be non-null whenever hasObject is set and isExternal is not, because it
        // is written with no null check.
        if (hasObject && !isExternal)
        {
            payload.WriteTo(writer);
        }

        if (hasComment)
        {
            WriteString(writer, comment);
        }

        if (hasKey)
        {
            writer.Write(key);
        }

        if (hasIv)
        {
            writer.Write(iv);
        }
    }

    /// <summary>
    /// Writes the length in characters and then the UTF-16 bytes, the form ReadString expects.
    /// </summary>
    internal static void WriteString(BinaryWriter writer, string value)
    {
        // A null, empty or non-NUL-terminated string first gets the decoded suffix appended, and
        // the length counts that suffix. A string already ending in NUL is written unchanged.
        if (string.IsNullOrEmpty(value) || value[value.Length - 1] != 0)
        {
            value += StringDecoder2.GetString(1580726296);
        }

        uint length = (uint)value.Length;
        writer.Write(length);
        writer.Write(Encoding.Unicode.GetBytes(value));
    }
}
