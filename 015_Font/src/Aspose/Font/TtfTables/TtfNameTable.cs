using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Aspose.Font.Ttf;

namespace Aspose.Font.TtfTables
{
    /// <summary>
    /// Implements <c>name</c> table.
    /// </summary>
    public class TtfNameTable : TtfTableBase
    {
        /// <summary>
        /// The OpenType tag of this table.
        /// </summary>
        public static string Tag
        {
            get { return "name"; }
        }

        private EventHandler m_nameChanged;

        /// <summary>
        /// This holds one record for each platform, platform-specific, language and name key. The
        /// key and the value are the same object.
        /// </summary>
        private NameRecordCollection m_nameRecords;

        // Name records grouped by name id, used by the GetName methods.
        private Dictionary<ushort, List<NameRecord>> m_namesById;

        /// <summary>
        /// When this is false, records with null or empty strings are left out when the table is
        /// written.
        /// </summary>
        private bool m_includeEmptyStrings;

        internal bool GetIncludeEmptyStrings()
        {
            return this.m_includeEmptyStrings;
        }

        internal void SetIncludeEmptyStrings(bool isFoAbsent)
        {
            this.m_includeEmptyStrings = isFoAbsent;
        }

        internal TtfNameTable(TtfTableRepository manager, TtfFont font)
            : base(manager, font)
        {
            InitializeCollections();
        }

        internal TtfNameTable(TableRecord3 reader, uint tag, uint checkSum, uint offset)
            : base(reader, tag, checkSum, offset)
        {
            InitializeCollections();
        }

        #region " Events"
        #region " NameChanged"
        /// <summary>
        /// The delegate is swapped with CompareExchange, and the loop retries if another thread
        /// changed m_nameChanged between the read and the swap, so no concurrent subscription is
        /// lost.
        /// </summary>
        internal void AddNameChangedHandler(EventHandler value)
        {
            EventHandler eventHandler2;
            EventHandler eventHandler = this.m_nameChanged;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_nameChanged, value2, eventHandler2);
            }
            while ((eventHandler != eventHandler2));
        }

        /// <summary>
        /// The same retry loop as in the add method, using Delegate.Remove.
        /// </summary>
        internal void RemoveNameChangedHandler(EventHandler value)
        {
            EventHandler eventHandler2;
            EventHandler eventHandler = this.m_nameChanged;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_nameChanged, value2, eventHandler2);
            }
            while ((eventHandler != eventHandler2));
        }
        #endregion
        #endregion

        internal override void LoadData(BinaryFontReader reader)
        {
            reader.SeekTo(Offset);
            // The format value is read only to move past it.
            reader.ReadUInt16(); // Format (should be 0)
            ushort namesCount = reader.ReadUInt16();

            // The records are cleared so that loading again does not add to a previous load.
            if (m_nameRecords.Count > 0)
            {
                m_nameRecords.Clear();
            }

            // The storage offset is relative to the start of the table.
            ushort strStorageOffset = reader.ReadUInt16();

            // Reading names table
            for (int i = 0; i < namesCount; i++)
            {
                NameRecord nameRecord = new NameRecord();

                nameRecord.SetPlatformId(reader.ReadUInt16()); // platform ID
                nameRecord.SetPlatformSpecificId(reader.ReadUInt16()); // platform specific ID
                nameRecord.SetLanguageId(reader.ReadUInt16()); // language ID
                nameRecord.SetNameId(reader.ReadUInt16()); // name ID

                int strLength = reader.ReadUInt16(); // string length
                int strOffset = reader.ReadUInt16(); // string offset (relative to string storage offset)

                // A record whose platform ID is not 0 to 3 gets no encoding and is skipped. It is
                // neither stored nor written back.
                if (AssignEncoding(nameRecord))
                {
                    // The record headers are consecutive, but each string lives in the storage
                    // area. The position is saved so that the next header can be read after the
                    // jump.
                    long picketPosition = reader.GetPosition();

                    // Move to string storage offset
                    reader.SeekTo(Offset + strStorageOffset + strOffset);
                    nameRecord.SetText(reader.ReadStringRaw(strLength, nameRecord.GetEncoding(), true));

                    // Passing true lets a later record with the same key replace an earlier one
                    // from the file.
                    StoreNameRecord(nameRecord, true);

                    // This returns to the byte right after the current header so that the loop
                    // reads the next record header.
                    reader.SeekTo(picketPosition);
                }
            }

            // The base class load runs only after all records have been read.
            base.LoadData(reader);
        }

        internal override void BuildTableData(out byte[] buffer, out uint tag, out uint checkSum)
        {
            // If either check holds, the table is serialized from the current records. Otherwise
            // the base class supplies the table bytes.
            if (njg() || nji())
            {
                if (njg())
                {
                    // Default entries are stored with updateCollections false, so they never
                    // overwrite names the font already has. They only fill the IDs it lacks.
                    CreateDefaultNames();
                }

                WriteTableData(out buffer, out tag, out checkSum);
                return;
            }

            base.BuildTableData(out buffer, out tag, out checkSum);
        }

        private void WriteTableData(out byte[] buffer, out uint tag, out uint checkSum)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (BigEndianWriter writer = new BigEndianWriter(output, true))
                {
                    // Each record is six uint16 fields, which is 12 bytes. The header is three
                    // uint16 fields, which is 6 bytes.
                    const int NameRecordSize = 12;
                    const int TableHeaderSize = 6;

                    ushort namesCount = 0;
                    long stringStorageSize = 0;
                    int stringStorageOffset = 0;

                    MemoryStream recordsStream = new MemoryStream();
                    MemoryStream stringStorageStream = new MemoryStream();

                    using (recordsStream)
                    using (BigEndianWriter recordsWriter = new BigEndianWriter(recordsStream, true))
                    using (stringStorageStream)
                    using (BigEndianWriter stringWriter = new BigEndianWriter(stringStorageStream, true))
                    {
                        // Records are written in the enumeration order of m_nameRecords.
                        foreach (NameRecord key in m_nameRecords.Keys)
                        {
                            NameRecord record = m_nameRecords[key];
                            // Records whose encoding is null or empty are left out of the output.
                            // AssignEncoding sets a null encoding for unknown platform IDs.
                            if (string.IsNullOrEmpty(record.GetEncoding()))
                            {
                                continue;
                            }

                            string str = record.String;

                            // A record with a null or empty string is written only when
                            // m_includeEmptyStrings is set. In that case a null string becomes an
                            // empty one, so the encoder gets a non-null value and the record gets
                            // length 0.
                            if (string.IsNullOrEmpty(str))
                            {
                                if (m_includeEmptyStrings != true)
                                {
                                    continue;
                                }

                                str = string.Empty;
                            }

                            recordsWriter.WriteUInt16(record.PlatformId);
                            recordsWriter.WriteUInt16(record.PlatformSpecificId);
                            recordsWriter.WriteUInt16(record.LanguageId);
                            recordsWriter.WriteUInt16(record.NameId);

                            int length = stringWriter.WriteEncoded(str, record.GetEncoding());
                            // The length is the byte count that WriteEncoded returns for the
                            // chosen encoding, not the character count of the string.
                            recordsWriter.WriteUInt16((ushort)length);
                            // The offset is written before the length is added, so each string's
                            // offset is the total byte length of the strings before it. With
                            // "Regular" written first as 14 bytes, the first offset is 0 and the
                            // second is 14. The cast keeps only the low 16 bits once storage
                            // passes 65535 bytes.
                            recordsWriter.WriteUInt16((ushort)stringStorageSize);

                            stringStorageSize += length;
                            namesCount += 1;
                        }

                        // The writer's length is read only after the loop. GetBuffer below returns
                        // the whole backing array, which can be longer than the data written, so
                        // these lengths limit how many bytes are copied out.
                        stringStorageSize = stringStorageStream.Length;
                        // The records stream holds twelve bytes per record written, so its length
                        // is also the number of record bytes to copy. The string storage begins
                        // right after it in the output.
                        stringStorageOffset = (int)recordsStream.Length;
                    }

                    // The table is always written in format 0, with no language-tag records.
                    writer.WriteUInt16(0); // version
                    writer.WriteUInt16(namesCount);
                    // The string storage starts after the six-byte header and the twelve-byte
                    // records. With 3 records the offset is 12 * 3 + 6 = 42. The value fits in the
                    // ushort only up to 5460 records, because 12 * 5461 + 6 = 65538.
                    writer.WriteUInt16((ushort)((NameRecordSize * namesCount) + TableHeaderSize)); // storage offset

                    writer.WriteBytes(recordsStream.GetBuffer(), stringStorageOffset);
                    writer.WriteBytes(stringStorageStream.GetBuffer(), (int)stringStorageSize);

                    njo(writer, output, out buffer, out tag, out checkSum);
                }
            }
        }

        internal override void CopyFrom(TtfTableBase tableToCopyFrom)
        {
            if (tableToCopyFrom == null)
            {
                return;
            }

            TtfNameTable tableToCopy = tableToCopyFrom as TtfNameTable;

            if (tableToCopy == null)
            {
                throw ExceptionFactory.CreateException(typeof(FontDataException), MessageFormatter.erw(ErrorDescriptors.ErrorDescriptor05.eru(), ErrorDescriptors.ErrorDescriptor05.erv(), new object[] { TtfNameTable.Tag }));
            }

            // Both collections are cleared so that the copy replaces the current names instead of
            // merging with them.
            m_namesById.Clear();
            m_nameRecords.Clear();

            foreach (NameRecord nameRecord in tableToCopy.GetAllNameRecords())
            {
                // IDs above 32767 are rejected with FontDataException. Records copied before the
                // failing one stay in this table, because both collections were cleared first.
                if (nameRecord.NameId > 32767)
                {
                    throw new FontDataException(String.Format(StringDecoder.GetString(1905196566), nameRecord.NameId));
                }

                // The platform must be one of the PlatformId members, 0 to 3. Any other value
                // stops the copy with FontDataException.
                if (!Enum.IsDefined(typeof(PlatformId), (int)nameRecord.PlatformId))
                {
                    throw new FontDataException(String.Format(StringDecoder.GetString(1905196608), nameRecord.PlatformId));
                }

                StoreNameRecord(nameRecord.LanguageId, nameRecord.NameId, nameRecord.PlatformId, nameRecord.PlatformSpecificId, nameRecord.String, true);

                njj(true);

                // Invoke callback function for important table properties
                if (Enum.IsDefined(typeof(NameId), nameRecord.NameId))
                {
                    OnNameChanged((NameId)nameRecord.NameId);
                }
            }
        }

        #region Windows Platforms (see: http://www.microsoft.com/typography/otspec/name.htm)

        /// <summary>
        /// Every record starts with "unicode". Only a platform ID outside 0 to 3 returns false, and
        /// it leaves the encoding null. ISO records with a platform-specific ID other than 0, 1 or
        /// 2 keep "unicode".
        /// </summary>
        private bool AssignEncoding(NameRecord record)
        {
            record.SetEncoding("unicode");

            if (record.PlatformId == (ushort)PlatformId.Unicode)
            {
                // Current Unicode Platform Specific Id 's are:
                // 0 = Default semantics
                // 1 = Version 1.1 semantics
                // 2 = ISO 10646:1993 semantics (deprecated)
                // 3 = Unicode 2.0 and onwards semantics, Unicode BMP only
                // 4 = Unicode 2.0 and onwards semantics, Unicode full repertoire

                record.SetEncoding("unicode");
            }
            else if (record.PlatformId == (ushort)TtfNameTable.PlatformId.Macintosh)
            {
                if (record.PlatformSpecificId == (ushort)MacPlatformSpecificId.Traditional_Chinese)
                {
                    record.SetEncoding("shift-jis");
                }
            }
            else if (record.PlatformId == (ushort)TtfNameTable.PlatformId.Microsoft)
            {
                if (record.PlatformSpecificId == (ushort)MSPlatformSpecificId.Big5)
                {
                    record.SetEncoding("shift-jis");
                }
                else
                {
                    record.SetEncoding("unicode");
                }
            }
            else if (record.PlatformId == (ushort)TtfNameTable.PlatformId.ISO)
            {
                if (record.PlatformSpecificId == 0) // Shared 7 bit
                {
                    record.SetEncoding("us-ascii");
                }
                else if (record.PlatformSpecificId == 1) // Shared 8 bit
                {
                    record.SetEncoding("iso-8859-1");
                }
                else if (record.PlatformSpecificId == 2) // Shared 2 byte
                {
                    record.SetEncoding("unicode");
                }
            }
            else
            {
                // unknown 
                Diagnostics2.Trace(string.Format("Encoding info is missing for \"{0}\" platform ID.", record.PlatformId));

                // A null encoding is what makes WriteTableData skip the record.
                record.SetEncoding(null);
                return false;
            }

            return true;
        }
        #endregion

        private void CreateDefaultNames()
        {
            // The base name falls back from the full name, to the family name, to a new GUID
            // string. A font with neither name still gets a name that is unique.
            string postScriptName = GetNameById(NameId.FullName);

            if (postScriptName == null)
            {
                postScriptName = GetNameById(NameId.FontFamily);
            }

            if (postScriptName == null)
            {
                postScriptName = System.Guid.NewGuid().ToString();
            }

            // Macintosh Or Unicode Platform Entries (Use: Roman, English, Unicode)
            AddNameEntry(1, postScriptName, false);
            AddNameEntry(2, "Regular", false);
            AddNameEntry(3, postScriptName, false);
            AddNameEntry(4, postScriptName, false);
            AddNameEntry(5, "Version 1.0", false);
            // Name ID 6 holds the sanitized form of the base name, not the raw one.
            AddNameEntry(6, FontMetricsHelper.SanitizeName(postScriptName), false);

            // Windows Platform Entries (Use: United States, English, Unicode)
            AddMsNameEntry(1, postScriptName, false);
            AddMsNameEntry(2, "Regular", false);
            AddMsNameEntry(3, postScriptName, false);
            AddMsNameEntry(4, postScriptName, false);
            AddMsNameEntry(5, "Version 1.0", false);
            AddMsNameEntry(6, FontMetricsHelper.SanitizeName(postScriptName), false);
        }

        private void InitializeCollections()
        {
            this.m_nameRecords = new NameRecordCollection();
            this.m_namesById = new Dictionary<ushort, List<NameRecord>>();
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread before the changing method returns.
        /// </summary>
        private void OnNameChanged(NameId id)
        {
            // Updating font objects properties...
            if (m_nameChanged != null)
            {
                m_nameChanged(this, new NameIdEventArgs(id));
            }
        }

        /// <summary>
        /// Adds new encoded name with specified id.
        /// </summary>
        /// <param name="nameId">The id to be used for new string.</param>
        /// <param name="platformId">The platform specific encoding to be used.</param>
        /// <param name="platformSpecificId">The platform specific encoding id.</param>
        /// <param name="languageId">The language id to be used.</param>
        /// <param name="name">The name value to be encoded in specified encoding and written.</param>
        public void AddName(NameId nameId, PlatformId platformId, int platformSpecificId, int languageId, string name)
        {
            // The given name replaces any record with the same key and raises NameChanged for the
            // ID.
            StoreNameRecord(languageId, (ushort)nameId, (int)platformId, platformSpecificId, name, true);

            njj(true);

            // Updating font objects properties...
            OnNameChanged(nameId);
        }

        private void AddMsNameEntry(int nameId, string value, bool updateCollections)
        {
            StoreNameRecord((int)TtfNameTable.MSLanguageId.English_United_States, nameId, 3, 1, value, updateCollections);
        }

        private void AddNameEntry(int nameId, string value, bool updateCollections)
        {
            StoreNameRecord(0, nameId, 1, 0, value, updateCollections);
        }

        private void StoreNameRecord(int languageId, int nameId, int platformId, int platformSpecificId, string name, bool updateCollections)
        {
            NameRecord record = CreateNameRecord(platformId, platformSpecificId, nameId, languageId, name);

            StoreNameRecord(record, updateCollections);
        }

        /// <summary>
        /// This adds or replaces the record under its platform, platform-specific, language and
        /// name key, and keeps m_namesById in step with m_nameRecords. When updateCollections is
        /// false, an existing record with the same key is kept and the new one is dropped.
        /// </summary>
        private void StoreNameRecord(NameRecord record, bool updateCollections)
        {
            if (m_nameRecords.ContainsRecord(record))
            {
                if (updateCollections)
                {
                    // The old record is removed and the new one added because replacing the value
                    // alone would leave the old key object in place.
                    m_nameRecords.Remove(record);
                    m_nameRecords.AddRecord(record);
                }
            }
            else
            {
                m_nameRecords.AddRecord(record);
            }

            if (m_namesById.ContainsKey(record.NameId) == false)
            {
                m_namesById.Add(record.NameId, new List<NameRecord>());
            }

            List<NameRecord> nameRecords = this.m_namesById[record.NameId];

            // int.MinValue marks "no match", since no real list index can be negative.
            int index = int.MinValue;

            for (int i = 0; i < nameRecords.Count; i++)
            {
                NameRecord tempRecord = nameRecords[i];

                if (tempRecord.PlatformId == record.PlatformId &&
                    tempRecord.NameId == record.NameId &&
                    tempRecord.LanguageId == record.LanguageId &&
                    tempRecord.PlatformSpecificId == record.PlatformSpecificId)
                {
                    index = i;
                    break;
                }
            }

            if (index != int.MinValue)
            {
                if (updateCollections)
                {
                    // The replacement goes to the end of the list. This changes which record
                    // GetNameById returns as its fallback from list[0].
                    nameRecords.RemoveAt(index);
                    nameRecords.Add(record);
                }
            }
            else
            {
                nameRecords.Add(record);
            }
        }

        /// <summary>
        /// This writes the value to both the Microsoft and the Macintosh default entries, replacing
        /// any existing records with the same keys, and then raises NameChanged for the ID.
        /// </summary>
        internal void SetNameById(NameId id, string value)
        {
            AddMsNameEntry((ushort)id, value, true);
            AddNameEntry((ushort)id, value, true);

            // Updating font objects properties...
            OnNameChanged(id);
        }

        /// <summary>
        /// Removes all name strings of the specified id.
        /// </summary>
        /// <param name="nameId">The id of the name strings to remove.</param>
        public void DeleteRecordsByNameId(NameId nameId)
        {
            // FindRecords copies the matches into a new list before anything is removed. The
            // removals therefore do not change the collection being enumerated.
            foreach (NameRecord record in FindRecords(nameId, this.m_nameRecords.Keys))
            {
                m_nameRecords.Remove(record);
            }

            if (this.m_namesById.ContainsKey((ushort)nameId))
            {
                this.m_namesById.Remove((ushort)nameId);
            }

            njj(true);
        }

        /// <summary>
        /// Removes all name strings of the specified id for the specified platform id and specific platpform id.
        /// </summary>
        /// <param name="platformId">The platform id.</param>
        /// <param name="platformSpecificId">The platform specific id.</param>
        /// <param name="nameId">The name id of the strings to remove.</param>
        public void DeleteRecords(PlatformId platformId, ushort platformSpecificId, NameId nameId)
        {
            // Records are removed from m_nameRecords and from the list for the ID. The ID's key is
            // dropped once its list is empty.
            foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, nameId, this.m_nameRecords.Keys))
            {
                m_nameRecords.Remove(record);
            }

            if (this.m_namesById.ContainsKey((ushort)nameId))
            {
                List<NameRecord> namesToReview = this.m_namesById[(ushort)nameId];

                foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, nameId, namesToReview))
                {
                    namesToReview.Remove(record);
                }

                if (namesToReview.Count == 0)
                {
                    this.m_namesById.Remove((ushort)nameId);
                }
            }

            njj(true);
        }

        /// <summary>
        /// Removes all name strings for the specified platform id and specific platpform id.
        /// </summary>
        /// <param name="platformId">The identifier of the platform.</param>
        /// <param name="platformSpecificId">The identifier of the platform specific.</param>
        public void DeleteRecords(PlatformId platformId, ushort platformSpecificId)
        {
            foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, m_nameRecords.Keys))
            {
                m_nameRecords.Remove(record);
            }

            // Keys whose lists become empty are gathered here and removed after the loop, because
            // a Dictionary cannot be changed while its keys are being enumerated.
            List<ushort> keysToReview = new List<ushort>();

            foreach (ushort key in this.m_namesById.Keys)
            {
                List<NameRecord> namesToReview = this.m_namesById[key];

                foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, namesToReview))
                {
                    namesToReview.Remove(record);
                }

                if (namesToReview.Count == 0)
                {
                    keysToReview.Add(key);
                }
            }

            foreach (ushort key in keysToReview)
            {
                this.m_namesById.Remove(key);
            }

            njj(true);
        }

        /// <summary>
        /// Removes all name string of the specified id and language id for the specified platform id and specific platpform id.
        /// </summary>
        /// <param name="platformId">The platform id.</param>
        /// <param name="platformSpecificId">The platform specific id.</param>
        /// <param name="nameId">The name id of the strings to remove.</param>
        /// <param name="languageId">The string's language id.</param>
        public void DeleteRecords(PlatformId platformId, ushort platformSpecificId, NameId nameId, ushort languageId)
        {
            // This is the same as the overload without a language, but the match also requires the
            // language ID.
            foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, nameId, languageId, this.m_nameRecords.Keys))
            {
                m_nameRecords.Remove(record);
            }

            if (this.m_namesById.ContainsKey((ushort)nameId))
            {
                List<NameRecord> namesToReview = this.m_namesById[(ushort)nameId];

                foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, nameId, languageId, namesToReview))
                {
                    namesToReview.Remove(record);
                }

                if (namesToReview.Count == 0)
                {
                    this.m_namesById.Remove((ushort)nameId);
                }
            }

            njj(true);
        }

        /// <summary>
        /// Sets new value for the strings with the specified platform id, platform specific id, name id and language id.
        /// </summary>
        /// <param name="platformId">The platform id.</param>
        /// <param name="platformSpecificId">The platform specific id.</param>
        /// <param name="nameId">The name id to identify the specified string.</param>
        /// <param name="languageId">The string's language id.</param>
        /// <param name="newName">The new string value.</param>
        public void UpdateName(PlatformId platformId, ushort platformSpecificId, NameId nameId, ushort languageId, string newName)
        {
            // Only the text of existing matching records changes. No record is added when none
            // match, the encoding stays the same, and no NameChanged event is raised.
            foreach (NameRecord record in FindRecords((ushort)platformId, platformSpecificId, nameId, languageId, m_nameRecords.Keys))
            {
                // The same NameRecord instance sits in m_nameRecords and in m_namesById, so the
                // new text is seen through both.
                record.SetText(newName);
            }

            njj(true);
        }

        /// <summary>
        /// Updates all name strings with specified id.
        /// </summary>
        /// <param name="nameId">Identifier of the string to update.</param>
        /// <param name="newName">The value to set.</param>
        public void UpdateNamesByNameId(NameId nameId, string newName)
        {
            foreach (NameRecord record in FindRecords(nameId, this.m_nameRecords.Keys))
            {
                record.SetText(newName);
            }

            njj(true);
        }

        /// <summary>
        /// Adds distinct multilanguage name.
        /// </summary>
        public void AddMultiLanguageNames(MultiLanguageString mlNames, PlatformId platformId, ushort platformSpecificId, NameId nameId)
        {
            // New records are collected first and added after the loop, because the loop searches
            // m_nameRecords.Keys.
            List<NameRecord> recordsToAdd = new List<NameRecord>();

            bool markAddition = false;

            foreach (int id in mlNames.GetAllLanguageIds())
            {
                string value = mlNames.GetStringForLanguageId(id);

                // An existing record for a language has its text replaced. A missing one is
                // created with an encoding derived from the platform IDs.
                List<NameRecord> records = FindRecords((ushort)platformId, platformSpecificId, nameId, (ushort)id, m_nameRecords.Keys);

                if (records.Count == 0)
                {
                    NameRecord addingNameRecord = CreateNameRecord(platformId, platformSpecificId, nameId, (ushort)id, value);
                    recordsToAdd.Add(addingNameRecord);
                }
                else
                {
                    foreach (NameRecord record in records)
                    {
                        record.SetText(value);
                    }

                    if (markAddition == false)
                    {
                        markAddition = true;
                    }
                }
            }

            if (recordsToAdd.Count > 0)
            {
                if (markAddition == false)
                {
                    markAddition = true;
                }

                if (this.m_namesById.ContainsKey((ushort)nameId) == false)
                {
                    this.m_namesById.Add((ushort)nameId, new List<NameRecord>());
                }

                List<NameRecord> namesToReview = this.m_namesById[(ushort)nameId];

                foreach (NameRecord record in recordsToAdd)
                {
                    // Each new record goes into both m_nameRecords and the list for its name ID,
                    // so the two collections stay consistent.
                    m_nameRecords.AddRecord(record);

                    namesToReview.Add(record);
                }
            }

            // The njj(true) call happens only when at least one record was updated or added. An
            // empty mlNames changes nothing.
            if (markAddition)
            {
                njj(true);
            }
        }

        /// <summary>
        /// Gets name string with specified id.
        /// </summary>
        /// <param name="nameId">The name id of the string to return.</param>
        /// <returns>
        /// Value of a corresponding field or <c>null</c> if field is empty or not found.
        /// </returns>
        public string GetNameById(NameId nameId)
        {
            // Among records on the current platform, the first one with language 1033 or 2057 is
            // returned. Those values match English_United_States (0x409) and
            // English_United_Kingdom (0x809) in MSLanguageId.
            if (m_namesById.ContainsKey((ushort)nameId) == false)
            {
                return null;
            }

            List<NameRecord> list = m_namesById[(ushort)nameId];

            // Priority to the Font Environment Current Platform ID

            NameRecord tempRecord = null;

            foreach (NameRecord record in list)
            {
                if (record.PlatformId == FontEnvironment.Current.CurrentPlatformId)
                {
                    tempRecord = record;
                    if (tempRecord.LanguageId == 1033 || tempRecord.LanguageId == 2057)
                    {
                        return tempRecord.String;
                    }
                }
            }

            // If no such English record exists on the current platform, the first record stored
            // for this ID is returned, whatever its platform. The delete methods remove an ID's
            // key once its list is empty, so list[0] exists.
            return list[0].String;
        }

        /// <summary>
        /// Gets multi language name with specified id. If font has no string with specified id - null is returned.
        /// </summary>
        /// <param name="nameId">The name id of the string to return.</param>
        /// <returns>Multilanguage and multistring object containing value and id of a language hash.</returns>
        public MultiLanguageString GetMultiLanguageNameById(NameId nameId)
        {
            // If the ID exists but has no record on the current platform, this returns an empty
            // MultiLanguageString, not null.
            if (this.m_namesById.ContainsKey((ushort)nameId) == false)
            {
                return null;
            }

            MultiLanguageString mlStr = new MultiLanguageString();

            List<NameRecord> list = m_namesById[(ushort)nameId];

            // Priority to the Font Environment Current Platform ID

            NameRecord tempRecord = null;

            foreach (NameRecord record in list)
            {
                if (record.PlatformId == FontEnvironment.Current.CurrentPlatformId)
                {
                    tempRecord = record;

                    mlStr.AddNameRecord(tempRecord);
                }
            }

            return mlStr;
        }

        /// <summary>
        /// Gets multi language name with specified id, id of platform. If font has no string with specified id - null is returned.
        /// </summary>
        /// <param name="nameId">The name id of the string to return.</param>
        /// <param name="platformId">The id of platform for whose a multi language name is searched.</param>
        /// <returns>Multilanguage and multistring object containing value and id of a language hash for specified platformID.</returns>
        public MultiLanguageString GetMultiLanguageNameById(NameId nameId, PlatformId platformId)
        {
            // This returns null only when the ID is absent. It returns an empty object when no
            // record matches the platform.
            if (this.m_namesById.ContainsKey((ushort)nameId) == false)
            {
                return null;
            }

            MultiLanguageString mlStr = new MultiLanguageString();

            List<NameRecord> list = m_namesById[(ushort)nameId];

            NameRecord tempRecord = null;

            foreach (NameRecord record in list)
            {
                if (record.PlatformId == (ushort)platformId)
                {
                    tempRecord = record;

                    mlStr.AddLanguageString(tempRecord.String, tempRecord.LanguageId);
                }
            }

            return mlStr;
        }

        /// <summary>
        /// Gets multi language name with specified id, id of platform and platformSpecific id. This is usefull for Windows fonts localization. 
        /// If font has no string with specified id - null is returned.
        /// </summary>
        /// <param name="nameId">The name id of the string to return.</param>
        /// <param name="platformId">The id of platform for whose a multi language name is searched.</param>
        /// <param name="platformSpecificId">The platform specific id.</param>
        /// <returns>Multilanguage and multistring object containing value and id of a language hash for specified platformID.</returns>
        public MultiLanguageString GetMultiLanguageNameById(NameId nameId, PlatformId platformId, ushort platformSpecificId)
        {
            if (this.m_namesById.ContainsKey((ushort)nameId) == false)
            {
                return null;
            }

            MultiLanguageString mlStr = new MultiLanguageString();

            List<NameRecord> list = m_namesById[(ushort)nameId];

            NameRecord tempRecord = null;

            foreach (NameRecord record in list)
            {
                if (record.PlatformId == (ushort)platformId)
                {
                    tempRecord = record;

                    if (tempRecord.PlatformSpecificId == platformSpecificId)
                    {
                        mlStr.AddLanguageString(tempRecord.String, tempRecord.LanguageId);
                    }
                }
            }

            return mlStr;
        }

        /// <summary>
        /// Gets all the name records in the table.
        /// </summary>
        /// <returns>Array of all the name records.</returns>
        public NameRecord[] GetAllNameRecords()
        {
            // The array is a new snapshot, but its elements are the stored records themselves.
            List<NameRecord> list = new List<NameRecord>();

            NameRecord record = null;
            foreach (NameRecord key in m_nameRecords.Keys)
            {
                record = key;

                list.Add(record);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Gets all the name records for the specified id.
        /// </summary>
        /// <param name="nameId">The name id to be used.</param>
        /// <returns>Array of all the name records with the specified id similarly defined.</returns>
        public NameRecord[] GetNameRecordsByNameId(NameId nameId)
        {
            if (!this.m_namesById.ContainsKey((ushort)nameId))
            {
                // An unknown ID gives an empty array, not null.
                return new NameRecord[0];
            }

            return this.m_namesById[(ushort)nameId].ToArray();
        }

        private List<NameRecord> FindRecords(NameId id, ICollection<NameRecord> recordsToReview)
        {
            List<NameRecord> listResult = new List<NameRecord>();

            NameRecord record = null;

            foreach (NameRecord tempRecord in recordsToReview)
            {
                record = tempRecord;

                if (record.NameId == (ushort)id)
                {
                    listResult.Add(record);
                }
            }

            return listResult;
        }

        private List<NameRecord> FindRecords(ushort platformId, ushort platformSpecificId, NameId id, ICollection<NameRecord> recordsToReview)
        {
            List<NameRecord> List = new List<NameRecord>();

            NameRecord record = null;

            foreach (NameRecord tempRecord in recordsToReview)
            {
                record = tempRecord;

                if (record.NameId == (ushort)id && record.PlatformId == platformId && record.PlatformSpecificId == platformSpecificId)
                {
                    List.Add(record);
                }
            }

            return List;
        }

        private List<NameRecord> FindRecords(ushort platformId, ushort platformSpecificId, ICollection<NameRecord> recordsToReview)
        {
            List<NameRecord> List = new List<NameRecord>();

            NameRecord record = null;

            foreach (var tempRecord in recordsToReview)
            {
                record = tempRecord;

                if (record.PlatformId == platformId && record.PlatformSpecificId == platformSpecificId)
                {
                    List.Add(record);
                }
            }

            return List;
        }

        private List<NameRecord> FindRecords(ushort platformId, ushort platformSpecificId, NameId id, ushort languageId, ICollection<NameRecord> recordsToReview)
        {
            List<NameRecord> listResult = new List<NameRecord>();

            NameRecord record = null;

            foreach (NameRecord tempRecord in recordsToReview)
            {
                record = tempRecord;

                if (record.NameId == (ushort)id && record.PlatformId == platformId && record.PlatformSpecificId == platformSpecificId && record.LanguageId == languageId)
                {
                    listResult.Add(record);
                }
            }

            return listResult;
        }

        private NameRecord CreateNameRecord(PlatformId platformId, ushort platformSpecificId, NameId nameId, ushort languageId, string value)
        {
            NameRecord record = new NameRecord();

            record.SetLanguageId(languageId);
            // The ushort NameId is stored as is. The platform IDs are cast from their enum or
            // ushort values.
            record.SetNameId((ushort)nameId);
            record.SetPlatformId((ushort)platformId);
            record.SetPlatformSpecificId(platformSpecificId);
            record.SetText(value);

            // The encoding is assigned last because it depends on the platform IDs set above. Its
            // return value is ignored, so an unknown platform yields a record with a null encoding
            // that is never written.
            AssignEncoding(record); // Encoding

            return record;
        }

        /// <summary>
        /// The int arguments are cast to ushort, which keeps only the low 16 bits. For example,
        /// 65536 becomes 0.
        /// </summary>
        private NameRecord CreateNameRecord(int platformId, int platformSpecificId, int nameId, int languageId, string value)
        {
            NameRecord record = new NameRecord();

            record.SetLanguageId((ushort)languageId);
            record.SetNameId((ushort)nameId);
            record.SetPlatformId((ushort)platformId);
            record.SetPlatformSpecificId((ushort)platformSpecificId);
            record.SetText(value);

            AssignEncoding(record); // Encoding

            return record;
        }

        /// <summary>
        /// Represents name string of TTF file.
        /// </summary>
        public class NameRecord
        {
            private ushort m_platformId;
            private ushort m_platformSpecificId;
            private ushort m_languageId;
            private ushort m_nameId;
            private string m_value;
            private string m_encoding; // Internal use only

            /// <summary>
            /// Identifier of the target platform related with the string.
            /// </summary>
            public ushort PlatformId
            {
                get { return m_platformId; }
            }
            internal void SetPlatformId(ushort value)
            {
                m_platformId = value;
            }

            /// <summary>
            /// Identifier of the target specific platform related with the string.
            /// </summary>
            public ushort PlatformSpecificId
            {
                get { return m_platformSpecificId; }
            }
            internal void SetPlatformSpecificId(ushort value)
            {
                m_platformSpecificId = value;
            }

            /// <summary>
            /// Identifier of the language of the string.
            /// </summary>
            public ushort LanguageId
            {
                get { return m_languageId; }
            }
            internal void SetLanguageId(ushort value)
            {
                m_languageId = value;
            }

            /// <summary>
            /// Identifier of the string.
            /// </summary>
            public ushort NameId
            {
                get { return m_nameId; }
            }
            internal void SetNameId(ushort value)
            {
                m_nameId = value;
            }

            /// <summary>
            /// The name string value of the name record.
            /// </summary>
            public string String
            {
                get { return m_value; }
            }

            internal void SetText(string value)
            {
                m_value = value;
            }

            internal string GetEncoding()
            {
                return m_encoding;
            }
            internal void SetEncoding(string value)
            {
                m_encoding = value;
            }
        }

        /// <summary>
        /// Carries the name ID that changed.
        /// </summary>
        internal sealed class NameIdEventArgs : EventArgs
        {
            public NameId NameId2;

            public NameIdEventArgs(NameId nameId)
            {
                this.NameId2 = nameId;
            }
        }

        private sealed class NameRecordComparer : IComparer<NameRecord>
        {
            /// <summary>
            /// The order is platform ID, then platform-specific ID, then language ID, then name ID.
            /// </summary>
            public int Compare(NameRecord x, NameRecord y)
            {
                int result = x.PlatformId.CompareTo(y.PlatformId);

                if (result == 0)
                {
                    result = x.PlatformSpecificId.CompareTo(y.PlatformSpecificId);

                    if (result == 0)
                    {
                        result = x.LanguageId.CompareTo(y.LanguageId);

                        if (result == 0)
                        {
                            result = x.NameId.CompareTo(y.NameId);
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Add throws on a key that is already present. StoreNameRecord checks ContainsRecord first
        /// for that reason.
        /// </summary>
        internal sealed class NameRecordCollection : SortedList<NameRecord, NameRecord>
        {
            public void AddRecord(NameRecord record)
            {
                Add(record, record);
            }

            public bool ContainsRecord(NameRecord record)
            {
                return ContainsKey(record);
            }
        }

        /// <summary>
        /// Specifies the platforms to be used.
        /// </summary>
        public enum PlatformId
        {
            /// <summary>
            /// Unicode platform.
            /// </summary>
            Unicode = 0,

            /// <summary>
            /// Macintosh platform.
            /// </summary>
            Macintosh = 1,

            /// <summary>
            /// ISO platform (deprecated).
            /// </summary>
            ISO = 2,

            /// <summary>
            /// Microsoft platform.
            /// </summary>
            Microsoft = 3
        }

        /// <summary>
        /// Specifies the type of the unicode platform and type of encoding.
        /// </summary>
        public enum UnicodePlatformSpecificId
        {
            /// <summary>
            /// Default semantics.
            /// </summary>
            Default = 0,

            /// <summary>
            /// Version 1.1 semantics.
            /// </summary>
            Unicode1_1 = 1,

            /// <summary>
            /// ISO 10646:1993 semantics (deprecated).
            /// </summary>
            ISO10646_1993 = 2,

            /// <summary>
            /// Unicode 2.0 and onwards semantics, Unicode BMP (BMP only).
            /// </summary>
            Unicode2_0 = 3,

            /// <summary>
            /// Unicode 2.0 and onwards semantics, Unicode full repertoire (sub-table format 10 only).
            /// </summary>
            Unicode2_0_Full = 4,
        }

        /// <summary>
        /// Specifies the type of the Microsoft platform and type of encoding that should be used to write strings.
        /// </summary>
        public enum MSPlatformSpecificId
        {
            /// <summary>
            /// Symbol.
            /// </summary>
            Symbol = 0,

            /// <summary>
            /// Unicode UCS-2.
            /// </summary>
            Unicode_BMP_UCS2 = 1,

            /// <summary>
            /// ShiftJIS.
            /// </summary>
            ShiftJIS = 2,

            /// <summary>
            /// PRC.
            /// </summary>
            PRC = 3,

            /// <summary>
            /// Big5
            /// </summary>
            Big5 = 4,

            /// <summary>
            /// Wansung.
            /// </summary>
            Wansung = 5,

            /// <summary>
            /// Johab.
            /// </summary>
            Johab = 6,

            /// <summary>
            /// Reserved.
            /// </summary>
            Reserved1 = 7,

            /// <summary>
            /// Reserved.
            /// </summary>
            Reserved2 = 8,

            /// <summary>
            /// Reserved.
            /// </summary>
            Reserved3 = 9,

            /// <summary>
            /// Unicode UCS-4.
            /// </summary>
            Unicode_UCS4 = 10,
        }

        /// <summary>
        /// Specifies the type of the Macintosh platform and type of encoding that should be used to write strings.
        /// </summary>
        public enum MacPlatformSpecificId
        {
            /// <summary>
            /// Roman.
            /// </summary>
            Roman = 0,

            /// <summary>
            /// Japanese.
            /// </summary>
            Japanese = 1,

            /// <summary>
            /// Traditional Chinese.
            /// </summary>
            Traditional_Chinese = 2,

            /// <summary>
            /// Korean.
            /// </summary>
            Korean = 3,

            /// <summary>
            /// Arabic.
            /// </summary>
            Arabic = 4,

            /// <summary>
            /// Hebrew.
            /// </summary>
            Hebrew = 5,

            /// <summary>
            /// Greek.
            /// </summary>
            Greek = 6,

            /// <summary>
            /// Russian.
            /// </summary>
            Russian = 7,

            /// <summary>
            /// RSymbol.
            /// </summary>
            RSymbol = 8,

            /// <summary>
            /// DevanagariDevanagari.
            /// </summary>
            Devanagari = 9,

            /// <summary>
            /// Gurmukhi.
            /// </summary>
            Gurmukhi = 10,

            /// <summary>
            /// Gujarati.
            /// </summary>
            Gujarati = 11,

            /// <summary>
            /// Oriya.
            /// </summary>
            Oriya = 12,

            /// <summary>
            /// Bengali.
            /// </summary>
            Bengali = 13,

            /// <summary>
            /// Tamil.
            /// </summary>
            Tamil = 14,

            /// <summary>
            /// Telugu.
            /// </summary>
            Telugu = 15,

            /// <summary>
            /// Kannada.
            /// </summary>
            Kannada = 16,

            /// <summary>
            /// Malayalam.
            /// </summary>
            Malayalam = 17,

            /// <summary>
            /// Sinhalese.
            /// </summary>
            Sinhalese = 18,

            /// <summary>
            /// Burmese.
            /// </summary>
            Burmese = 19,

            /// <summary>
            /// Khmer.
            /// </summary>
            Khmer = 20,

            /// <summary>
            /// Thai.
            /// </summary>
            Thai = 21,

            /// <summary>
            /// Laotian.
            /// </summary>
            Laotian = 22,

            /// <summary>
            /// Georgian.
            /// </summary>
            Georgian = 23,

            /// <summary>
            /// Armenian.
            /// </summary>
            Armenian = 24,

            /// <summary>
            /// Simplified Chinese.
            /// </summary>
            Simplified_Chinese = 25,

            /// <summary>
            /// Tibetan.
            /// </summary>
            Tibetan = 26,

            /// <summary>
            /// Mongolian.
            /// </summary>
            Mongolian = 27,

            /// <summary>
            /// Geez.
            /// </summary>
            Geez = 28,

            /// <summary>
            /// Slavic.
            /// </summary>
            Slavic = 29,

            /// <summary>
            /// Vietnamese.
            /// </summary>
            Vietnamese = 30,

            /// <summary>
            /// Sindhi.
            /// </summary>
            Sindhi = 31,

            /// <summary>
            /// Uninterpreted characters.
            /// </summary>
            Uninterpreted = 32,
        }

        /// <summary>
        /// Specifies the language to be used.
        /// </summary>
        public enum MSLanguageId
        {
            Afrikaans = 0x436,
            Albanian = 0x41c,
            Alsatian = 0x484,
            Amharic = 0x45e,
            Arabic_Algeria = 0x1401,
            Arabic_Bahrain = 0x3c01,
            Arabic_Egypt = 0xc01,
            Arabic_Iraq = 0x801,
            Arabic_Jordan = 0x2c01,
            Arabic_Kuwait = 0x3401,
            Arabic_Lebanon = 0x3001,
            Arabic_Libya = 0x1001,
            Arabic_Morocco = 0x1801,
            Arabic_Oman = 0x2001,
            Arabic_Qatar = 0x4001,
            Arabic_Saudi_Arabia = 0x401,
            Arabic_Syria = 0x2801,
            Arabic_Tunisia = 0x1c01,
            Arabic_U_A_E = 0x3801,
            Arabic_Yemen = 0x2401,
            Armenian = 0x42b,
            Assamese = 0x44d,
            Azeri_Cyrillic = 0x82c,
            Azeri_Latin = 0x42c,
            Bashkir = 0x46d,
            Basque = 0x42d,
            Belarusian = 0x423,
            Bengali_Bangladesh = 0x845,
            Bengali_India = 0x445,
            Bosnian_Cyrillic = 0x201a,
            Bosnian_Latin = 0x141a,
            Breton = 0x47e,
            Bulgarian = 0x402,
            Catalan = 0x403,
            Chinese_Hong_Kong = 0xc04,
            Chinese_Macao = 0x1404,
            Chinese_PRC = 0x804,
            Chinese_Singapore = 0x1004,
            Chinese_Taiwan = 0x404,
            Corsican = 0x483,
            Croatian = 0x41a,
            Croatian_Latin = 0x101a,
            Czech = 0x405,
            Danish = 0x406,
            Dari = 0x48c,
            Divehi = 0x465,
            Dutch_Belgium = 0x813,
            Dutch_Netherlands = 0x413,
            English_Australia = 0xc09,
            English_Belize = 0x2809,
            English_Canada = 0x1009,
            English_Caribbean = 0x2409,
            English_India = 0x4009,
            English_Ireland = 0x1809,
            English_Jamaica = 0x2009,
            English_Malaysia = 0x4409,
            English_New_Zealand = 0x1409,
            English_ROP = 0x3409,
            English_Singapore = 0x4809,
            English_South_Africa = 0x1c09,
            English_TT = 0x2c09,
            English_United_Kingdom = 0x809,
            English_United_States = 0x409,
            English_Zimbabwe = 0x3009,
            Estonian = 0x425,
            Faroese = 0x438,
            Filipino = 0x464,
            Finnish = 0x40b,
            French_Belgium = 0x80c,
            French_Canada = 0xc0c,
            French_France = 0x40c,
            French_Luxembourg = 0x140c,
            French_MC = 0x180c,
            French_Switzerland = 0x100c,
            Frisian = 0x462,
            Galician = 0x456,
            Georgian = 0x437,
            German_Austria = 0xc07,
            German_Germany = 0x407,
            German_Liechtenstein = 0x1407,
            German_Luxembourg = 0x1007,
            German_Switzerland = 0x807,
            Greek = 0x408,
            Greenlandic = 0x46f,
            Gujarati = 0x447,
            Hausa = 0x468,
            Hebrew = 0x40d,
            Hindi = 0x439,
            Hungarian = 0x40e,
            Icelandic = 0x40f,
            Igbo = 0x470,
            Indonesian = 0x421,
            Inuktitut = 0x45d,
            Inuktitut_Latin = 0x85d,
            Irish = 0x83c,
            isiXhosa = 0x434,
            isiZulu = 0x435,
            Italian_Italy = 0x410,
            Italian_Switzerland = 0x810,
            Japanese = 0x411,
            Kannada = 0x44b,
            Kazakh = 0x43f,
            Khmer = 0x453,
            Kiche = 0x486,
            Kinyarwanda = 0x487,
            Kiswahili = 0x441,
            Konkani = 0x457,
            Korean = 0x412,
            Kyrgyz = 0x440,
            Lao = 0x454,
            Latvian = 0x426,
            Lithuanian = 0x427,
            Lower_Sorbian = 0x82e,
            Luxembourgish = 0x46e,
            Macedonian = 0x42f,
            Malay_Brunei_Darussalam = 0x83e,
            Malay_Malaysia = 0x43e,
            Malayalam = 0x44c,
            Maltese = 0x43a,
            Maori = 0x481,
            Mapudungun = 0x47a,
            Marathi = 0x44e,
            Mohawk = 0x47c,
            Mongolian_Cyrillic = 0x450,
            Mongolian_Traditional = 0x850,
            Nepali = 0x461,
            Norwegian_Bokmal = 0x414,
            Norwegian_Nynorsk = 0x814,
            Occitan = 0x482,
            Odia = 0x448,
            Pashto = 0x463,
            Polish = 0x415,
            Portuguese_Brazil = 0x416,
            Portuguese_Portugal = 0x816,
            Punjabi = 0x446,
            Quechua_Bolivia = 0x46b,
            Quechua_Ecuador = 0x86b,
            Quechua_Peru = 0xc6b,
            Romanian = 0x418,
            Romansh = 0x417,
            Russian = 0x419,
            Sami_Inari = 0x243b,
            Sami_Lule_Norway = 0x103b,
            Sami_Lule_Sweden = 0x143b,
            Sami_Northern_Finland = 0xc3b,
            Sami_Northern_Norway = 0x43b,
            Sami_Northern_Sweden = 0x83b,
            Sami_Skolt = 0x203b,
            Sami_Southern_Norway = 0x183b,
            Sami_Southern_Sweden = 0x1c3b,
            Sanskrit = 0x44f,
            Serbian_Cyrillic_BIH = 0x1c1a,
            Serbian_Cyrillic_Serbia = 0xc1a,
            Serbian_Latin_BIH = 0x181a,
            Serbian_Latin_Serbia = 0x81a,
            Sesotho_Sa_Leboa = 0x46c,
            Setswana = 0x432,
            Sinhala = 0x45b,
            Slovak = 0x41b,
            Slovenian = 0x424,
            Spanish_Argentina = 0x2c0a,
            Spanish_Bolivia = 0x400a,
            Spanish_Chile = 0x340a,
            Spanish_Colombia = 0x240a,
            Spanish_Costa_Rica = 0x140a,
            Spanish_Dominican_Republic = 0x1c0a,
            Spanish_Ecuador = 0x300a,
            Spanish_El_Salvador = 0x440a,
            Spanish_Guatemala = 0x100a,
            Spanish_Honduras = 0x480a,
            Spanish_Mexico = 0x80a,
            Spanish_Nicaragua = 0x4c0a,
            Spanish_Panama = 0x180a,
            Spanish_Paraguay = 0x3c0a,
            Spanish_Peru = 0x280a,
            Spanish_Puerto_Rico = 0x500a,
            Spanish_Modern_Sort = 0xc0a,
            Spanish_Traditional_Sort = 0x40a,
            Spanish_United_States = 0x540a,
            Spanish_Uruguay = 0x380a,
            Spanish_Venezuela = 0x200a,
            Swedish_Finland = 0x81d,
            Swedish_Sweden = 0x41d,
            Syriac = 0x45a,
            Tajik = 0x428,
            Tamazight = 0x85f,
            Tamil = 0x449,
            Tatar = 0x444,
            Telugu = 0x44a,
            Thai = 0x41e,
            Tibetan = 0x451,
            Turkish = 0x41f,
            Turkmen = 0x442,
            Uighur = 0x480,
            Ukrainian = 0x422,
            Upper_Sorbian = 0x42e,
            Urdu = 0x420,
            Uzbek_Cyrillic = 0x843,
            Uzbek_Latin = 0x443,
            Vietnamese = 0x42a,
            Welsh = 0x452,
            Wolof = 0x488,
            Yakut = 0x485,
            Yi = 0x478,
            Yoruba = 0x46a,
        }

        /// <summary>
        /// Specifies the language to be used.
        /// </summary>
        public enum MacLanguageId
        {
            English = 0,
            French = 1,
            German = 2,
            Italian = 3,
            Dutch = 4,
            Swedish = 5,
            Spanish = 6,
            Danish = 7,
            Portuguese = 8,
            Norwegian = 9,
            Hebrew = 10,
            Japanese = 11,
            Arabic = 12,
            Finnish = 13,
            Greek = 14,
            Icelandic = 15,
            Maltese = 16,
            Turkish = 17,
            Croatian = 18,
            Chinese_Traditional = 19,
            Urdu = 20,
            Hindi = 21,
            Thai = 22,
            Korean = 23,
            Lithuanian = 24,
            Polish = 25,
            Hungarian = 26,
            Estonian = 27,
            Latvian = 28,
            Sami = 29,
            Faroese = 30,
            Farsi_Persian = 31,
            Russian = 32,
            Chinese_Simplified = 33,
            Flemish = 34,
            Irish_Gaelic = 35,
            Albanian = 36,
            Romanian = 37,
            Czech = 38,
            Slovak = 39,
            Slovenian = 40,
            Yiddish = 41,
            Serbian = 42,
            Macedonian = 43,
            Bulgarian = 44,
            Ukrainian = 45,
            Byelorussian = 46,
            Uzbek = 47,
            Kazakh = 48,
            Azerbaijani_Cyrillic = 49,
            Azerbaijani_Arabic = 50,
            Armenian = 51,
            Georgian = 52,
            Moldavian = 53,
            Kirghiz = 54,
            Tajiki = 55,
            Turkmen = 56,
            Mongolian = 57,
            Mongolian_Cyrillic = 58,
            Pashto = 59,
            Kurdish = 60,
            Kashmiri = 61,
            Sindhi = 62,
            Tibetan = 63,
            Nepali = 64,
            Sanskrit = 65,
            Marathi = 66,
            Bengali = 67,
            Assamese = 68,
            Gujarati = 69,
            Punjabi = 70,
            Oriya = 71,
            Malayalam = 72,
            Kannada = 73,
            Tamil = 74,
            Telugu = 75,
            Sinhalese = 76,
            Burmese = 77,
            Khmer = 78,
            Lao = 79,
            Vietnamese = 80,
            Indonesian = 81,
            Tagalog = 82,
            Malay_Roman = 83,
            Malay_Arabic = 84,
            Amharic = 85,
            Tigrinya = 86,
            Galla = 87,
            Somali = 88,
            Swahili = 89,
            Kinyarwanda_Ruanda = 90,
            Rundi = 91,
            Nyanja_Chewa = 92,
            Malagasy = 93,
            Esperanto = 94,
            Welsh = 128,
            Basque = 129,
            Catalan = 130,
            Latin = 131,
            Quechua = 132,
            Guarani = 133,
            Aymara = 134,
            Tatar = 135,
            Uighur = 136,
            Dzongkha = 137,
            Javanese = 138,
            Sundanese = 139,
            Galician = 140,
            Afrikaans = 141,
            Breton = 142,
            Inuktitut = 143,
            Scottish_Gaelic = 144,
            Manx_Gaelic = 145,
            Irish_Gaelic_WDA = 146,
            Tongan = 147,
            Greek_Polytonic = 148,
            Greenlandic = 149,
            Azerbaijani_Roman = 150
        }

        /// <summary>
        /// Specifies ids of strings recommended by microsoft to be included in fonts. 
        /// </summary>
        public enum NameId : ushort
        {
            /// <summary>
            /// Copyrights.
            /// </summary>
            CopyrightNotice = 0,

            /// <summary>
            /// Font family name not exceeding 4 words length.
            /// </summary>
            FontFamily = 1,

            /// <summary>
            /// Font subfamily name not exceeding 4 words length.
            /// </summary>
            FontSubfamily = 2,

            /// <summary>
            /// Unique font identifier.
            /// </summary>
            UniqueFontId = 3,

            /// <summary>
            /// Complete font name.
            /// </summary>
            FullName = 4,

            /// <summary>
            /// Format "Version number.Revision". "Revision" is a decimal number represented by three digits after decimal point. For example: "Version 1.0".
            /// </summary>
            /// <example>
            /// "Version 1.0"
            /// </example>
            Version = 5,

            /// <summary>
            /// ASCII string up to 63 characters length containing no spaces.
            /// </summary>
            PostScriptName = 6,

            /// <summary>
            /// Trademarks.
            /// </summary>
            TrademarkNotice = 7,

            /// <summary>
            /// Implementer name.
            /// </summary>
            ManufacturerName = 8,

            /// <summary>
            /// Designer name.
            /// </summary>
            DesignerName = 9,

            /// <summary>
            /// Font description.
            /// </summary>
            Description = 10,

            /// <summary>
            /// Implementer URL.
            /// </summary>
            UrlVendor = 11,

            /// <summary>
            /// Designer URL.
            /// </summary>
            UrlDesigner = 12,

            /// <summary>
            /// License description
            /// </summary>
            /// <example>
            ///	This font was designed to be used in PowerPoint by Joe Designer at XYZ Corporation. Permission of the
            ///	manufacturer is required for any other use. TrueType version by Joe Implementer.
            /// </example>
            LicenseDescription = 13,

            /// <summary>
            /// PostScript, Type-1, TrueType Specific Name ID.
            /// </summary>
            LicenseInfoUrl = 14,

            /// <summary>
            /// OpenType Specific Name ID.
            /// </summary>
            /// <remarks>
            /// As described in the OpenType specification:
            ///	1.	If Name ID 16 is present in the font, then an application should use the family-related elements: font subfamily name (Name ID 2), font family name (Name ID 1), orcomplete font name (Name ID 4) 
            ///	in the fields of querying application where family-related data is needed. It denotes that names located at IDs 1, 2 and 4 are Windows compatible family naming scheme (WWS = "Weight Width Slope"), 
            ///	while ID 16 describes the nonWWS font family name. Therefore, name IDs 1, 2 and 4 must be the same for all fonts that are within a common non-WWS family.
            ///	Furthermore: If present in a font, Name ID 16 would be identical to Name ID 1, or to an abbreviated
            /// </remarks>
            PreferredFamily = 16,

            /// <summary>
            /// As described in the OpenType specification:
            ///	1.	If Name ID 16 is present in the font, then an application should use the family-related elements: font subfamily name (Name ID 2), font family name (Name ID 1), orcomplete font name (Name ID 4) 
            ///	in the fields of querying application where family-related data is needed. It denotes that names located at IDs 1, 2 and 4 are Windows compatible family naming scheme (WWS = "Weight Width Slope"), 
            ///	while ID 16 describes the nonWWS font family name. Therefore, name IDs 1, 2 and 4 must be the same for all fonts that are within a common non-WWS family.
            ///	Furthermore: If present in a font, Name ID 16 would be identical to Name ID 1, or to an abbreviated
            /// </summary>
            PreferredSubfamily = 17,

            /// <summary>
            /// OpenType Specific Name ID.
            /// </summary>
            CompatibleFull = 18,

            /// <summary>
            /// OpenType Specific Name ID.
            /// </summary>
            SampleText = 19,

            /// <summary>
            /// This is PostScript Type 1 Specific Name ID. 
            /// </summary>
            PostScriptCID = 20,

            /// <summary>
            /// OpenType Specific Name ID
            /// </summary>
            WwsFamilyName = 21,

            /// <summary>
            /// OpenType Specific Name ID
            /// </summary>
            WwsSubfamilyName = 22,

            /// <summary>
            /// OpenType 1.3 Specific
            /// </summary>
            LightBackground = 23,

            /// <summary>
            /// OpenType 1.3 Specific
            /// </summary>
            DarkBackground = 24,

            /// <summary>
            /// OpenType 1.6 Specific
            /// </summary>
            VariationsPostScriptNamePrefix = 25,
        }
    }
}
