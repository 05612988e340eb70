/*
 * Tokenizes a text stream of whitespace-separated tokens and routes recognised keywords to a
 * rule-set handler and to abstract hooks that subclasses implement. Parse remembers the previous
 * token, because it supplies each keyword's count or resource name, and dispatches first on token
 * length, then on exact text. Each Read* helper consumes a counted block of angle-bracketed hex
 * codes and values, passes them to the handler, its parser cache or the hooks, and then discards
 * tokens up to the block's terminator. Parsing a named resource runs a nested Parse with
 * SkipContent set, so the nested pass does not finalize the handler.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

internal abstract class RtfParserBase
{
   /// <summary>
   /// Receives every rule, mapping, description and font descriptor produced while parsing.
   /// </summary>
   protected RuleSetBase Handler;
   /// <summary>
   /// FontName, FontEncoding and FontSize are filled by ReadFontEntry and persist across entries,
   /// so an entry that omits one keeps the earlier value.
   /// </summary>
   protected string FontName;
   protected string FontEncoding;
   protected int FontSize;
   /// <summary>
   /// True while a resource is parsed via ParseResource; it suppresses some handler updates and the
   /// final reset.
   /// </summary>
   protected bool SkipContent;
   /// <summary>
   /// Both character sets are tested with PdfUtility.ContainsChar against the next character in the
   /// stream.
   /// </summary>
   protected static string WhitespaceChars = StringDecoder2.GetString(1581184518);
   protected static string TerminatorChars = StringDecoder2.GetString(1581184532);
   /// <summary>
   /// Hooks called by the block readers; subclasses decide how each code and value is stored.
   /// </summary>
   protected abstract void ApplyTextEntry(StreamReader reader,int count,string terminator);
   protected abstract void AddMapping(uint code,int value);
   protected abstract void AddCodeValue(uint code,int value);
   protected abstract void SetMapping(uint code,int value);
   protected abstract void SetMapping(uint code,string value);
   protected RtfParserBase(RuleSetBase handler)
   {
      Handler=handler;
   }
   public void Parse(Stream stream)
   {
      // The reader is disposed in the finally block, which also closes the underlying stream.
      StreamReader streamReader = new StreamReader(stream);
      try
      {
         // The handler's parser is compacted before reading and reset at the end of a top-level
         // parse.
         this.Handler.BuildParser().Compact();
         string previous = string.Empty;
         // A one-element char array holds '\0', so Trim strips only NUL characters from each
         // token.
         char[] trimChars = new char[1];
         while (!PdfUtility.AtEndOfStream(streamReader))
         {
            // ReadToken returns an empty string rather than null at the end, so empty tokens still
            // reach the switch and become the previous token.
            string token = this.ReadToken(streamReader).Trim(trimChars);
            if (token != null)
            {
               int count;
               switch (token.Length)
               {
                  // Dispatch is by length first and then by exact string, so a token of any other
                  // length is only remembered as the previous token.
                  case 6:
                     if (token == StringDecoder2.GetString(1581184757))
                     {
                        string value = this.ReadToken(streamReader);
                        if (value != null && value != string.Empty && !SkipContent)
                        {
                           // The next token must parse as an integer; the handler becomes active
                           // only when that value is 0, and the call is skipped while SkipContent
                           // is set.
                           this.Handler.SetIsActive(int.Parse(value) == 0);
                           break;
                        }
                        break;
                     }
                     break;
                  case 7:
                     if (token == StringDecoder2.GetString(1581184743))
                     {
                        SkipContent = true;
                        try
                        {
                           // The previous token names the resource, with surrounding whitespace
                           // and leading '/' removed. SkipContent is reset in the finally block
                           // even when the nested parse throws.
                           this.ParseResource(previous.Trim().TrimStart('/'));
                           break;
                        }
                        finally
                        {
                           SkipContent = false;
                        }
                     }
                     break;
                  case 9:
                     if (token == StringDecoder2.GetString(1581184648))
                     {
                        if (SkipContent)
                           break;
                        StringBuilder stringBuilder = this.ReadWord(streamReader);
                        // The word's first character is dropped before it is stored as the
                        // description.
                        stringBuilder.Remove(0, 1);
                        this.Handler.SetDescription(stringBuilder.ToString());
                        break;
                     }
                     break;
                  case 11:
                     if (token == StringDecoder2.GetString(1580232792))
                     {
                        // Counted blocks take their entry count from the token just before the
                        // keyword, and int.Parse throws if that token is not a number.
                        count = int.Parse(previous);
                        this.ReadNamedCodes(streamReader, count, StringDecoder2.GetString(1580668463));
                        break;
                     }
                     break;
                  case 12:
                     // For twelve-character tokens the sixth character picks which of the two
                     // keywords to test.
                     switch (token[5])
                     {
                        case 'b':
                           if (token == StringDecoder2.GetString(1580232810))
                           {
                              count = int.Parse(previous);
                              this.ApplyTextEntry(streamReader, count, StringDecoder2.GetString(1580220449));
                              break;
                           }
                           break;
                        case 'c':
                           if (token == StringDecoder2.GetString(1580232823))
                           {
                              count = int.Parse(previous);
                              this.ReadCodeValues(streamReader, count, StringDecoder2.GetString(1580220464));
                              break;
                           }
                           break;
                     }
                     break;
                  case 13:
                     if (token == StringDecoder2.GetString(1580232704))
                     {
                        count = int.Parse(previous);
                        this.ReadCodeMappings(streamReader, count, StringDecoder2.GetString(1580220611));
                        break;
                     }
                     break;
                  case 14:
                     if (token == StringDecoder2.GetString(1580668761) && !SkipContent)
                     {
                        this.ReadFontEntry(streamReader);
                        break;
                     }
                     break;
                  case 15:
                     if (token == StringDecoder2.GetString(1581184729))
                     {
                        count = int.Parse(previous);
                        this.ReadSingleValues(streamReader, count, StringDecoder2.GetString(1581184679));
                        break;
                     }
                     break;
                  case 16:
                     switch (token[0])
                     {
                        case '%':
                           if (token == StringDecoder2.GetString(1581184560))
                           {
                              // The description is taken only when the following token matches;
                              // the token after that has its parentheses trimmed.
                              if (this.ReadToken(streamReader) == StringDecoder2.GetString(1580233263))
                              {
                                 string description = this.ReadToken(streamReader);
                                 this.Handler.SetDescription(description.Trim('(', ')'));
                                 break;
                              }
                              break;
                           }
                           break;
                        case 'b':
                           if (token == StringDecoder2.GetString(1581184555))
                           {
                              this.ReadRangeValues(streamReader, int.Parse(previous), StringDecoder2.GetString(1581184664));
                              break;
                           }
                           break;
                     }
                     break;
                  case 17:
                     break;
                  case 18:
                     break;
                  case 19:
                     if (token == StringDecoder2.GetString(1580232748))
                     {
                        count = int.Parse(previous);
                        this.ReadByteRangePairs(streamReader, count, StringDecoder2.GetString(1580668821));
                        break;
                     }
                     break;
               }
               previous = token;
            }
         }
         if (!SkipContent)
         {
            this.Handler.BuildParser().Reset();
            this.Handler.ResolveMode();
         }
      }
      catch (Exception ex)
      {
         // A failure at the end of the stream is wrapped as EndOfStreamException with the original
         // error as its inner exception; other failures are rethrown unchanged.
         if (PdfUtility.AtEndOfStream(streamReader))
            throw new EndOfStreamException(StringDecoder2.GetString(1581184691), ex);
         throw;
      }
      finally
      {
         streamReader.Dispose();
      }
   }
   /// <summary>
   /// Looks up the named resource through CMapFactory and parses it recursively, throwing
   /// ArgumentException when no stream is found.
   /// </summary>
   protected void ParseResource(string str)
   {
      using (Stream manifestResourceStream = CMapFactory.Instance().OpenResource(str))
      {
         if (manifestResourceStream == null)
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581183343), (object) str));
         this.Parse(manifestResourceStream);
      }
   }
   /// <summary>
   /// Each entry is a pair of hex strings of equal length, turned into byte arrays and added as a
   /// rule. For example, &lt;0000&gt; &lt;FFFF&gt; gives [00 00] and [FF FF]. An odd trailing digit
   /// is ignored because the length is halved.
   /// </summary>
   protected void ReadByteRangePairs(StreamReader reader,int count,string terminator)
   {
      for (int index1 = 0; index1 < count; ++index1)
      {
         string first = this.ReadDelimited(reader, '<', '>');
         string second = this.ReadDelimited(reader, '<', '>');
         if (first.Length != second.Length)
            throw new DraneZo.InvalidFileFormatException(StringDecoder2.GetString(1581183233));
         int length = first.Length / 2;
         byte[] firstBytes = new byte[length];
         byte[] secondBytes = new byte[length];
         for (int index2 = 0; index2 < length; ++index2)
         {
            firstBytes[index2] = Convert.ToByte(first.Substring(index2 * 2, 2), 16);
            secondBytes[index2] = Convert.ToByte(second.Substring(index2 * 2, 2), 16);
         }
         this.Handler.AddRule(firstBytes, secondBytes);
      }
   }
   /// <summary>
   /// Each entry is a low code, a high code and a starting value. Every code in the inclusive range
   /// gets consecutive values: &lt;20&gt; &lt;22&gt; 5 maps 0x20→5, 0x21→6 and 0x22→7.
   /// </summary>
   protected void ReadCodeMappings(StreamReader reader,int count,string terminator)
   {
      for (int index = 0; index < count; ++index)
      {
         string start = this.ReadDelimited(reader, '<', '>');
         string end = this.ReadDelimited(reader, '<', '>');
         uint first = uint.Parse(start, NumberStyles.HexNumber);
         uint last = uint.Parse(end, NumberStyles.HexNumber);
         this.SkipWhitespace(reader);
         int value = int.Parse(this.ReadToken(reader));
         // A ulong counter lets the loop end when last is uint.MaxValue; a uint counter would wrap
         // to zero and never exceed last.
         for (ulong code = first; code <= last; ++code)
         {
            this.AddMapping((uint) code, value++);
         }
      }
      // After the counted entries, tokens are discarded until the terminator or the end of the
      // stream.
      do
      {
         ;
      }
      while (this.ReadToken(reader) != terminator && !PdfUtility.AtEndOfStream(reader));
   }
   /// <summary>
   /// Each entry maps one hex code to a value, which is read as hex when it is in angle brackets
   /// and as a decimal token otherwise.
   /// </summary>
   protected void ReadCodeValues(StreamReader reader,int count,string terminator)
   {
      for (int index1 = 0; index1 < count; ++index1)
      {
         string s = this.ReadDelimited(reader, '<', '>');
         this.SkipWhitespace(reader);
         int value;
         if (reader.Peek() == '<')
            value = Convert.ToInt32(this.ReadDelimited(reader, '<', '>'), 16);
         else
            value = int.Parse(this.ReadToken(reader));
         uint code = uint.Parse(s, NumberStyles.HexNumber);
         this.AddCodeValue(code, value);
      }
      do
      {
         ;
      }
      while (this.ReadToken(reader) != terminator && !PdfUtility.AtEndOfStream(reader));
   }
   /// <summary>
   /// A bracketed target goes to the string overload of SetMapping and a decimal target to the int
   /// overload; any other token is consumed without creating a mapping.
   /// </summary>
   protected void ReadNamedCodes(StreamReader reader,int count,string terminator)
   {
      for (int index = 0; index < count; ++index)
      {
         string s = this.ReadDelimited(reader, '<', '>');
         this.SkipWhitespace(reader);
         if (reader.Peek() == '<')
         {
            string str = this.ReadDelimited(reader, '<', '>');
            this.SetMapping(uint.Parse(s, NumberStyles.HexNumber), str);
         }
         else
         {
            string str;
            int result;
            if (int.TryParse((str = this.ReadToken(reader)), out result))
               this.SetMapping(uint.Parse(s, NumberStyles.HexNumber), result);
         }
      }
      do
      {
         ;
      }
      while (this.ReadToken(reader) != terminator && !PdfUtility.AtEndOfStream(reader));
   }
   /// <summary>
   /// The first token gives how many closing keywords to wait for, or 1 if it is not a number. The
   /// descriptor is sent to the handler once that many closings are seen, or earlier if flag was
   /// set.
   /// </summary>
   protected void ReadFontEntry(StreamReader reader)
   {
      string first = this.ReadToken(reader);
      int remaining;
      if (!int.TryParse(first, out remaining))
         remaining = 1;
      string previous = string.Empty;
      bool flag = false;
      while (!PdfUtility.AtEndOfStream(reader))
      {
         string token = this.ReadToken(reader);
         if (token == StringDecoder2.GetString(1580471043))
         {
            --remaining;
            if (remaining == 0 || flag)
            {
               this.Handler.SetSource(new FontDescriptor6(this.FontName, this.FontEncoding, this.FontSize));
               break;
            }
         }
         else if (token == StringDecoder2.GetString(1580293224))
            this.FontName = this.ReadDelimited(reader, '(', ')');
         else if (token == StringDecoder2.GetString(1580293195))
            this.FontEncoding = this.ReadDelimited(reader, '(', ')');
         else if (token == StringDecoder2.GetString(1580293132))
            int.TryParse(this.ReadDigits(reader), out this.FontSize);
         else if (token == StringDecoder2.GetString(1580666656))
         {
            int number;
            // flag is set only when both the entry's first token and the token just before this
            // keyword are integers.
            if (int.TryParse(first, out number) && int.TryParse(previous, out number))
               flag = true;
         }
         previous = token;
      }
   }
   /// <summary>
   /// Unlike ReadCodeMappings, every code in the inclusive range gets the same value, and it is
   /// written straight into the handler's parser cache.
   /// </summary>
   protected void ReadRangeValues(StreamReader reader,int count,string terminator)
   {
      // The as cast gives null when the parser is not a CacheBase.
      CacheBase cache = this.Handler.BuildParser() as CacheBase;
      for (int index = 0; index < count; ++index)
      {
         string s1 = this.ReadDelimited(reader, '<', '>');
         string s2 = this.ReadDelimited(reader, '<', '>');
         uint first = uint.Parse(s1, NumberStyles.HexNumber);
         uint last = uint.Parse(s2, NumberStyles.HexNumber);
         this.SkipWhitespace(reader);
         int value = int.Parse(this.ReadToken(reader));
         for (uint code = first; code < last + 1U; ++code)
            cache.SetMapping(code, value);
      }
      do
      {
         ;
      }
      while (this.ReadToken(reader) != terminator && !PdfUtility.AtEndOfStream(reader));
   }
   /// <summary>
   /// Each entry sets a single code's value in the parser cache.
   /// </summary>
   protected void ReadSingleValues(StreamReader reader,int count,string terminator)
   {
      CacheBase cache = this.Handler.BuildParser() as CacheBase;
      for (int index = 0; index < count; ++index)
      {
         uint code = uint.Parse(this.ReadDelimited(reader, '<', '>'), NumberStyles.HexNumber);
         this.SkipWhitespace(reader);
         int metric = int.Parse(this.ReadToken(reader));
         cache.SetMapping(code, metric);
      }
      do
      {
         ;
      }
      while (this.ReadToken(reader) != terminator && !PdfUtility.AtEndOfStream(reader));
   }
   protected string ReadToken(StreamReader reader) => this.ReadWord(reader).ToString();
   /// <summary>
   /// A word that starts with '&lt;' runs to the next whitespace, so it keeps its '&gt;' and
   /// anything joined to it. Any other word also stops before a '&lt;': "abc&lt;01&gt;" reads as
   /// "abc" and then "&lt;01&gt;". Whitespace after the word is skipped.
   /// </summary>
   protected StringBuilder ReadWord(StreamReader reader)
   {
      StringBuilder stringBuilder = new StringBuilder();
      this.SkipWhitespace(reader);
      if (this.IsTagStart(reader))
      {
         while (!PdfUtility.AtEndOfStream(reader) && !this.IsWhitespace(reader))
            stringBuilder.Append((char) reader.Read());
         this.SkipWhitespace(reader);
      }
      else
      {
         while (!PdfUtility.AtEndOfStream(reader) && !this.IsWhitespace(reader) && !this.IsTagStart(reader))
            stringBuilder.Append((char) reader.Read());
         this.SkipWhitespace(reader);
      }
      return stringBuilder;
   }
   /// <summary>
   /// Works like ReadWord, but stops at terminator characters instead of whitespace, and then
   /// removes a trailing "def" through TrimNumericSuffix.
   /// </summary>
   protected StringBuilder ReadTextToken(StreamReader reader)
   {
      StringBuilder stringBuilder = new StringBuilder();
      this.SkipWhitespace(reader);
      if (this.IsTagStart(reader))
      {
         while (!PdfUtility.AtEndOfStream(reader) && !this.IsTerminator(reader, RtfParserBase.TerminatorChars))
            stringBuilder.Append((char) reader.Read());
         this.SkipWhitespace(reader);
         this.TrimNumericSuffix(stringBuilder);
      }
      else
      {
         while (!PdfUtility.AtEndOfStream(reader) && !this.IsTerminator(reader, RtfParserBase.TerminatorChars) && !this.IsTagStart(reader))
            stringBuilder.Append((char) reader.Read());
         this.SkipWhitespace(reader);
         this.TrimNumericSuffix(stringBuilder);
      }
      return stringBuilder;
   }
   /// <summary>
   /// Steps back over trailing whitespace characters. If the last three non-whitespace characters
   /// are "def", it removes them, any whitespace just before them, and everything after them. Text
   /// shorter than three such characters is left unchanged.
   /// </summary>
   protected void TrimNumericSuffix(StringBuilder str)
   {
      int index1 = str.Length - 1;
      for (; index1 > 0; --index1)
      {
         if (!PdfUtility.ContainsChar(RtfParserBase.WhitespaceChars, str[index1]))
            break;
      }
      if (index1 - 2 < 0)
         return;
      if (str[index1] != 'f' || str[index1 - 1] != 'e' || str[index1 - 2] != 'd')
         return;
      int index2 = index1 - 2;
      int index3 = index2 - 1;
      for (; index3 > 0; --index3)
      {
         if (!PdfUtility.ContainsChar(RtfParserBase.WhitespaceChars, str[index3]))
            break;
      }
      // If no whitespace precedes the 'd', the cut starts at the 'd'; otherwise it starts just
      // after the last non-whitespace character before it.
      int index4 = index3 == index2 - 1 ? index2 : index3 + 1;
      str.Remove(index4, str.Length - index4);
   }
   /// <summary>
   /// Skips to the opening character, then collects everything up to the closing character while
   /// dropping whitespace inside, so "&lt; 00 1F &gt;" yields "001F". The closing character is then
   /// consumed.
   /// </summary>
   protected string ReadDelimited(StreamReader sr,char start,char end)
   {
      for (; sr.Peek() != start && !PdfUtility.AtEndOfStream(sr); sr.Read())
      {
         ;
      }
      sr.Read();
      this.SkipWhitespace(sr);
      StringBuilder stringBuilder = new StringBuilder();
      while (!PdfUtility.AtEndOfStream(sr) && sr.Peek() != end)
      {
         if (!this.IsWhitespace(sr))
            stringBuilder.Append((char) sr.Read());
         else
            sr.Read();
      }
      if (!PdfUtility.AtEndOfStream(sr))
      {
         this.SkipWhitespace(sr);
         if (!PdfUtility.AtEndOfStream(sr))
            sr.Read();
      }
      return stringBuilder.ToString();
   }
   /// <summary>
   /// Keeps inner whitespace but also stops at any terminator character, and then consumes one more
   /// character when one remains.
   /// </summary>
   protected string ReadDelimitedUntilTerminator(StreamReader sr,char start,char end)
   {
      for (; sr.Peek() != start && !PdfUtility.AtEndOfStream(sr); sr.Read())
      {
         ;
      }
      sr.Read();
      this.SkipWhitespace(sr);
      StringBuilder stringBuilder = new StringBuilder();
      while (!PdfUtility.AtEndOfStream(sr) && !this.IsTerminator(sr, RtfParserBase.TerminatorChars) && sr.Peek() != end)
         stringBuilder.Append((char) sr.Read());
      if (!PdfUtility.AtEndOfStream(sr))
      {
         this.SkipWhitespace(sr);
         if (!PdfUtility.AtEndOfStream(sr))
            sr.Read();
      }
      return stringBuilder.ToString();
   }
   /// <summary>
   /// Reads only a leading run of digits and does not skip whitespace after it.
   /// </summary>
   protected string ReadDigits(StreamReader reader)
   {
      this.SkipWhitespace(reader);
      StringBuilder stringBuilder = new StringBuilder();
      while (!PdfUtility.AtEndOfStream(reader) && !this.IsWhitespace(reader) && char.IsDigit((char) reader.Peek()))
         stringBuilder.Append((char) reader.Read());
      return stringBuilder.ToString();
   }
   protected void SkipWhitespace(StreamReader reader)
   {
      for (; !PdfUtility.AtEndOfStream(reader) && this.IsWhitespace(reader); reader.Read())
      {
         ;
      }
   }
   /// <summary>
   /// Advances past consecutive characters that belong to str and stops at the first character
   /// outside it.
   /// </summary>
   protected void SkipUntilTerminator(StreamReader reader,string str)
   {
      for (; !PdfUtility.AtEndOfStream(reader) && this.IsTerminator(reader, str); reader.Read())
      {
         ;
      }
   }
   protected bool IsWhitespace(StreamReader reader) => PdfUtility.ContainsChar(RtfParserBase.WhitespaceChars, (char) reader.Peek());
   protected bool IsTerminator(StreamReader reader,string str) => PdfUtility.ContainsChar(str, (char) reader.Peek());
   /// <summary>
   /// 60 is the code of '&lt;'.
   /// </summary>
   protected bool IsTagStart(StreamReader reader) => reader.Peek() == 60;
}
