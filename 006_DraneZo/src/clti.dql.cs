/*
 * Holds several independent pieces of a document and rendering engine: a scriptable DOM comment
 * node, a overridable collection factory, a table insertion-mode rule for an HTML tree builder,
 * and StreamSession. StreamSession tracks decoded font programs keyed by an integer id.
 * LoadDecoder must run first for an id: it picks a decoder Handler from the program's type byte,
 * builds the Current buffer and registers a TextRun2 entry. ProcessPacket then feeds later data
 * packets into slots or records of Current, keeping a partly decoded one in Pending across calls.
 * A separate table of EncodingTable2 objects is keyed by secondaryId, and FindBestMatch scores
 * registered entries against a requested font description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Comment")]
[Scope(ElementKind.Comment)]
internal sealed class CommentNode2 : CharacterDataNode
{     
    bool flagged;

    public override string NodeName
    {
        
        get
        {
            return Config2.Sentinels.Sentinel3.GetText();
        }
    }

    public override ushort NodeType
    {
        
        get
        {
            // 8 is the DOM node-type code for a comment node.
            return 8;
        }
    }

    public override String NodeValue
    {
        
        get
        {
            return Data;
        }
        set
        {
            // Replaces the whole character data from offset 0 through Length; a null assignment
            // becomes an empty string, so the comment is cleared rather than left unchanged.
            ReplaceData(0, Length, (value == null) ? String.Empty : value);
        }
    }

    public override String TextContent
    {
        
        get
        {
            return Data;
        }
        set
        {
            // Reads and writes the same Data as NodeValue, with the same whole-content replacement
            // and null handling.
            ReplaceData(0, Length, (value == null) ? String.Empty : value);
        }
    }
    internal bool IsFlagged()
    {
        return flagged;
    }

    internal void SetFlagged(bool value)
    { 
        flagged = value;
    }        
}

/// <summary>
/// Subclasses can override CreateDefault to supply a different collection; the base returns a new,
/// separate instance on each call.
/// </summary>
internal class DefaultFactory
{
    public virtual CloneableCollection CreateDefault()
    {
        return new CloneableCollection();
    }
}

internal sealed class InTableMode : RuleBase
{
    /// <summary>
    /// Start and end tags whose names are among the eight listed keys get special handling here;
    /// every other token is passed to the shared rule through IsAllowed.
    /// </summary>
    public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
    {
        if(token.GetTokenKind() == DomTokenKind.StartTag)
        {
            NullableText name = ((HtmlToken.EndTagToken2)(token)).GetLocalName(builder.nameTable);

            if(Config2.ActionKeys.ActionKey081.Equals(name) || Config2.ActionKeys.ActionKey080.Equals(name) || Config2.ActionKeys.ActionKey084.Equals(name) ||
                Config2.ActionKeys.ActionKey086.Equals(name) || Config2.ActionKeys.ActionKey085.Equals(name) || Config2.ActionKeys.ActionKey087.Equals(name) || 
                Config2.ActionKeys.ActionKey088.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name))
            {                    
                // Reports the error, calls the builder with the single key ActionKey094,
                // recomputes the insertion mode, then reprocesses the same token under that new
                // mode and returns its result.
                builder.RaiseParseError(this);

                builder.OpenStackContainsAny(new  NullableText[] {Config2.ActionKeys.ActionKey094});
                builder.ResetInsertionMode(false);
                return builder.ProcessToken(token);
            }
            return IsAllowed(token, builder);
        }
        else if(token.GetTokenKind() == DomTokenKind.EndTag)
        {
            NullableText systemname = ((HtmlToken.EndTagToken2)(token)).GetLocalName(builder.nameTable);

            if (Config2.ActionKeys.ActionKey081.Equals(systemname) || Config2.ActionKeys.ActionKey080.Equals(systemname) || Config2.ActionKeys.ActionKey084.Equals(systemname) ||
                Config2.ActionKeys.ActionKey086.Equals(systemname) || Config2.ActionKeys.ActionKey085.Equals(systemname) || Config2.ActionKeys.ActionKey087.Equals(systemname) ||
                Config2.ActionKeys.ActionKey088.Equals(systemname) || Config2.ActionKeys.ActionKey089.Equals(systemname))
            {
                builder.RaiseParseError(this);

                // When the tag's element is not in scope the end tag is dropped: false is returned
                // and the mode is left unchanged.
                if (!builder.IsElementNameInScope(((HtmlToken.EndTagToken2)(token)).GetLocalName(builder.nameTable)))
                {
                    return false;
                }
                builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey094 });
                builder.ResetInsertionMode(false);
                return builder.ProcessToken(token);
            }
            return IsAllowed(token, builder);
        }
        else
        {
            return IsAllowed(token, builder);
        }            
    }

    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
    {
        // Defers to the shared RuleInstance16, so tokens this mode does not handle follow that
        // rule's behavior.
        return RuleBase.RuleInstance16.Matches(token, builder);
    }        
}

internal class StreamSession
{
    protected internal IGraphicsContext3 Owner;
    int currentId;
    int secondaryId;
    protected internal int Channel;

    /// <summary>
    /// Maps each font id to the run built for it by LoadDecoder or SetEntry; Current is the buffer
    /// of the entry selected by currentId.
    /// </summary>
    Dictionary<int, TextRun2> entries;
    internal BufferBase2 Current;
    Dictionary<int, EncodingTable2> secondaryEntries;
    internal EncodingTable2 SecondaryCurrent;
    /// <summary>
    /// Holds a slot or record whose decoding was not finished by one ProcessPacket call, so the
    /// next packet with the inherit flag can continue it.
    /// </summary>
    internal BlockBase Pending;
    protected internal BitstreamDecoder Handler;

    internal StreamSession(IGraphicsContext3 owner) 
    { 
        Owner = owner;
        Initialize();
    }

    private void Initialize()
    {
        entries = new Dictionary<int, TextRun2>();
        secondaryEntries = new Dictionary<int, EncodingTable2>();
    }

    public virtual int CurrentId()
    {
        return currentId;
    }

    public virtual void SetCurrentId(int value)
    {
        // Current is only re-resolved when the id changes; setting the same id again keeps
        // whatever Current was assigned directly, and an id with no entry makes Current null.
        if (currentId != value)
        {
            if (entries.ContainsKey(value))
            {
                Current = entries[value].GetTextSourceNode();
            }
            else
            {
                Current = null;
            }
        }
        currentId = value;
    }

    public virtual int SecondaryId()
    {
        return secondaryId;
    }

    public virtual void SetSecondaryId(int value)
    {
        // Same change-only lookup as SetCurrentId, but against the secondary table, storing the
        // table itself rather than a buffer.
        if (secondaryId != value)
        {
            if (secondaryEntries.ContainsKey(value))
            {
                SecondaryCurrent = secondaryEntries[value];
            }
            else
            {
                SecondaryCurrent = null;
            }                
        }
        secondaryId = value;
    }

    public virtual int GetChannel()
    {
        return Channel;
    }

    public virtual void SetChannel(int channel)
    {
        Channel = channel;
    }

    public virtual void SetHandler(BitstreamDecoder handler)
    {
        Handler = handler;
    }

    /// <summary>
    /// Parses a font program header, creates the matching buffer and Handler for its type, makes
    /// that buffer Current and registers it under currentId; Format2 and Format3 programs and
    /// unknown type bytes throw NotSupportedException.
    /// </summary>
    internal virtual void LoadDecoder(byte[] fontprogram)
    {
        ReaderAdapter readerBuffer = new ReaderAdapter(new System.IO.MemoryStream(fontprogram));
        // The big-endian 16-bit value is read before the type byte and is passed on to
        // Handler.ReadHeader.
        int v = readerBuffer.ReadBigEndianUInt16();
        byte fontType = (byte)(readerBuffer.ReadByte() & 0xFF);
        MarkerKind badType = (MarkerKind)(-1);

        if(fontType == TokenTables.GetArity(MarkerKind.Format0) ||
           fontType == TokenTables.GetArity(MarkerKind.Format1))
        {
            if(fontType == TokenTables.GetArity(MarkerKind.Format0))
            {
                badType = MarkerKind.Format0;
            }
            else
            {
                badType = MarkerKind.Format1;
            }
            
            // Format0 and Format1 share one layout: a TileDescriptor inside an IndexedBuffer, read
            // by a RecordSerializer; Format4 instead uses PacketState, KeyedItemList2 and a
            // RecordTranscoder.
            TileDescriptor ft = new TileDescriptor(badType);
            IndexedBuffer f = new IndexedBuffer(ft, currentId);
            Handler = new RecordSerializer();
            Handler.ReadHeader(readerBuffer, ft, v);
            Current = f;
        }
        else if(fontType == TokenTables.GetArity(MarkerKind.Format4))
        {
            badType = MarkerKind.Format4;
            PacketState ft = new PacketState(badType);
            KeyedItemList2 f = new KeyedItemList2(ft, currentId);
            Handler = new RecordTranscoder();
            Handler.ReadHeader(readerBuffer, ft, v);
            Current = f;
        }
        else if(fontType == TokenTables.GetArity(MarkerKind.Format2) ||
            fontType == TokenTables.GetArity(MarkerKind.Format3))
        {
            if (fontType == TokenTables.GetArity(MarkerKind.Format2))
            {
                badType = MarkerKind.Format2;
            }
            else
            {
                badType = MarkerKind.Format3;
            }                
            // The recognized but unsupported types report their kind name, while the final branch
            // reports the raw type byte.
            throw new NotSupportedException(String.Format(StringDecoder2.GetString(1581187540), TokenTables.GetName(badType)));
        }
        else
        {
            throw new NotSupportedException(String.Format(StringDecoder2.GetString(1581187569), fontType));
        }
        
        TextRun2 information;

        if (Current == null)
        {
            information = new TextRun2(Owner.GetFontState().CreateFont(EditorDefaults.FontFamily, EditorDefaults.FontSize, EditorDefaults.DefaultFontStyle));
        }
        else
        {
            information = new TextRun2(Current);
        }

        // Dictionary.Add throws ArgumentException if currentId already has an entry, so an id can
        // be loaded only once unless removed first.
        entries.Add(currentId, information);
        int tempInt;
        // When the font title is purely numeric, such as "12", that number and the title text are
        // registered with ColorConverter.
        if (int.TryParse(Current.GetChunkWriter().Title(), out tempInt))
        {
            ColorConverter.SetString(tempInt, Current.GetChunkWriter().Title());
        }
    }

    /// <summary>
    /// Decodes one data packet into the Current buffer; it needs LoadDecoder (or SetCurrent and
    /// SetHandler) to have set Current and Handler first.
    /// </summary>
    internal virtual void ProcessPacket(byte[] data)
    {
        SettingsRecord3 record;
        SlotState slot;

        int v;
        ReaderAdapter decompressBuffer = new ReaderAdapter(new System.IO.MemoryStream(data));
        v = decompressBuffer.ReadByte();
     
        // The first byte gives the packet kind; Format2 and Format3 packets are ignored before the
        // inherit flag is even read.
        if (v == TokenTables.GetKind(MarkerKind.Format2) ||
            v == TokenTables.GetKind(MarkerKind.Format3))
        {
            return;
        }

        bool inherit = decompressBuffer.ReadBoolean();

        // Packets whose kind differs from the kind of the Current buffer's section are skipped
        // without error.
        if (v != TokenTables.GetKind(Current.GetChunkWriter().Section()))
        {
            return;
        }

        if (Current.GetChunkWriter().Section().Equals(MarkerKind.Format0) ||
            Current.GetChunkWriter().Section().Equals(MarkerKind.Format1))
        {
            slot = null;
            // An inherited packet continues the unfinished slot in Pending, and with no pending
            // slot there is nothing to continue, so it throws.
            if (inherit)
            {
                if (Pending == null)
                {
                    throw new SystemException(StringDecoder2.GetString(1581187497));
                }
                slot = (SlotState)Pending;
            }
            else
            {
                slot = new SlotState(Current.GetChunkWriter().Section());
                slot.SetIndex(Channel);
                // Channel 32 is stored under key 32 but the slot's index becomes 255.
                if (slot.GetIndex() == 32)
                {
                    slot.SetIndex(255);
                }
                ((IndexedBuffer)Current).SetSlot(slot, Channel);
            }

            Handler.WriteObject(decompressBuffer, slot);

            // Pending is kept only while the slot reports incomplete, so the next inherited packet
            // resumes it.
            if (slot.IsComplete())
            {
                Pending = null;
            }
            else
            {
                Pending = slot;
            }
        }
        else if(v == TokenTables.GetKind(MarkerKind.Format4))
        {
            record = null;
            if (inherit)
            {
                record = (SettingsRecord3)Pending;
            }
            else if (Channel == 0xFFFF)
            {
                record = (SettingsRecord3)Pending;
                record.SetEnabled(true);
            }
            else
            {
                record = new SettingsRecord3(Current.GetChunkWriter().Section());
                ((KeyedItemList2)Current).SetSlot(record, Channel);
                record.SetIndex(Channel);
                if (record.GetIndex() == 32)
                {
                    record.SetIndex(255);
                }
            }

            Handler.WriteObject(decompressBuffer, record);
            if (Channel != 0xFFFF)
            {
                Pending = record;
            }
        }
    }

    internal BufferBase2 GetCurrent()
    {
        return Current;
    }

    internal void SetCurrent(BufferBase2 current)
    { 
        Current = current;
    }

    internal virtual TextRun2 FindEntry(int key)
    {
        if(entries.ContainsKey(key))
        {
            return entries[key];
        }
        else
        {
            return null;
        }
    }

    internal virtual void SetEntry(int key, TextRun2 entry)
    {
        // Inserts or overwrites, unlike LoadDecoder's Add, which throws on an existing key.
        if(entries.ContainsKey(key))
        {
            entries[key] = entry;
        }
        else
        {
            entries.Add(key, entry);
        }
    }

    /// <summary>
    /// Scores each entry additively: 16 for a matching title, then 8 if the section is past Format1
    /// or the rounded size difference is 0, then 4 for matching slant, 1 for matching weight and 2
    /// for matching lock state. Only entries with a title match and the 8-point step can reach the
    /// threshold.
    /// </summary>
    internal virtual TextRun2 FindBestMatch(string fname, bool heavy, bool slanted, float size, bool locked)
    {
        TextRun2 match = null;
        int prop = 0;
        int best = 0;
        int bestIndex = 0;
        int index = 0;
        TextRun2 entry;
        foreach (int k in entries.Keys)
        {
            entry = entries[k];
            if (entry.GetTextSource().GetChunkWriter().Title().Equals(fname))
            {
                prop += 16;
                // Example: sizes 12 and 12.4 round to a difference of 0, so a title match scores
                // 24; matching weight and lock state but not slant adds 1 and 2, giving 27.
                if (entry.GetTextSource().GetChunkWriter().Section() > MarkerKind.Format1 || SizeDifference(entry.GetFontSize(), size) == 0)
                {
                    prop += 8;
                    if(IsSlanted(entry.GetTextSource().GetChunkWriter().Cursor()) == slanted)
                    {
                        prop += 4;
                        if (IsHeavy(entry.GetTextSource().GetChunkWriter().Style()) == heavy)
                        {
                            prop += 1;
                            if(entry.GetTextSource().GetChunkWriter().IsLocked() == locked)
                            {
                                prop += 2;
                            }
                        }
                        else if (entry.GetTextSource().GetChunkWriter().IsLocked() == locked)
                        {
                            prop += 2;
                        }                            
                    }
                    else if (IsHeavy(entry.GetTextSource().GetChunkWriter().Style()) == heavy)
                    {
                        prop += 1;
                        if (entry.GetTextSource().GetChunkWriter().IsLocked() == locked)
                        {
                            prop += 2;
                        }
                    }
                    else if (entry.GetTextSource().GetChunkWriter().IsLocked() == locked)
                    {
                        prop += 2;
                    }
                }
            }                

            // The first entry seeds the best score and later ones replace it only when strictly
            // higher, so ties keep the earliest entry in dictionary enumeration order.
            if(index == 0)
            {
                best = prop;
                bestIndex = k;
            }
            else
            {
                if(prop > best)
                {
                    best = prop;
                    bestIndex = k;
                }
            }
            prop = 0;
            index++;
        }

        // 24 means title plus size or section match; lower scores and an empty dictionary yield
        // null.
        if(best >= 24)
        {
            match = entries[bestIndex];
        }
        return match;
    }

    internal void AddSecondaryEntry(byte[] data)
    {
        EncodingTable2 table = new EncodingTable2(new ReaderAdapter(new System.IO.MemoryStream(data)));
        // Stored under the current secondaryId; Add throws on a duplicate id, and SecondaryCurrent
        // is not updated here since it is only resolved when SetSecondaryId changes the id.
        secondaryEntries.Add(secondaryId, table);           
    }

    internal void ClearSecondaryEntries()
    {
        secondaryEntries.Clear();
    }

    internal void RemoveSecondaryByFlag(bool flag)
    {
        int key = 0;
        IList<int> removeList = new List<int>();

        // Keys are collected first because removing from the dictionary while enumerating its Keys
        // throws InvalidOperationException.
        foreach (int k in secondaryEntries.Keys)
        {
            key = k;
            if (secondaryEntries[key].GetEnabled() == flag)
            {
                removeList.Add(key);
            }
        }
        foreach (int k in removeList)
        {
            secondaryEntries.Remove(k);
        }
    }

    internal void RemoveSecondaryCurrent()
    {
        secondaryEntries.Remove(secondaryId);
    }

    internal void SetSecondaryFlag(bool enabled)
    {
        // Throws KeyNotFoundException when no table is registered under the current secondaryId.
        secondaryEntries[secondaryId].SetEnabled(enabled);
    }

    private static int SizeDifference(float first, float second)
    {
        // Math.Round uses round-half-to-even by default, so a difference of 0.5 rounds to 0 and
        // counts as equal size, while 1.5 rounds to 2.
        return (int)System.Math.Round(System.Math.Abs(first - second));
    }

    private static bool IsHeavy(TokenCode code)
    {
        // Any style code above Code7 counts as heavy for FindBestMatch.
        return code > TokenCode.Code7;
    }

    private static bool IsSlanted(FillMode2 mode)
    {
        return mode == FillMode2.Mode1 ||
               mode == FillMode2.Mode2;
    }

    internal object Clone()
    {
        // The clone shares the same entries dictionary, Handler, Current and Pending objects, so
        // registrations made through either instance are seen by both. Its secondary table,
        // secondaryId and SecondaryCurrent start empty.
        StreamSession clone = new StreamSession(Owner);
        clone.Pending = Pending;

        clone.currentId = currentId;
        clone.Handler = Handler;
        clone.entries = entries;
        clone.Channel = Channel;
        clone.Current = Current;
        return clone;
    }
}
