/*
 * Parses a torrent file's nested dictionaries, lists, integers and length-prefixed byte strings
 * from the active stream, exposes selected entries as a TorrentPackage, and writes edited entries
 * back. ReadValue reads one type character and dispatches to ReadDictionary, ReadList, ReadInteger
 * or ReadByteString, which call ReadValue again for nested entries. The root dictionary is parsed
 * once and cached, so ReadTorrent, GetSharedFiles and WriteTorrent share one tree, and
 * WriteTorrent edits that tree in place before serializing it. The parser often reads a character
 * and then steps back, so the stream must be seekable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Peer2Peer;

/// <summary>
/// Reads and writes metadata of torrent files.
/// </summary>
internal sealed class TorrentMetadataHandler : BinaryStreamBase
{
    /// <summary>
    /// Filled on first use by GetRootDictionary and never cleared, so edits made by WriteTorrent
    /// stay visible to later reads on the same instance.
    /// </summary>
    private TorrentDictionary rootDictionary;
    /// <summary>
    /// Zero point, in UTC, for FromUnixTime and ToUnixTime.
    /// </summary>
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Determines if the file is a torrent file.
    /// </summary>
    public bool IsTorrentFile()
    {
        // Only a quick check: the opening marker, the first key and the last byte. The body
        // between them is not parsed.
        this.ActiveStream().Seek(0, SeekOrigin.Begin);
        if (this.ReadChar() != StringTable.GetTagName(-510298909))
        {
            return false;
        }

        // The key right after the opening marker must equal Key01. A well-formed file whose first
        // key is different fails this check.
        var key = this.ReadByteString();
        if (!KeyBindings.Key01.Equals(key))
        {
            return false;
        }

        this.ActiveStream().Seek(-1, SeekOrigin.End);
        if (this.ReadChar() != StringTable.GetTagName(-510298901))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns metadata package.
    /// </summary>
    public TorrentPackage ReadTorrent()
    {
        // Key01, Key02, Key06 and Key07 are treated as required. They are indexed and cast without
        // a ContainsKey check, unlike the optional Key05, Key03 and Key04 below.
        var data = this.GetRootDictionary();
        var package = new TorrentPackage(this.GetSharedFiles());
        package.Announce = ((ByteString)data[KeyBindings.Key01]).GetText();
        var info = (TorrentDictionary)data[KeyBindings.Key02];
        package.SetPieceLength(((LongMetadataValue)info[KeyBindings.Key06]).GetStoredValue());
        package.SetPieces(((ByteString)info[KeyBindings.Key07]).ToBytes());

        if (data.ContainsKey(KeyBindings.Key05))
        {
            package.CreatedBy = ((ByteString)data[KeyBindings.Key05]).GetText();
        }
        if (data.ContainsKey(KeyBindings.Key03))
        {
            package.Comment = ((ByteString)data[KeyBindings.Key03]).GetText();
        }
        // The stored value counts seconds from the epoch. For example, 86400 becomes 1970-01-02
        // 00:00 UTC.
        if (data.ContainsKey(KeyBindings.Key04))
        {
            package.CreationDate = FromUnixTime(((LongMetadataValue)data[KeyBindings.Key04]).GetStoredValue());
        }

        package.ResetStore();
        return package;
    }

    /// <summary>
    /// Saves metadata to the stream.
    /// </summary>
    /// <param name="package">The metadata package.</param>
    /// <param name="newStream">The output stream.</param>
    public void WriteTorrent(TorrentPackage package, Stream newStream)
    {
        var data = this.GetRootDictionary();

        // Only the default keys are synced from the package. All other entries in the cached
        // dictionary are written back unchanged.
        foreach (var key in KeyBindings.GetDefaultKeys())
        {
            var metadataProperty = package[key.GetText()];
            if (metadataProperty == null)
            {
                data.Remove(key);
            }
            else
            {
                ComparableBase convertedProperty = null;
                switch (metadataProperty.Value.Type)
                {
                    case MetadataPropertyType.String:
                        string stringValue = metadataProperty.Value.ToClass<string>();
                        // An empty or null string counts as absent, so the entry is removed rather
                        // than written as an empty byte string.
                        convertedProperty = string.IsNullOrEmpty(stringValue) ? null : new ByteString(stringValue);
                        break;
                    case MetadataPropertyType.DateTime:
                        DateTime? dateTimeValue = metadataProperty.Value.ToStruct<DateTime>();
                        convertedProperty = dateTimeValue.HasValue ? new LongMetadataValue(ToUnixTime(dateTimeValue.Value)) : null;
                        break;
                    default:
                        // Any other property type throws before newStream is touched. Keys handled
                        // earlier in this loop have already been changed in the cached dictionary.
                        throw new InvalidOperationException(StringTable.GetTagName(-510298928));
                }

                if (convertedProperty != null)
                {
                    data[key] = convertedProperty;
                }
                else if (data.ContainsKey(key))
                {
                    data.Remove(key);
                }
            }
        }

        // Truncates the output and writes the whole dictionary, so newStream must be writable and
        // support SetLength.
        newStream.SetLength(0);
        data.WriteTo(newStream);
    }

    private TorrentSharedFilePackage[] GetSharedFiles()
    {
        var files = new System.Collections.Generic.List<TorrentSharedFilePackage>();
        var info = (TorrentDictionary)this.GetRootDictionary()[KeyBindings.Key02];

        // Without Key11, the info dictionary describes one file by its Key08 name and Key09 value.
        // With Key11, that entry is a list of dictionaries, each holding a Key09 value and a Key12
        // list of path components.
        if (!info.ContainsKey(KeyBindings.Key11))
        {
            // Single shared file.
            var fileName = ((ByteString)info[KeyBindings.Key08]).GetText();
            var fileLength = ((LongMetadataValue)info[KeyBindings.Key09]).GetStoredValue();
            var file = new TorrentSharedFilePackage(fileName, fileLength);
            files.Add(file);
        }
        else
        {
            // Multiple shared files.
            var multiFile = (TorrentList)info[KeyBindings.Key11];
            for (int i = 0; i < multiFile.Count; i++)
            {
                var innerFile = (TorrentDictionary)multiFile[i];
                // Named id, but it holds the Key09 value. It is passed in the same position as
                // fileLength in the single-file branch.
                long id = ((LongMetadataValue)innerFile[KeyBindings.Key09]).GetStoredValue();

                // Each path starts with the info dictionary's Key08 text, followed by each
                // component after a separator. With Key08 "album" and components ["cd1","a.mp3"],
                // the result on a '/' platform is "album/cd1/a.mp3".
                var fileNameBuilder = new StringBuilder(((ByteString)info[KeyBindings.Key08]).GetText());
                var fileNameComponents = (TorrentList)innerFile[KeyBindings.Key12];
                for (int l = 0; l < fileNameComponents.Count; l++)
                {
                    var component = fileNameComponents[l];
                    fileNameBuilder.Append(Path.DirectorySeparatorChar);
                    fileNameBuilder.Append(((ByteString)component).GetText());
                }

                var file = new TorrentSharedFilePackage(fileNameBuilder.ToString(), id);
                files.Add(file);
            }
        }

        return files.ToArray();
    }

    private TorrentDictionary GetRootDictionary()
    {
        if (this.rootDictionary == null)
        {
            this.rootDictionary = this.ReadRootDictionary();
        }
        return this.rootDictionary;
    }

    private TorrentDictionary ReadRootDictionary()
    {
        // Always rewinds first, so this works no matter where an earlier IsTorrentFile call left
        // the stream.
        this.ActiveStream().Seek(0, SeekOrigin.Begin);
        if (this.ReadChar() != StringTable.GetTagName(-510298909))
        {
            throw new InvalidFormatException(StringTable.GetTagName(-510298959));
        }

        return this.ReadDictionary();
    }

    private ComparableBase ReadValue()
    {
        var type = this.ReadChar();

        // Dispatches on one type character. A digit instead begins a byte string's length prefix,
        // so StepBack returns it for ReadByteString to read in full.
        if (type == StringTable.GetTagName(-510298909))
        {
            return this.ReadDictionary();
        }
        else if (type == StringTable.GetTagName(-510298885))
        {
            return this.ReadList();
        }
        else if (type == StringTable.GetTagName(-510298893))
        {
            return this.ReadInteger();
        }
        else if (this.IsNumber(type))
        {
            this.StepBack();
            return this.ReadByteString();
        }
        else
        {
            throw new InvalidFormatException(StringTable.GetTagName(-510299034));
        }
    }

    private TorrentList ReadList()
    {
        var l = new TorrentList();

        bool isEndOfList = false;
        while (!isEndOfList)
        {
            // Reads one character to test for the end marker. Otherwise it steps back so ReadValue
            // sees the element's type character. Nesting depth is bounded only by recursion.
            if (this.ReadChar() == StringTable.GetTagName(-510298901))
            {
                isEndOfList = true;
            }
            else
            {
                this.StepBack();
                var property = this.ReadValue();
                l.Add(property);
            }
        }

        return l;
    }

    private TorrentDictionary ReadDictionary()
    {
        var l = new TorrentDictionary();

        bool isEndOfList = false;
        while (!isEndOfList)
        {
            if (this.ReadChar() == StringTable.GetTagName(-510298901))
            {
                isEndOfList = true;
            }
            else
            {
                this.StepBack();
                // Dictionary keys are always read as byte strings, while values may be of any
                // type.
                var key = this.ReadByteString();
                var value = this.ReadValue();
                l.Add(key, value);
            }
        }

        return l;
    }

    private ByteString ReadByteString()
    {
        // Reads the length prefix up to the separator. A zero or negative length, such as "-5",
        // returns an empty string and consumes no data bytes.
        long length = this.ReadNumberUntil(StringTable.GetTagName(-510298941));
        if (length <= 0)
        {
            return ByteString.Empty();
        }

        var stream = this.ActiveStream();
        // Rejects lengths past int range or past the remaining bytes. For example, at position 100
        // of a 120-byte stream, a length of 30 throws.
        if (length > int.MaxValue || length > stream.Length - stream.Position)
        {
            throw new InvalidFormatException(StringTable.GetTagName(-510299042));
        }

        return new ByteString(this.GetConverter().ReadBytes(stream, (int)length));
    }

    private LongMetadataValue ReadInteger()
    {
        // An integer runs up to the same end marker that closes lists and dictionaries.
        return new LongMetadataValue(this.ReadNumberUntil(StringTable.GetTagName(-510298901)));
    }

    /// <summary>
    /// Collects characters until the terminator, then parses them. No characters, non-digits or a
    /// value outside the long range all throw InvalidFormatException. "-42" gives -42.
    /// </summary>
    private long ReadNumberUntil(string terminator)
    {
        var charsBuilder = new StringBuilder();

        bool isTerminatorReached = false;
        string ch;
        do
        {
            ch = this.ReadChar();
            if (ch != terminator)
            {
                charsBuilder.Append(ch);
            }
            else
            {
                isTerminatorReached = true;
            }
        } while (!isTerminatorReached);

        long intValue;
        if (!this.TryParseInt64(charsBuilder.ToString(), out intValue))
        {
            throw new InvalidFormatException(StringTable.GetTagName(-510299042));
        }

        return intValue;
    }

    private string ReadChar()
    {
        return this.GetConverter().ReadString(this.ActiveStream(), 1);
    }

    private void StepBack()
    {
        // Seeks back one position so the character just consumed by ReadChar is read again by the
        // next step.
        this.ActiveStream().Seek(-1, SeekOrigin.Current);
    }

    private bool TryParseInt64(string value, out long result)
    {
        return long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result);
    }

    /// <summary>
    /// Applied to one character, this succeeds only for the digits 0 to 9, since a lone sign or
    /// whitespace has no digits to parse.
    /// </summary>
    private bool IsNumber(string key)
    {
        long intValue;
        return this.TryParseInt64(key, out intValue);
    }

    /// <summary>
    /// Converts a 64-bit signed integer to a DateTime.
    /// </summary>
    /// <param name="value">A 64-bit signed integer that represents the number of seconds since (00:00:00), January 1 1970 GMT.</param>
    /// <returns>The System.DateTime that represents the number of seconds since (00:00:00), January 1 1970 GMT.</returns>
    public static DateTime FromUnixTime(long value)
    {
        // 0 gives the epoch. AddSeconds throws ArgumentOutOfRangeException when the result falls
        // outside the DateTime range.
        return UnixEpoch.AddSeconds(value);
    }

    /// <summary>
    /// Converts a DateTime to a 64-bit signed integer.
    /// </summary>
    /// <param name="value">A System.DateTime.</param>
    /// <returns>A 64-bit signed integer that represents the System.DateTime.</returns>
    public static long ToUnixTime(DateTime value)
    {
        // Subtracts the epoch without converting value to UTC, so its Kind is ignored.
        // Convert.ToInt64 rounds to the nearest even number, so 1.5 seconds becomes 2 and 2.5
        // seconds also becomes 2.
        return Convert.ToInt64((value - UnixEpoch).TotalSeconds);
    }
}
