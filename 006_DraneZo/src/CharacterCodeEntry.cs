/*
 * Holds one character-code table entry identified by platform, encoding and language ids and tied
 * to the RecordWriter2 that owns it. Subclasses supply the empty Read, ProcessGlyph, ProcessRange,
 * CreateRegistry and GetAdvance hooks, while the base keeps the ids and turns a single character
 * into bytes for the entry's encoding.
 */
using System;
using System.Text;

internal class CharacterCodeEntry
{
    private ushort platformId;
    private ushort encodingId;
    private readonly RecordWriter2 owner;
    private readonly ushort languageId;
    protected CharacterCodeEntry(RecordWriter2 owner, ushort languageId)
    {
        this.owner = owner;
        this.languageId = languageId;
    }
    protected CharacterCodeEntry(ushort platformId, ushort encodingId, RecordWriter2 owner, ushort languageId)
        : this(owner, languageId)
    {
        this.platformId = platformId;
        this.encodingId = encodingId;
    }
    internal RecordWriter2 GetOwner()
    {
        return owner;
    }
    internal ushort GetPlatformId()
    {
        return platformId;
    }
    internal void SetPlatformId(ushort value)
    {
        platformId = value;
    }
    internal ushort GetEncodingId()
    {
        return encodingId;
    }
    internal void SetEncodingId(ushort value)
    {
        encodingId = value;
    }
    internal ushort GetLanguageId()
    {
        return languageId;
    }
    internal virtual void Read(BinaryStreamReader reader)
    {
    }
    internal virtual void ProcessGlyph(BinaryPrimitiveWriter writer)
    {
    }
    internal virtual void ProcessRange(ushort first, ushort last)
    {
    }
    internal virtual KeyedRegistry CreateRegistry(SlotTable3 table)
    {
        return null;
    }
    /// <summary>
    /// Returns false only for platform 3 with encoding 4; every other pair, including encoding 4
    /// under any other platform, counts as compatible.
    /// </summary>
    internal bool IsCompatibleEncoding()
    {
        if (platformId != 3)
        {
            return true;
        }
        return !(encodingId == 4);
    }
    internal byte[] EncodeChar(char ch)
    {
        // The platform 3, encoding 4 pair converts the character's UTF-16 bytes through a named
        // text encoding, so the result length depends on that encoding.
        if (platformId == 3 && encodingId == 4)
        {
            Encoding target = Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(new char[] { ch });
            return Encoding.Convert(Encoding.Unicode, target, unicodeBytes);
        }
        // Every other pair emits the raw 16-bit code unit in the machine's byte order; on a
        // little-endian machine 'A' (0x41) gives {0x41, 0x00}.
        return BitConverter.GetBytes((short)ch);
    }
    public virtual int GetAdvance(char ch)
    {
        return 0;
    }
}
