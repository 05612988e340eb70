/*
 * Holds a table of text records, each identified by kind, index, language and resource id. It
 * reads them from a binary table body, writes them back, and lets callers query, add, replace and
 * remove them. Every record lives in two structures: mNamesMap, a sorted set of all records, and
 * mPlatformIdMap, which groups the same record objects by resource id for lookups. Reading fills
 * both through SetEntry, and Serialize rebuilds the bytes from mNamesMap only when the table owns
 * its source or is dirty. The remove and update methods and the public SetEntry set the dirty
 * flag, and SetEntry, SetResource and copying can raise the changed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class ResourceTable3 : DataBlock7
{
    /// <summary>
    /// Multicast delegate for change notifications, replaced only through the compare-exchange
    /// loops below.
    /// </summary>
    private EventHandler mOntNameChanged;
    /// <summary>
    /// All records, with each record as its own key; this is the collection WriteTable writes and
    /// GetAllEntries returns.
    /// </summary>
    private ResourceEntrySet mNamesMap;
    /// <summary>
    /// The same record objects as mNamesMap, grouped by resource id. The query methods read from
    /// here, and the narrower remove paths drop a group once it becomes empty.
    /// </summary>
    private Dictionary<ushort, List<ResourceEntry>> mPlatformIdMap;
    /// <summary>
    /// When set, records with null or empty text are still written, as zero-length strings;
    /// otherwise WriteTable leaves them out.
    /// </summary>
    private bool mIsCustom;

    /// <summary>
    /// The returned name is used in the error raised when copying from a table of another type.
    /// </summary>
    public static string GetTableName()
    {
        return StringDecoder2.GetString(1580696750);
    }

    internal ResourceTable3(ComponentRegistry3 iShared, OpenTypeFont iLicense)
        : base(iShared, iLicense)
    {
        Initialize();
    }

    internal ResourceTable3(FallbackChainNode iFileAccessor, uint iFileOffset, uint iFileLength, uint iTableLength)
        : base(iFileAccessor, iFileOffset, iFileLength, iTableLength)
    {
        Initialize();
    }

    /// <summary>
    /// Both constructors start with empty maps; contents come later from reading or copying.
    /// </summary>
    private void Initialize()
    {
        mNamesMap = new ResourceEntrySet();
        mPlatformIdMap = new Dictionary<ushort, List<ResourceEntry>>();
    }

    internal void AddChangedHandler(EventHandler iValue)
    {
        EventHandler newEvent;
        EventHandler oldEvent;
        // Lock-free add: it reads the current delegate, builds the combined one and publishes it
        // only if no other thread replaced the field in between; on a clash the loop retries with
        // the newer value.
        do
        {
            oldEvent = mOntNameChanged;
            newEvent = (EventHandler)Delegate.Combine(oldEvent, iValue);
        } while (Interlocked.CompareExchange(ref mOntNameChanged, newEvent, oldEvent) != oldEvent);
    }

    internal void RemoveChangedHandler(EventHandler iValue)
    {
        EventHandler newEvent;
        EventHandler oldEvent;
        // Same retry loop as AddChangedHandler; removing a handler that was never added leaves the
        // delegate as it was.
        do
        {
            oldEvent = mOntNameChanged;
            newEvent = (EventHandler)Delegate.Remove(oldEvent, iValue);
        } while (Interlocked.CompareExchange(ref mOntNameChanged, newEvent, oldEvent) != oldEvent);
    }

    internal void SetAllowEmpty(bool iValue)
    {
        mIsCustom = iValue;
    }

    internal bool IsAllowEmpty()
    {
        ResourceTable3 local = this;
        return local.mIsCustom;
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        // Registers the code-page encoding provider so code-page encodings can be looked up
        // through Encoding; this runs on every read.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // Header: the first value is skipped, then come the record count and the string area
        // offset. The offset is relative to the position GetLength returns, which is also the base
        // for every string seek below.
        reader.Seek(GetLength());
        reader.ReadUInt16();
        ushort count = reader.ReadUInt16();
        // Records from an earlier read or copy are cleared so they are replaced rather than
        // merged.
        if (mNamesMap.Count != 0)
        {
            mNamesMap.Clear();
        }
        ushort stringOffset = reader.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            ResourceEntry entry = new ResourceEntry();
            entry.SetKind(reader.ReadUInt16());
            entry.SetIndex(reader.ReadUInt16());
            entry.SetLanguage(reader.ReadUInt16());
            entry.SetResourceId(reader.ReadUInt16());
            // Each record is six 16-bit values (12 bytes): kind, index, language, resource id,
            // string length in bytes, and string offset inside the string area.
            int length = reader.ReadUInt16();
            int offset = reader.ReadUInt16();
            // Records whose kind gets no key are skipped entirely, so unknown kinds never enter
            // the maps.
            if (AssignEncodingKey(entry))
            {
                // The position is saved and restored so the next record is read from the record
                // list, not the string area. Example: base 0, stringOffset 42 and offset 10 seek
                // to 52, then return.
                long position = reader.GetPosition();
                reader.Seek(GetLength() + stringOffset + offset);
                entry.SetText(reader.ReadString(length, entry.Key(), true));
                // Passing true replaces an existing equal record, so a later duplicate in the file
                // wins.
                SetEntry(entry, true);
                reader.Seek(position);
            }
        }
        // The base class read runs only after all records are loaded.
        base.__n4deed728285d7e8fddd012cd(reader);
    }

    internal override void Serialize(out byte[] data, out uint size, out uint checksum)
    {
        // Otherwise the base class Serialize output is returned unchanged.
        if (GetOwnsSource() || IsDirty())
        {
            if (GetOwnsSource())
            {
                // Default records are added only for tables that own their source, and they pass
                // replaceExisting false, so they never overwrite existing records.
                AddDefaultEntries();
            }
            WriteTable(out data, out size, out checksum);
            return;
        }
        base.Serialize(out data, out size, out checksum);
    }

    private void WriteTable(out byte[] data, out uint size, out uint checksum)
    {
        const int recordSize = 12;
        const int headerSize = 6;
        ushort count = 0;
        long recordsLength = 0L;
        long stringsLength = 0L;
        int stringOffset = 0;
        using (MemoryStream output = new MemoryStream())
        using (FontWriter3 writer = new FontWriter3(output, true))
        {
            // Records and strings go to separate streams because the header's string offset
            // depends on the final record count, which is known only after the loop.
            MemoryStream records = new MemoryStream();
            MemoryStream strings = new MemoryStream();
            using (records)
            using (FontWriter3 recordWriter = new FontWriter3(records, true))
            using (strings)
            using (FontWriter3 stringWriter = new FontWriter3(strings, true))
            {
                foreach (ResourceEntry key in mNamesMap.Keys)
                {
                    ResourceEntry entry = mNamesMap[key];
                    // Records with no key are skipped, and so is empty text unless mIsCustom is
                    // set; skipped records are not counted.
                    if (string.IsNullOrEmpty(entry.Key()))
                    {
                        continue;
                    }
                    string text = entry.Text();
                    if (string.IsNullOrEmpty(text))
                    {
                        if (!mIsCustom)
                        {
                            continue;
                        }
                        text = string.Empty;
                    }
                    recordWriter.WriteUInt16(entry.Kind());
                    recordWriter.WriteUInt16(entry.Index());
                    recordWriter.WriteUInt16(entry.Language());
                    recordWriter.WriteUInt16(entry.ResourceId());
                    // WriteEncoded returns the number of bytes written. That number becomes both
                    // this record's length and the step to the next string's offset. Example:
                    // lengths 10 and 6 give offsets 0 and 10.
                    int length = stringWriter.WriteEncoded(text, entry.Key());
                    // Lengths and offsets are cast to ushort, so values at or above 65536 wrap;
                    // the string area must stay below that size.
                    recordWriter.WriteUInt16((ushort)length);
                    recordWriter.WriteUInt16((ushort)stringOffset);
                    stringOffset += length;
                    count++;
                }
                // Lengths are captured while the streams are open, because MemoryStream.Length
                // throws after disposal. GetBuffer can return more bytes than were written, so
                // these lengths limit what is copied.
                stringsLength = strings.Length;
                recordsLength = records.Length;
            }
            writer.WriteUInt16(0);
            writer.WriteUInt16(count);
            // The header ends with the string area offset. Example: 3 records give 12 * 3 + 6 =
            // 42.
            writer.WriteUInt16((ushort)(recordSize * count + headerSize));
            writer.WriteBytes(records.GetBuffer(), (int)recordsLength);
            writer.WriteBytes(strings.GetBuffer(), (int)stringsLength);
            // FinishWrite turns the assembled output into the data, size and checksum results.
            FinishWrite(writer, output, out data, out size, out checksum);
        }
    }

    internal override void __n13c259144b9684caed529411(DataBlock7 source)
    {
        // A null source leaves the table unchanged, and a source of another table type throws
        // CipherException naming this table.
        if (source == null)
        {
            return;
        }
        ResourceTable3 other = source as ResourceTable3;
        if (other == null)
        {
            throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetTableName() }));
        }
        // Both maps are emptied first, so afterwards the table holds only records accepted from
        // the source.
        mPlatformIdMap.Clear();
        mNamesMap.Clear();
        ResourceEntry[] entries = other.GetAllEntries();
        foreach (ResourceEntry entry in entries)
        {
            // Ids above 32767 and kinds outside ResourceKind abort the copy with CipherException,
            // and records copied before that point stay in place.
            if (entry.ResourceId() > 32767)
            {
                throw new CipherException(string.Format(StringDecoder2.GetString(1580468412), entry.ResourceId()));
            }
            // The kind is cast to int because Enum.IsDefined throws when the value's type differs
            // from the enum's underlying type; ResourceId is ushort-based, so ResourceId() needs
            // no cast.
            if (!Enum.IsDefined(typeof(ResourceKind), (int)entry.Kind()))
            {
                throw new CipherException(string.Format(StringDecoder2.GetString(1580469074), entry.Kind()));
            }
            // Each record is rebuilt through SetEntry, so it is a new object with a key assigned
            // from its kind and index, not the source's key.
            SetEntry(entry.Language(), entry.ResourceId(), entry.Kind(), entry.Index(), entry.Text(), true);
            SetDirty(true);
            // Only ids named in ResourceId raise the event. For example, id 15, which has no
            // member, or id 300 is copied silently.
            if (Enum.IsDefined(typeof(ResourceId), entry.ResourceId()))
            {
                OnResourceChanged((ResourceId)entry.ResourceId());
            }
        }
    }

    private bool AssignEncodingKey(ResourceEntry entry)
    {
        // Starts from a default key and overrides it by kind and index. Kind 0, and kind 3 with
        // any index except 4, share one key; kind 1 index 2 and kind 3 index 4 share another. Kind
        // 2 index 0 and index 1 each get their own key. Kind 1 with other indexes and kind 2 with
        // other indexes keep the default key. Example: kind 3 index 1 ends with the same key as
        // kind 0.
        entry.SetKey(StringDecoder2.GetString(1580469545));
        if (entry.Kind() == 0)
        {
            entry.SetKey(StringDecoder2.GetString(1580469560));
        }
        else if (entry.Kind() == 1)
        {
            if (entry.Index() == 2)
            {
                entry.SetKey(StringDecoder2.GetString(1580466394));
            }
        }
        else if (entry.Kind() == 3)
        {
            if (entry.Index() == 4)
            {
                entry.SetKey(StringDecoder2.GetString(1580466394));
            }
            else
            {
                entry.SetKey(StringDecoder2.GetString(1580469560));
            }
        }
        else if (entry.Kind() == 2)
        {
            if (entry.Index() == 0)
            {
                entry.SetKey(StringDecoder2.GetString(1580469705));
            }
            else if (entry.Index() == 1)
            {
                entry.SetKey(StringDecoder2.GetString(1580469726));
            }
            else if (entry.Index() == 2)
            {
                entry.SetKey(StringDecoder2.GetString(1580469545));
            }
        }
        else
        {
            // Any other kind is logged, gets a null key and returns false. The reader then skips
            // the record, and WriteTable skips any such record created elsewhere.
            NullLogger.Write(string.Format(StringDecoder2.GetString(1580469020), entry.Kind()));
            entry.SetKey(null);
            return false;
        }
        return true;
    }

    private void AddDefaultEntries()
    {
        // The default text comes from Item4, then from Item1, then from a new GUID string, so a
        // table with neither still gets unique text.
        string name = GetResourceText(ResourceId.Item4);
        if (name == null)
        {
            name = GetResourceText(ResourceId.Item1);
        }
        if (name == null)
        {
            name = Guid.NewGuid().ToString();
        }
        // Fills ids 1 to 6 for both SetMacEntry and SetWindowsEntry records, and replaceExisting
        // false keeps any record already present. Id 6 uses the text after
        // CellHelper.SanitizeFileName.
        SetMacEntry(1, name, false);
        SetMacEntry(2, StringDecoder2.GetString(1580580566), false);
        SetMacEntry(3, name, false);
        SetMacEntry(4, name, false);
        SetMacEntry(5, StringDecoder2.GetString(1580469040), false);
        SetMacEntry(6, CellHelper.SanitizeFileName(name), false);
        SetWindowsEntry(1, name, false);
        SetWindowsEntry(2, StringDecoder2.GetString(1580580566), false);
        SetWindowsEntry(3, name, false);
        SetWindowsEntry(4, name, false);
        SetWindowsEntry(5, StringDecoder2.GetString(1580469040), false);
        SetWindowsEntry(6, CellHelper.SanitizeFileName(name), false);
    }

    private void OnResourceChanged(ResourceId iNameID)
    {
        // Handlers run synchronously on the calling thread and receive the changed id.
        if (mOntNameChanged != null)
        {
            mOntNameChanged(this, new ResourceChangedEventArgs(iNameID));
        }
    }

    public void RemoveResource(ResourceId iNameID)
    {
        // FindEntries returns a separate list, so mNamesMap is not changed while it is enumerated.
        // The whole id group is then dropped, and the table is marked dirty even when nothing
        // matched.
        foreach (ResourceEntry i in FindEntries(iNameID, mNamesMap.Keys))
        {
            mNamesMap.Remove(i);
        }
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            mPlatformIdMap.Remove((ushort)iNameID);
        }
        SetDirty(true);
    }

    public void RemoveEntries(ResourceKind platEncLangValue, ushort platformEncodingIDValue, ResourceId nameIDValue)
    {
        // Removes records of one kind, index and id from both maps. The id group is dropped once
        // empty so GetResourceText never sees an empty list.
        foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, nameIDValue, mNamesMap.Keys))
        {
            mNamesMap.Remove(i);
        }
        if (mPlatformIdMap.ContainsKey((ushort)nameIDValue))
        {
            List<ResourceEntry> platformIdList = mPlatformIdMap[(ushort)nameIDValue];
            foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, nameIDValue, platformIdList))
            {
                platformIdList.Remove(i);
            }
            if (platformIdList.Count == 0)
            {
                mPlatformIdMap.Remove((ushort)nameIDValue);
            }
        }
        SetDirty(true);
    }

    public void RemoveEntries(ResourceKind platEncLangValue, ushort platformEncodingIDValue)
    {
        foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, mNamesMap.Keys))
        {
            mNamesMap.Remove(i);
        }
        // This overload ignores ids and removes the matching kind and index from every group.
        // Groups that become empty are collected and removed after the loop, so the dictionary is
        // not changed while its keys are enumerated.
        List<ushort> platformIdsToRemove = new List<ushort>();
        foreach (ushort value in mPlatformIdMap.Keys)
        {
            List<ResourceEntry> platformIdList = mPlatformIdMap[value];
            foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, platformIdList))
            {
                platformIdList.Remove(i);
            }
            if (platformIdList.Count == 0)
            {
                platformIdsToRemove.Add(value);
            }
        }
        foreach (ushort i in platformIdsToRemove)
        {
            mPlatformIdMap.Remove(i);
        }
        SetDirty(true);
    }

    public void RemoveEntries(ResourceKind platEncLangValue, ushort platformEncodingIDValue, ResourceId iNameID, ushort languageIDValue)
    {
        // Narrowest removal: kind, index, id and language must all match.
        foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, iNameID, languageIDValue, mNamesMap.Keys))
        {
            mNamesMap.Remove(i);
        }
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            List<ResourceEntry> platformIdList = mPlatformIdMap[(ushort)iNameID];
            foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, iNameID, languageIDValue, platformIdList))
            {
                platformIdList.Remove(i);
            }
            if (platformIdList.Count == 0)
            {
                mPlatformIdMap.Remove((ushort)iNameID);
            }
        }
        SetDirty(true);
    }

    public void UpdateEntryText(ResourceKind platEncLangValue, ushort platformEncodingIDValue, ResourceId iNameID, ushort languageIDValue, String name)
    {
        // Edits the shared record objects in place, so the change shows in both maps. No change
        // event is raised, and dirty is set even if nothing matched.
        foreach (ResourceEntry i in FindEntries((ushort)platEncLangValue, platformEncodingIDValue, iNameID, languageIDValue, mNamesMap.Keys))
        {
            i.SetText(name);
        }
        SetDirty(true);
    }

    public void UpdateResourceText(ResourceId iNameID, String name)
    {
        // Sets the text of every record with this id, whatever its kind, index or language.
        foreach (ResourceEntry i in FindEntries(iNameID, mNamesMap.Keys))
        {
            i.SetText(name);
        }
        SetDirty(true);
    }

    public void AddEntriesFrom(LocaleTable2 iList, ResourceKind platEncLangValue, ushort languageIDValue, ResourceId iNameID)
    {
        bool areExistingChanged;
        List<ResourceEntry> newNames;
        areExistingChanged = false;
        newNames = new List<ResourceEntry>();
        // By argument order, languageIDValue lands in the index position, so it becomes every new
        // record's Index, and each locale from the list becomes a record's Language.
        foreach (int platformEncodingIDValue in iList.GetLocales())
        {
            String name = iList.GetName(platformEncodingIDValue);
            List<ResourceEntry> nameEntires = FindEntries((ushort)platEncLangValue, languageIDValue, iNameID, (ushort)platformEncodingIDValue, mNamesMap.Keys);
            // A locale with no matching record gets a new one, queued in newNames; existing
            // matches get the new text. Either way the table is marked dirty at the end.
            if (nameEntires.Count == 0)
            {
                ResourceEntry nameEntry = CreateEntry(platEncLangValue, languageIDValue, iNameID, (ushort)platformEncodingIDValue, name);
                newNames.Add(nameEntry);
            }
            else
            {
                foreach (ResourceEntry nameEntry in nameEntires)
                {
                    nameEntry.SetText(name);
                }
                if (!areExistingChanged)
                {
                    areExistingChanged = true;
                }
            }
        }
        if (newNames.Count != 0)
        {
            if (!areExistingChanged)
            {
                areExistingChanged = true;
            }
            // New records are added to mNamesMap and to the id group together, keeping both maps
            // in step. Only records without an existing match reach this point, so
            // ResourceEntrySet.Add does not meet an equal key.
            if (!mPlatformIdMap.ContainsKey((ushort)iNameID))
            {
                mPlatformIdMap.Add((ushort)iNameID, new List<ResourceEntry>());
            }
            List<ResourceEntry> platformIdNames = mPlatformIdMap[(ushort)iNameID];
            foreach (ResourceEntry name in newNames)
            {
                mNamesMap.AddEntry(name);
                platformIdNames.Add(name);
            }
        }
        if (areExistingChanged)
        {
            SetDirty(true);
        }
    }

    public String GetResourceText(ResourceId iNameID)
    {
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            List<ResourceEntry> namesList = mPlatformIdMap[(ushort)iNameID];
            // Prefers a record whose kind equals RuntimeConfig's GetVersion value and whose
            // language is 1033 or 2057. Without one it returns the group's first record, which can
            // change after a replacing SetEntry, since replaced records move to the end. It
            // returns null when the id has no group.
            foreach (ResourceEntry name in namesList)
            {
                if (name.Kind() != RuntimeConfig.GetInstance().GetVersion())
                {
                    continue;
                }
                if ((name.Language() == 1033) || (name.Language() == 2057))
                {
                    return name.Text();
                }
            }
            return namesList[0].Text();
        }
        return null;
    }

    public LocaleTable2 GetRecords(ResourceId iNameID)
    {
        // Returns null when the id has no group. It returns an empty LocaleTable2 when the group
        // exists but none of its records has the RuntimeConfig kind.
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            LocaleTable2 retVal = new LocaleTable2();
            List<ResourceEntry> namesList = mPlatformIdMap[(ushort)iNameID];
            foreach (ResourceEntry name in namesList)
            {
                if (name.Kind() == RuntimeConfig.GetInstance().GetVersion())
                {
                    retVal.Add(name);
                }
            }
            return retVal;
        }
        return null;
    }

    public LocaleTable2 GetRecords(ResourceId iNameID, ResourceKind platEncLangValue)
    {
        // Same null-versus-empty rule; this overload adds text and language pairs for one kind.
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            LocaleTable2 retVal = new LocaleTable2();
            List<ResourceEntry> namesList = mPlatformIdMap[(ushort)iNameID];
            foreach (ResourceEntry name in namesList)
            {
                if (name.Kind() == (ushort)platEncLangValue)
                {
                    retVal.Add(name.Text(), name.Language());
                }
            }
            return retVal;
        }
        return null;
    }

    public LocaleTable2 GetRecords(ResourceId iNameID, ResourceKind platEncLangValue, ushort platformEncodingID)
    {
        // Same null-versus-empty rule, filtered by both kind and index.
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            LocaleTable2 retVal = new LocaleTable2();
            List<ResourceEntry> namesList = mPlatformIdMap[(ushort)iNameID];
            foreach (ResourceEntry name in namesList)
            {
                if ((name.Kind() == (ushort)platEncLangValue) && (name.Index() == platformEncodingID))
                {
                    retVal.Add(name.Text(), name.Language());
                }
            }
            return retVal;
        }
        return null;
    }

    public ResourceEntry[] GetAllEntries()
    {
        // The result is a new array in mNamesMap key order, so callers can change the table while
        // iterating it.
        List<ResourceEntry> retVal = new List<ResourceEntry>();
        foreach (ResourceEntry name in mNamesMap.Keys)
        {
            retVal.Add(name);
        }
        return retVal.ToArray();
    }

    public ResourceEntry[] GetEntriesFor(ResourceId iNameID)
    {
        // Never null: an unknown id gives an empty array. The array is a copy, but it holds the
        // live record objects.
        if (mPlatformIdMap.ContainsKey((ushort)iNameID))
        {
            return mPlatformIdMap[(ushort)iNameID].ToArray();
        }
        return new ResourceEntry[0];
    }

    private List<ResourceEntry> FindEntries(ResourceId nameValue, ICollection<ResourceEntry> nameListToSearch)
    {
        // Each FindEntries overload is a linear scan into a fresh list, which lets callers remove
        // the matches from the scanned collection afterwards.
        List<ResourceEntry> retVal = new List<ResourceEntry>();
        foreach (ResourceEntry name in nameListToSearch)
        {
            if (name.ResourceId() != (ushort)nameValue)
            {
                continue;
            }
            retVal.Add(name);
        }
        return retVal;
    }

    private List<ResourceEntry> FindEntries(ushort platformIDValue, ushort platformEncodingIDValue, ResourceId nameValue, ICollection<ResourceEntry> nameListToSearch)
    {
        List<ResourceEntry> retVal = new List<ResourceEntry>();
        foreach (ResourceEntry name in nameListToSearch)
        {
            if (name.ResourceId() != (ushort)nameValue)
            {
                continue;
            }
            if ((name.Kind() == platformIDValue) && (name.Index() == platformEncodingIDValue))
            {
                retVal.Add(name);
            }
        }
        return retVal;
    }

    private List<ResourceEntry> FindEntries(ushort platformIDValue, ushort platformEncodingIDValue, ICollection<ResourceEntry> nameListToSearch)
    {
        List<ResourceEntry> retVal = new List<ResourceEntry>();
        foreach (ResourceEntry name in nameListToSearch)
        {
            if (name.Kind() != platformIDValue)
            {
                continue;
            }
            if (name.Index() == platformEncodingIDValue)
            {
                retVal.Add(name);
            }
        }
        return retVal;
    }

    private List<ResourceEntry> FindEntries(ushort platformIDValue, ushort platformEncodingIDValue, ResourceId nameValue, ushort languageIDValue, ICollection<ResourceEntry> nameListToSearch)
    {
        List<ResourceEntry> retVal = new List<ResourceEntry>();
        foreach (ResourceEntry name in nameListToSearch)
        {
            if (name.ResourceId() != (ushort)nameValue)
            {
                continue;
            }
            if ((name.Kind() == platformIDValue) && (name.Index() == platformEncodingIDValue) && (name.Language() == languageIDValue))
            {
                retVal.Add(name);
            }
        }
        return retVal;
    }

    private ResourceEntry CreateEntry(ResourceKind platEncLangValue, ushort platformEncodingIDValue, ResourceId iNameID, ushort languageIDValue, String name)
    {
        ResourceEntry namePair = new ResourceEntry();

        namePair.SetLanguage(languageIDValue);

        namePair.SetResourceId((ushort)iNameID);

        namePair.SetKind((ushort)platEncLangValue);

        namePair.SetIndex(platformEncodingIDValue);

        namePair.SetText(name);

        // Kind and index must be set before this call because AssignEncodingKey reads them. Its
        // false result is ignored, so an unknown kind yields a record with a null key.
        AssignEncodingKey(namePair);

        return namePair;
    }

    private ResourceEntry CreateEntry(int platEncLangValue, int platformEncodingIDValue, int iNameID, int languageIDValue, String name)
    {
        ResourceEntry namePair = new ResourceEntry();

        // This overload casts each int to ushort, so values outside 0 to 65535 wrap.
        namePair.SetLanguage((ushort)languageIDValue);

        namePair.SetResourceId((ushort)iNameID);

        namePair.SetKind((ushort)platEncLangValue);

        namePair.SetIndex((ushort)platformEncodingIDValue);

        namePair.SetText(name);

        AssignEncodingKey(namePair);

        return namePair;
    }

    public void SetEntry(ResourceId iNameID, ResourceKind platEncLangValue, int platformEncodingIDValue, int languageIDValue, String name)
    {
        // Replaces any equal record, then marks the table dirty and raises the change event; note
        // that arguments are forwarded as language, id, kind, index.
        SetEntry(languageIDValue, (ushort)iNameID, (int)platEncLangValue, platformEncodingIDValue, name, true);
        SetDirty(true);
        OnResourceChanged(iNameID);
    }

    private void SetWindowsEntry(int iNameID, String name, bool replaceExisting)
    {
        // Kind Extended, index 1 and language 1033; through AssignEncodingKey this record gets the
        // kind-0 key.
        SetEntry(1033, iNameID, (int)ResourceKind.Extended, 1, name, replaceExisting);
    }

    private void SetMacEntry(int iNameID, String name, bool replaceExisting)
    {
        // Kind Text, index 0 and language 0; this record keeps the default key.
        SetEntry(0, iNameID, (int)ResourceKind.Text, 0, name, replaceExisting);
    }

    private void SetEntry(int languageIDValue, int iNameID, int platEncLangValue, int platformEncodingIDValue, String name, bool replaceExisting)
    {
        ResourceEntry newName = CreateEntry(platEncLangValue, platformEncodingIDValue, iNameID, languageIDValue, name);
        SetEntry(newName, replaceExisting);
    }

    private void SetEntry(ResourceEntry iNewNamePair, bool replaceExisting)
    {
        // ResourceEntrySet.Add throws on an existing key, so presence is checked first; with
        // replaceExisting false the stored record is kept.
        if (mNamesMap.ContainsEntry(iNewNamePair))
        {
            if (replaceExisting)
            {
                this.mNamesMap.Remove(iNewNamePair);
                mNamesMap.AddEntry(iNewNamePair);
            }
        }
        else
        {
            mNamesMap.AddEntry(iNewNamePair);
        }

        if (!mPlatformIdMap.ContainsKey(iNewNamePair.ResourceId()))
        {
            mPlatformIdMap.Add(iNewNamePair.ResourceId(), new List<ResourceEntry>());
        }

        List<ResourceEntry> namesList = mPlatformIdMap[iNewNamePair.ResourceId()];
        // int.MinValue marks that nothing matched; a match needs equal kind, id, language and
        // index.
        int index = int.MinValue;
        for (int i = 0; i < namesList.Count; i++)
        {
            ResourceEntry name = namesList[i];

            if ((name.Kind() == iNewNamePair.Kind()) && (name.ResourceId() == iNewNamePair.ResourceId()) && (name.Language() == iNewNamePair.Language()) && (name.Index() == iNewNamePair.Index()))
            {
                index = i;
                break;
            }
        }
        if (index != int.MinValue)
        {
            if (replaceExisting)
            {
                // The old record is removed and the new one appended, so a replaced record moves
                // to the end of its group.
                namesList.RemoveAt(index);
                namesList.Add(iNewNamePair);
            }
        }
        else
        {
            namesList.Add(iNewNamePair);
        }
    }

    public void SetResource(ResourceId iNameID, String name)
    {
        // Replaces this id's text in both the SetWindowsEntry and SetMacEntry records, then raises
        // the change event.
        SetWindowsEntry((ushort)iNameID, name, true);
        SetMacEntry((ushort)iNameID, name, true);
        OnResourceChanged(iNameID);
    }

    private sealed class ResourceEntryComparer : IComparer<ResourceEntry>
    {
        public int Compare(ResourceEntry obj1, ResourceEntry obj2)
        {
            ushort value;

            value = obj1.Kind();
            // Orders by kind, then index, then language, then resource id; text and key take no
            // part.
            int comparisson = value.CompareTo(obj2.Kind());
            if (comparisson == 0)
            {
                value = obj1.Index();
                comparisson = value.CompareTo(obj2.Index());
                if (comparisson == 0)
                {
                    value = obj1.Language();
                    comparisson = value.CompareTo(obj2.Language());
                    if (comparisson == 0)
                    {
                        value = obj1.ResourceId();
                        comparisson = value.CompareTo(obj2.ResourceId());
                    }
                }
            }
            return comparisson;
        }
    }

    internal sealed class ResourceEntrySet : SortedList<ResourceEntry, ResourceEntry>
    {
        public void AddEntry(ResourceEntry iNamePair)
        {
            // The record is both key and value; SortedList.Add throws ArgumentException on an
            // equal key.
            Add(iNamePair, iNamePair);
        }

        public bool ContainsEntry(ResourceEntry iNamePair)
        {
            return ContainsKey(iNamePair);
        }
    }

    public sealed class ResourceEntry
    {
        /// <summary>
        /// Setters are internal, so code outside the assembly can only read a record.
        /// </summary>
        public ushort Kind()
        {
            ResourceEntry local = this;
            return local.mKind;
        }

        internal void SetKind(ushort iPlatformID)
        {
            mKind = iPlatformID;
        }

        public ushort Index()
        {
            ResourceEntry local = this;
            return local.mIndex;
        }

        internal void SetIndex(ushort iPlatformEncodingID)
        {
            mIndex = iPlatformEncodingID;
        }

        public ushort Language()
        {
            ResourceEntry local = this;
            return local.mLanguage;
        }

        internal void SetLanguage(ushort iLanguageID)
        {
            mLanguage = iLanguageID;
        }

        public ushort ResourceId()
        {
            ResourceEntry local = this;
            return local.mResourceId;
        }

        internal void SetResourceId(ushort iNameID)
        {
            mResourceId = iNameID;
        }

        public String Text()
        {
            ResourceEntry local = this;
            return local.mText;
        }

        internal void SetText(String iName)
        {
            mText = iName;
        }

        /// <summary>
        /// The key is the value handed to ReadString and WriteEncoded for the text bytes, assigned
        /// by AssignEncodingKey.
        /// </summary>
        internal String Key()
        {
            ResourceEntry local = this;
            return local.mKey;
        }

        internal void SetKey(String iName)
        {
            mKey = iName;
        }

        private ushort mKind;
        private ushort mIndex;
        private ushort mLanguage;
        private ushort mResourceId;
        private String mText;
        private String mKey;
    }

    internal sealed class ResourceChangedEventArgs : EventArgs
    {
        public ResourceId Resource;

        public ResourceChangedEventArgs(ResourceId iNameID)
        {
            Resource = iNameID;
        }
    }

    /// <summary>
    /// Values 0 to 3 match the kinds AssignEncodingKey handles.
    /// </summary>
    public enum ResourceKind : int
    {
        Unspecified = 0,
        Text = 1,
        Reference = 2,
        Extended = 3,
    }

    public enum ResourceId : ushort
    {
        Item0 = 0,
        Item1 = 1,
        Item2 = 2,
        Item3 = 3,
        Item4 = 4,
        Item5 = 5,
        Item6 = 6,
        Item7 = 7,
        Item8 = 8,
        Item9 = 9,
        Item10 = 10,
        Item11 = 11,
        Item12 = 12,
        Item13 = 13,
        Item14 = 14,
        /// <summary>
        /// There is no member for 15, so Enum.IsDefined rejects it and copying raises no event for
        /// that id.
        /// </summary>
        Item16 = 16,
        Item17 = 17,
        Item18 = 18,
        Item19 = 19,
        Item20 = 20,
        Item21 = 21,
        Item22 = 22,
        Item23 = 23,
        Item24 = 24,
        Item25 = 25,
    }
}
