/*
 * Static factory helpers that create XML readers and writers over streams, file paths and archive
 * entries, plus a check that guesses a stream's text encoding. Writers for archive entries and
 * plain streams use UTF-8 without a byte order mark and take a flag for escaping invalid
 * characters. Archive-entry readers take a flag for decoding names. DetectEncoding reads the first
 * characters and returns the encoding named in an XML declaration, UTF-16 for interleaved zero
 * characters, or UTF-8 otherwise.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;

internal sealed class EncodingDetector2
{
    private EncodingDetector2()
    {
    }

    public static XmlStreamWriter CreateWriter( Stream s, Encoding enc)
    {
      StreamWriter _swVis = new StreamWriter( s, enc);
      // NewLine is set from the string table before the XML writer wraps the StreamWriter.
      _swVis.NewLine = StringTable.GetString2(-231431176);
      XmlStreamWriter _xwVISValidator = new XmlStreamWriter( _swVis);
      return _xwVISValidator;
    }

    public static PullParser CreateWriterFromPath( string url, Hashtable map)
    {
      PullParser _XmlUtil = new PullParser( url, false);
      return _XmlUtil;
    }
    
    /// <summary>
    /// Makes a node reader.
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static PullParser CreateStreamReader( Stream s)
    {
      PullParser _nr = new PullParser( s);
      return _nr;
    }

    public static PullParser CreateFileReader( string url, bool filename)
    {
      PullParser _d = new PullParser( url, filename);
      return _d;
    }
        
    /// <summary>
    /// Create node reader
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="filename"></param>
    /// <param name="n"></param>
    public static PullParser OpenEntryReader( DocumentPart stream, string filename, bool n)
    {
      ContentSource _item = stream.GetEntry( filename);
      if ( _item == null )
      {
        // Returns null when the archive has no entry with that name, so callers must check.
        return null;
      }
      Stream _ms = stream.OpenEntry( _item);
      PullParser _XmlUtil = new PullParser( _ms);
      if ( _XmlUtil != null )
      {
        _XmlUtil.SetDecodeNames( n);
      }
      return _XmlUtil;
    }

    public static XmlStreamWriter CreateEntryWriter( string filename, ArchiveOutputStream s, bool n)
    {
      // The entry is created and stamped with the current time before the writer is built on the
      // archive stream s.
      ContentSource _item = s.CreateEntry( filename);
      _item.SetModifiedTime( DateTime.Now);
      XmlStreamWriter _writer = new XmlStreamWriter( s, new System.Text.UTF8Encoding( false), false );
      _writer.SetEscapeInvalidChars( n);
      return _writer;
    }

    public static XmlStreamWriter CreateStreamWriter( Stream stream, bool binaryFile)
    {
      XmlStreamWriter _xwVISValidator = new XmlStreamWriter( stream, new System.Text.UTF8Encoding( false), false );
      _xwVISValidator.SetEscapeInvalidChars( binaryFile);
      return _xwVISValidator;
    }

    internal static Encoding DetectEncoding( Stream stream)
    {
      // The StreamReader reads ahead from stream, so the stream's position moves past the
      // characters examined.
      StreamReader sr = new StreamReader( stream);
      // Up to 60 characters are checked. On an empty stream the array stays all zero characters,
      // which falls through to UTF-8.
      char[] content = new char[ 60];
      int len = sr.Read( content, 0, content.Length);
      if ( content[ 0] == '<' && content[ 1] == '?')
      {
        string headLine = new string( content, 0, len);
        string seperator = StringTable.GetString2(-231303812);
        int pos = headLine.IndexOf( seperator);
        int _pos = headLine.IndexOf( StringTable.GetString2(-231303859));
        // The quoted value after the first marker string is taken as the encoding name; a closing
        // double quote must follow within the characters read.
        if ( pos != -1)
        {
          pos += seperator.Length;
          int end = headLine.IndexOf( '"', pos);
          string qq = new string( content, pos, end - pos);
          // Encoding.GetEncoding throws ArgumentException for a name it does not know.
          return Encoding.GetEncoding( qq);
        }
        else if ( _pos != -1)
        {
          // Single-quoted form; the start index is advanced by the length of seperator.
          _pos += seperator.Length;
          int _end = headLine.IndexOf( '\'', _pos);
          string _qq = new string( content, _pos, _end - _pos);
          return Encoding.GetEncoding( _qq);
        }
        else
        {
          // A declaration with neither marker defaults to UTF-8.
          return Encoding.UTF8;
        }
      }
      else if ( content[ 0] != 0 && content[ 1]== 0 && content[ 3]== 0 && content[ 5] == 0)
      {
        // Zero characters at positions 1, 3 and 5 match UTF-16 little-endian text without a byte
        // order mark read as UTF-8. For example, the bytes 3C 00 3F 00 78 00 decode to '<', zero,
        // '?', zero, 'x', zero.
        return Encoding.Unicode;
      }
      else
      {
        return Encoding.UTF8;
      }
    }
}
