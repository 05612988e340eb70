/*
 * Builds the metadata package for a MOV file from an already parsed tree of atoms. It keeps the
 * atom array and, when a stream is supplied, reads further values straight from that stream. With
 * a stream, the constructor first decodes creation time, modification time and duration from the
 * mvhd atom inside a top-level moov atom. It then reads the keys and ilst children of a top-level
 * udta/meta atom, pairs each key with the item whose four-character type encodes its one-based
 * index, and sends the value to a setter chosen by an FNV-1a hash of the key name. Every value
 * lives in the base package's key/value store through SetValue and is read back by the public
 * properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents package of the MOV format metadata<br/><br/>
    /// </summary>
    /// <example>
    /// <code source="./Examples/CSharp/Metadata/Tags/Mov/MovMetadata.cs" title="How to read document metadata information" lang="cs" />
    /// </example>
    public sealed class MovPackage : CustomPackage
    {
        /// <summary>
        /// Stream the atoms were parsed from, set only by the two-argument constructor; both Init
        /// methods return early while it is null. They seek to absolute offsets taken from the
        /// atoms, so it must be seekable and hold the bytes those offsets refer to.
        /// </summary>
        internal Stream DataStream;

        /// <summary>
        /// Builds a package from atoms alone: with no stream, the times, duration and tag values
        /// are never read, so only Atoms is filled.
        /// </summary>
        internal MovPackage(MovAtom[] atoms) : base(MetadataType.Mov)
        {
            // Null atoms throw ArgumentNullException before anything is stored; an empty array is
            // accepted and simply yields no values.
            _ = atoms ?? throw new ArgumentNullException(nameof(atoms));
            // The array is stored under the key "Atoms", the same key the Atoms property reads
            // back.
            SetValue(nameof(Atoms), (object)atoms);
        }

        internal MovPackage(MovAtom[] atoms, Stream stream) : base(MetadataType.Mov)
        {
            _ = atoms ?? throw new ArgumentNullException(nameof(atoms));
            SetValue(nameof(Atoms), (object)atoms);
            // The stream must be assigned before the two Init calls, since each returns without
            // reading when DataStream is null.
            DataStream = stream;
            // Dates and duration are read first, then the tag values; each reader seeks to its own
            // absolute offsets, so neither depends on where the other left the stream.
            InitDateInfo(atoms);
            InitDescription(atoms);
        }

        private void InitDateInfo(MovAtom[] atoms)
        {
            // Only top-level atoms are searched and only the first moov match is used; the type
            // comparison ignores case.
            var movieHeaderAtom = atoms.FirstOrDefault(a => a.Type.Equals("moov", StringComparison.InvariantCultureIgnoreCase));
            if (movieHeaderAtom is null || movieHeaderAtom.Atoms is null)
            {
                return;
            }

            // mvhd is looked for only among the direct children of moov, not deeper.
            var mvhdAtom = movieHeaderAtom.Atoms.FirstOrDefault(a => a.Type.Equals("mvhd", StringComparison.InvariantCultureIgnoreCase));
            if (mvhdAtom is null)
            {
                return;
            }
            if (this.DataStream is null)
            {
                return;
            }
            var reader = new BinaryStreamCodec(new UTF8Encoding(), true);
            var referenceDate = new DateTime(1904, 1, 1); // The reference date is 1 January 1904
            
            // Offset is the start of the mvhd atom including its header, so the four reads below
            // skip the 4-byte size, 4-byte type, 1-byte version and 3-byte flags to reach the
            // first time field.
            this.DataStream.Position = mvhdAtom.Offset;
            reader.ReadUInt32(this.DataStream, 4); // size
            reader.ReadUInt32(this.DataStream, 4); // header text
            reader.ReadBytes(this.DataStream, 1); // version
            reader.ReadBytes(this.DataStream, 3); // flags

            // Times are unsigned counts of seconds after the reference date above, and zero means
            // no value. Example: 86400 gives a time exactly one day after the reference date.
            var creationDate = reader.ReadUInt32(this.DataStream, 4);
            if (creationDate == 0)
            {
                MovieCreationTime = null;
            }
            else
            {
                var creationTimeSpan = TimeSpan.FromSeconds(creationDate);
                MovieCreationTime = referenceDate + creationTimeSpan;
            }

            var modificationDate = reader.ReadUInt32(this.DataStream, 4);
            if (modificationDate == 0)
            {
                MovieModificationTime = null;
            }
            else
            {
                var modificationTimeSpan = TimeSpan.FromSeconds(modificationDate);
                MovieModificationTime = referenceDate + modificationTimeSpan;
            }

            // The time scale is units per second and the duration is counted in those units.
            var timeScale = reader.ReadUInt32(this.DataStream, 4);
            var duration = reader.ReadUInt32(this.DataStream, 4);
            // A zero time scale leaves the duration unset rather than dividing by zero. Integer
            // division drops the fraction: duration 90000 at scale 600 gives 150 seconds, and 1000
            // at 600 gives 1.
            if (timeScale != 0)
            {
                SetMovieDuration(duration / timeScale);
            }
            // After a full read the position is moved to the stream's end; the early returns above
            // leave the position untouched.
            this.DataStream.Position = this.DataStream.Length;
        }

        /// <summary>
        /// Reads key names from the keys atom and values from the ilst atom, both children of meta
        /// inside a top-level udta atom, then hands both maps to AddMetadataInformationFromStream.
        /// </summary>
        private void InitDescription(MovAtom[] atoms)
        {
            var userDataAtom = atoms.FirstOrDefault(a => a.Type.Equals("udta", StringComparison.InvariantCultureIgnoreCase));
            if (userDataAtom is null || userDataAtom.Atoms is null)
            {
                return;
            }

            var metaAtom = userDataAtom.Atoms.FirstOrDefault(a => a.Type.Equals("meta", StringComparison.InvariantCultureIgnoreCase));
            if (metaAtom is null || metaAtom.Atoms is null)
            {
                return;
            }

            var atoms1 = metaAtom.Atoms;
            // Without a keys atom nothing is read, even when an ilst atom exists, because item
            // values are matched to keys by index.
            var keysAtomHeaderTextAtom = atoms1.FirstOrDefault(a => a.Type.Equals("keys", StringComparison.InvariantCultureIgnoreCase));
            if (keysAtomHeaderTextAtom is null)
            {
                return;
            }
            if (this.DataStream is null)
            {
                return;
            }
                                
            var reader = new BinaryStreamCodec(new UTF8Encoding(), true);

            // DataOffset points just past the keys atom header; the extra 4 skips its version and
            // flags so the next read is the entry count.
            this.DataStream.Position = keysAtomHeaderTextAtom.DataOffset + 4;
            var keyCount = reader.ReadUInt32(this.DataStream, 4);
            // Keys are numbered from 1 in file order; that number is what each ilst item type
            // encodes.
            var keysIDKeyValue = new Dictionary<int, Tuple<string, string>>();
            // Upper bound for entry reads: the end of the keys data or of the stream, whichever
            // comes first, so a count larger than the entries actually present cannot read past
            // either.
            var keysEnd = Math.Min(this.DataStream.Length, (long)keysAtomHeaderTextAtom.DataOffset + keysAtomHeaderTextAtom.DataSize);
            for (uint i = 1; i <= keyCount; i++)
            {
                var keyStart = this.DataStream.Position;
                // Fewer than 8 bytes cannot hold an entry's size and namespace, so parsing stops
                // and the keys read so far are kept.
                if (keysEnd - keyStart < 8)
                {
                    break;
                }

                var keySize = reader.ReadUInt32(this.DataStream, 4);
                // The size must cover its own 8-byte header, fit the int cast below and stay
                // within keysEnd, otherwise parsing stops. Example: keySize 20 gives a 4-byte
                // namespace and a 12-byte name.
                if (keySize < 8 || keySize > int.MaxValue || keySize > keysEnd - keyStart)
                {
                    break;
                }
                // The namespace is stored with the name but plays no part in the mapping below.
                var keyNamespace = reader.ReadString(this.DataStream, 4);
                var keyName = reader.ReadString(this.DataStream, (int)keySize - 8);
                keysIDKeyValue.Add((int)i, new Tuple<string, string>(keyNamespace, keyName));
            }

            // ilst is looked for among the same meta children; without it the keys read above are
            // dropped and no tag is set.
            var ilstAtom = metaAtom.Atoms.FirstOrDefault(a => a.Type.Equals("ilst", StringComparison.InvariantCultureIgnoreCase));
            if (ilstAtom is null)
            {
                return;
            }

            Dictionary<int, string> tagsIDValue = new Dictionary<int, string>();
            foreach (var movAtom in ilstAtom.Atoms)
            {
                // Skips the 4-byte size of the data atom nested in the item so its type can be
                // checked; items whose first nested atom is not "data" are skipped.
                this.DataStream.Position = movAtom.DataOffset + 4;
                string dataAtomHandlerType = reader.ReadString(this.DataStream, 4);
                if (!Equals(dataAtomHandlerType, "data"))
                {
                    continue;
                }

                // These four reads skip the data atom's 8 bytes of version, flags, country and
                // language, leaving the position at the value.
                reader.ReadBytes(this.DataStream, 1); // dataAtomVersion
                reader.ReadBytes(this.DataStream, 3); // dataAtomFlags
                reader.ReadBytes(this.DataStream, 2); // country
                reader.ReadBytes(this.DataStream, 2); // language
                // 16 is the data atom's 4-byte size, 4-byte type and the 8 bytes just skipped, so
                // the rest is the value: DataSize 26 leaves a 10-byte value. A size of zero or
                // less, or one larger than the bytes left in the stream, gives an empty string.
                var valueSize = movAtom.DataSize - 16;
                var value = valueSize > 0 && valueSize <= this.DataStream.Length - this.DataStream.Position
                    ? reader.ReadString(this.DataStream, valueSize)
                    : string.Empty;
                // The item's four-character type is turned back into its four bytes and read as a
                // big-endian integer; reversing on little-endian machines keeps the first byte
                // most significant. Example: bytes 00 00 00 02 give id 2, pairing the item with
                // the second key.
                var inBytes = Encoding.ASCII.GetBytes(movAtom.Type);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(inBytes);
                var id = BitConverter.ToInt32(inBytes, 0);
                // Add throws ArgumentException if two items decode to the same id.
                tagsIDValue.Add(id, value);
            }

            // Pairing runs only after both maps are complete, so the order of entries in keys and
            // ilst does not matter.
            AddMetadataInformationFromStream(keysIDKeyValue, tagsIDValue);
            this.DataStream.Position = this.DataStream.Length;
        }

        /// <summary>
        /// For each key index that has a value, the key name is hashed with FNV-1a and the hash
        /// picks the property setter that receives the value. Keys with no matching item, and names
        /// whose hash matches no case, are skipped without error.
        /// </summary>
        private void AddMetadataInformationFromStream(Dictionary<int, Tuple<string, string>> keyIDinfo,
            Dictionary<int, string> tagIDvalues)
        {
            // A null map for either argument returns without setting anything.
            if (keyIDinfo is null || tagIDvalues is null)
            {
                return;
            }
            foreach (var info in keyIDinfo)
            {
                // The lookup uses the key's one-based index, which is the id decoded from the item
                // type in InitDescription.
                if (!tagIDvalues.TryGetValue(info.Key, out var tagID))
                {
                    continue;
                }
                // Only the name part of the key is hashed; its namespace is ignored.
                var key = info.Value.Item2;
                // Each setter overwrites its value, so if two key names reach the same setter, the
                // one processed later wins.
                switch (FnvHash.ComputeFnv1a(key))
                {
                    case 49299472:
                    {
                        SetTitle(tagID);
                        break;
                    }
                    case 3757379851:
                    {
                        SetComment(tagID);
                        break;
                    }
                    case 3253168553:
                    {
                        SetArtist(tagID);
                        break;
                    }
                    case 476740261:
                    {
                        SetGenre(tagID);
                        break;
                    }
                    case 2955630385:
                    {
                        SetAuthor(tagID);
                        break;
                    }
                    case 3237009813:
                    {
                        SetAlbum(tagID);
                        break;
                    }
                    case 2371217688:
                    {
                        SetProducer(tagID);
                        break;
                    }
                    case 1652758795:
                    {
                        SetYear(tagID);
                        break;
                    }
                    case 3933069890:
                    {
                        SetKeywords(tagID);
                        break;
                    }
                    case 301656584:
                    {
                        SetInformation(tagID);
                        break;
                    }
                    case 3403510904:
                    {
                        SetDescription(tagID);
                        break;
                    }
                    case 3500762886:
                    {
                        SetDirector(tagID);
                        break;
                    }
                    case 3847852527:
                    {
                        SetCopyright(tagID);
                        break;
                    }
                    case 2147825670:
                    {
                        SetPublisher(tagID);
                        break;
                    }
                    case 1709979128:
                    {
                        SetUserRatings(tagID);
                        break;
                    }
                    case 3432415475:
                    {
                        SetUsers(tagID);
                        break;
                    }
                    case 799334537:
                    {
                        SetLocationBody(tagID);
                        break;
                    }
                    case 1137021187:
                    {
                        SetCreationDate(tagID);
                        break;
                    }
                    case 635932654:
                    {
                        SetArtwork(tagID);
                        break;
                    }
                    case 1970247643:
                    {
                        SetLocationFacing(tagID);
                        break;
                    }
                    case 1757139267:
                    {
                        SetLocationMotion(tagID);
                        break;
                    }
                    case 3972355493:
                    {
                        SetLocationRole(tagID);
                        break;
                    }
                    case 2720270673:
                    {
                        SetLocationNote(tagID);
                        break;
                    }
                    case 2173297333:
                    {
                        SetLocationDate(tagID);
                        break;
                    }
                    case 4078810663:
                    {
                        SetSoftware(tagID);
                        break;
                    }
                    case 75711570:
                    {
                        SetLocationName(tagID);
                        break;
                    }
                }
            }
        }

        #region Properties
        /// <summary>
        /// Gets director of the MOV document.<br/>
        /// </summary>
        public string Director => GetValue(ResourceStrings.Text01).ToClass<string>();

        /// <summary>
        /// Each property pairs a public getter with an internal setter over the same
        /// resource-string key, so only code in this assembly writes these values.
        /// </summary>
        internal void SetDirector(string value) => SetValue(ResourceStrings.Text01, (object)value);

        /// <summary>
        /// Gets description of the MOV document.<br/>
        /// </summary>
        public string Description => GetValue(ResourceStrings.Text02).ToClass<string>();

        internal void SetDescription(string value) => SetValue(ResourceStrings.Text02, (object)value);

        /// <summary>
        /// Gets location motion of the MOV document.<br/>
        /// </summary>
        public string LocationMotion => GetValue(ResourceStrings.Text03).ToClass<string>();

        internal void SetLocationMotion(string value) => SetValue(ResourceStrings.Text03, (object)value);

        /// <summary>
        /// Gets location facing of the MOV document.<br/>
        /// </summary>
        public string LocationFacing => GetValue(ResourceStrings.Text04).ToClass<string>();

        internal void SetLocationFacing(string value) => SetValue(ResourceStrings.Text04, (object)value);

        /// <summary>
        /// Gets location date of the MOV document.<br/>
        /// </summary>
        public string LocationDate => GetValue(ResourceStrings.Text05).ToClass<string>();

        internal void SetLocationDate(string value) => SetValue(ResourceStrings.Text05, (object)value);

        /// <summary>
        /// Gets location role of the MOV document.<br/>
        /// </summary>
        public string LocationRole => GetValue(ResourceStrings.Text06).ToClass<string>();

        internal void SetLocationRole(string value) => SetValue(ResourceStrings.Text06, (object)value);

        /// <summary>
        /// Gets location note of the MOV document.<br/>
        /// </summary>
        public string LocationNote => GetValue(ResourceStrings.Text07).ToClass<string>();

        internal void SetLocationNote(string value) => SetValue(ResourceStrings.Text07, (object)value);

        /// <summary>
        /// Gets location body of the MOV document.<br/>
        /// </summary>
        public string LocationBody => GetValue(ResourceStrings.Text08).ToClass<string>();

        internal void SetLocationBody(string value) => SetValue(ResourceStrings.Text08, (object)value);

        /// <summary>
        /// Gets location name of the MOV document.<br/>
        /// </summary>
        public string LocationName => GetValue(ResourceStrings.Text09).ToClass<string>();

        internal void SetLocationName(string value) => SetValue(ResourceStrings.Text09, (object)value);

        /// <summary>
        /// Gets user ratings of the MOV document.<br/>
        /// </summary>
        public string UserRatings => GetValue(ResourceStrings.Text10).ToClass<string>();

        internal void SetUserRatings(string value) => SetValue(ResourceStrings.Text10, (object)value);

        /// <summary>
        /// Gets users of the MOV document.<br/>
        /// </summary>
        public string Users => GetValue(ResourceStrings.Text11).ToClass<string>();

        internal void SetUsers(string value) => SetValue(ResourceStrings.Text11, (object)value);

        /// <summary>
        /// Gets year of the MOV document.<br/>
        /// </summary>
        public string Year => GetValue(ResourceStrings.Text12).ToClass<string>();

        internal void SetYear(string value) => SetValue(ResourceStrings.Text12, (object)value);

        /// <summary>
        /// Gets software of the MOV document.<br/>
        /// </summary>
        public string Software => GetValue(ResourceStrings.Text13).ToClass<string>();

        internal void SetSoftware(string value) => SetValue(ResourceStrings.Text13, (object)value);


        /// <summary>
        /// Gets producer of the MOV document.<br/>
        /// </summary>
        public string Producer => GetValue(ResourceStrings.Text14).ToClass<string>();

        internal void SetProducer(string value) => SetValue(ResourceStrings.Text14, (object)value);

        /// <summary>
        /// Gets album of the MOV document.<br/>
        /// </summary>
        public string Album => GetValue(ResourceStrings.Text15).ToClass<string>();

        internal void SetAlbum(string value) => SetValue(ResourceStrings.Text15, (object)value);

        /// <summary>
        /// Gets keywords of the MOV document.<br/>
        /// </summary>
        public string Keywords => GetValue(ResourceStrings.Text16).ToClass<string>();

        internal void SetKeywords(string value) => SetValue(ResourceStrings.Text16, (object)value);

        /// <summary>
        /// Gets information of the MOV document.<br/>
        /// </summary>
        public string Information => GetValue(ResourceStrings.Text17).ToClass<string>();

        internal void SetInformation(string value) => SetValue(ResourceStrings.Text17, (object)value);

        /// <summary>
        /// Gets genre of the MOV document.<br/>
        /// </summary>
        public string Genre => GetValue(ResourceStrings.Text18).ToClass<string>();

        internal void SetGenre(string value) => SetValue(ResourceStrings.Text18, (object)value);

        /// <summary>
        /// Gets title of the MOV document.<br/>
        /// </summary>
        public string Title => GetValue(ResourceStrings.Text19).ToClass<string>();

        /// <summary>
        /// Like every string setter here, it receives the raw text read from the ilst data atom,
        /// with no trimming or conversion, so CreationDate and Year also stay as text.
        /// </summary>
        internal void SetTitle(string value) => SetValue(ResourceStrings.Text19, (object)value);

        /// <summary>
        /// Gets creation date of the MOV document.<br/>
        /// </summary>
        public string CreationDate => GetValue(ResourceStrings.Text20).ToClass<string>();

        internal void SetCreationDate(string value) => SetValue(ResourceStrings.Text20, (object)value);

        /// <summary>
        /// Gets copyright of the MOV document.<br/>
        /// </summary>
        public string Copyright => GetValue(ResourceStrings.Text21).ToClass<string>();

        internal void SetCopyright(string value) => SetValue(ResourceStrings.Text21, (object)value);

        /// <summary>
        /// Gets comment of the MOV document.<br/>
        /// </summary>
        public string Comment => GetValue(ResourceStrings.Text22).ToClass<string>();

        internal void SetComment(string value) => SetValue(ResourceStrings.Text22, (object)value);

        /// <summary>
        /// Gets author of the MOV document.<br/>
        /// </summary>
        public string Author => GetValue(ResourceStrings.Text23).ToClass<string>();

        internal void SetAuthor(string value) => SetValue(ResourceStrings.Text23, (object)value);

        /// <summary>
        /// Gets artwork of the MOV document.<br/>
        /// </summary>
        public string Artwork => GetValue(ResourceStrings.Text24).ToClass<string>();

        internal void SetArtwork(string value) => SetValue(ResourceStrings.Text24, (object)value);

        /// <summary>
        /// Gets artist of the MOV document.<br/>
        /// </summary>
        public string Artist => GetValue(ResourceStrings.Text25).ToClass<string>();

        internal void SetArtist(string value) => SetValue(ResourceStrings.Text25, (object)value);
        /// <summary>
        /// Gets publisher of the MOV document.<br/>
        /// </summary>
        public string Publisher => GetValue(ResourceStrings.Text26).ToClass<string>();

        /// <summary>
        /// Reached from the switch like the other string setters; a value is set only when its key
        /// name and a matching ilst item are both present.
        /// </summary>
        internal void SetPublisher(string value) => SetValue(ResourceStrings.Text26, (object)value);
        
        /// <summary>
        /// Gets or sets movie creation time of the MOV document.<br/>
        /// </summary>
        public DateTime? MovieCreationTime
        {
            // The stored object is read back as a nullable DateTime; InitDateInfo stores null when
            // the header field is zero.
            get => GetValue(nameof(MovieCreationTime)).ToStruct<DateTime>();
            // Public, unlike the string properties, so callers can overwrite the time read from
            // the header.
            set => SetValue(nameof(MovieCreationTime), (object)value);
        }

        /// <summary>
        /// Gets or sets movie modification time of the MOV document.<br/>
        /// </summary>
        public DateTime? MovieModificationTime
        {
            // Holds the second time field of mvhd, decoded from the same reference date and null
            // on zero.
            get => GetValue(nameof(MovieModificationTime)).ToStruct<DateTime>();
            set => SetValue(nameof(MovieModificationTime), (object)value);
        }

        /// <summary>
        /// Gets movie duration of the MOV document.<br/>
        /// </summary>
        public uint MovieDuration => (uint)GetValue(nameof(MovieDuration)).ToStruct<long>(0L);

        /// <summary>
        /// Holds whole seconds computed by InitDateInfo and is set only when the header's time
        /// scale is nonzero.
        /// </summary>
        internal void SetMovieDuration(uint value) => SetValue(nameof(MovieDuration), (object)value);

        /// <summary>
        /// Gets atoms of the MOV document.<br/>
        /// </summary>
        public MovAtom[] Atoms => GetValue(nameof(Atoms)).ToArray<MovAtom>();
        #endregion
    }
}
