/*
 * Tokenizes HTML from a stream one character at a time, with _ch holding the last character read
 * so that each method starts where the previous one stopped. Reset opens the reader. Parse then
 * classifies what begins at the current position as text, element, comment, special comment or end
 * of stream. ParseText, ParseTag, ParseComment or a Skip method consumes it, each leaving _ch
 * where the next Parse expects it. ParseTag lowercases the tag name, decides whether attributes
 * are read, and alternates ParseAttributeName and ParseAttributeValue. The text, tag and comment
 * methods share one scratch builder, _sb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.HTML
{
    class HTMLParser
    {
        /// <summary>
        /// The constructor swaps in an in-memory copy when the given stream cannot seek, because
        /// Reset must seek to the start.
        /// </summary>
        internal System.IO.Stream _stream;
        Encoding _encoding;

        /// <summary>
        /// Created only by Reset, so Reset has to run before any read, peek or parse method.
        /// </summary>
        internal System.IO.StreamReader _reader;
        /// <summary>
        /// Last character read, after conversion. Methods hand position to each other through it;
        /// for example, ParseTag expects it to hold the character right after '&lt;'.
        /// </summary>
        internal char _ch;
     
        /// <summary>
        /// Reads until a character that HTMLUtil.IsSpace rejects and returns it, so _ch holds it
        /// too. At end of stream it returns the last space read, or ' ' if nothing was read.
        /// </summary>
        public char DelSpace()
        {
            char ch=' ';
            while (!Eof())
            {   ch = ReadCh();
                if (!HTMLUtil.IsSpace(ch))
                {
                    break;
                }
            }
            return ch;
        }

        private bool Eof()
        {
            return (_reader.Peek() == -1);
        }

        /// <summary>
        /// Read gives -1 at end of stream; the int passes through HTMLUtil.ConvertSpecialChars
        /// before being stored in _ch.
        /// </summary>
        private char ReadCh()
        {
            _ch = HTMLUtil.ConvertSpecialChars(_reader.Read());
            return _ch;
        }

        /// <summary>
        /// Expects _ch on the first character of the name, as DelSpace or ParseAttributeValue leave
        /// it. Returns the lowercased name with _ch on '='. Returns null with _ch on '&gt;' when
        /// the tag ends first. Bare names met on the way are added to the node with an empty value.
        /// </summary>
        public string ParseAttributeName(HtmlNodeData _nodeData)
        {
            StringBuilder sb = new StringBuilder();
            // A '/' where a name should start means the tag closes itself, and everything up to
            // '>' is discarded.
            if (_ch =='/')
            {
                _nodeData._nodeType = HtmlNodeType.SelfClose ;
                while (!this.Eof())
                {
                    char ch1;
                    ch1 = ReadCh();
                    if (ch1 == '>')
                    {
                        this._ch = ch1;
                        break;
                    }
                } 
                return null;
            }
            // ASCII capitals are lowercased by setting bit 0x20, so 'W' (0x57) becomes 'w' (0x77);
            // a leading space is dropped.
            if (_ch >= 'A' && _ch <= 'Z')
            {
                sb.Append((char)(_ch | 0x20));
            }
            else if (!HTMLUtil.IsSpace(_ch))
            {
                sb.Append(_ch);
            }
            // Marks whitespace after name characters. The next name character turns the text so
            // far into a valueless attribute, so "nowrap class" stores nowrap with "" before
            // collecting class.
            bool space = false;
            // Set right after ':' so whitespace there does not split a prefixed name: "xml: lang"
            // is read as xml:lang.
            bool colInName = false;
            while (!Eof())
            {
                char ch1 = ReadCh() ;
                switch (ch1)
                {
                    case '\t':
                    case '\n':
                    case '\r':
                    case ' ':
                    case '\u0085': case '\u00A0': case '\u3000':
                        if(!colInName)
                            space =true;
                        break;
                    // Whitespace is never appended, so "width = 5" still returns "width".
                    case '=':
                        _ch = ch1;
                        return sb.ToString();
                    // A name ended by '>' is stored as a valueless attribute; returning null with
                    // _ch on '>' makes ParseTag stop.
                    case '>':
                        _ch = ch1;
                        _nodeData.AddAttribute(sb.ToString(), "");                        
                        return null;
                    case '/':
                        colInName =false ;
                        _nodeData._nodeType = HtmlNodeType.SelfClose ;
                        break;
                    case ':' :
                        sb.Append(':') ;
                        if(space)
                            space =false;
                        colInName = true;
                        break;
                    default:
                        colInName =false ;
                        if (space)
                        {
                            _nodeData.AddAttribute( sb.ToString (), "");
                            sb.Remove(0,sb.Length);
                            space = false;
                        }

                        if (ch1 >= 'A' && ch1 <= 'Z')
                        {
                            sb.Append((char)(ch1 | 32));
                        }
                        else
                        {
                            sb.Append(ch1);
                        }
                        break;
                }
            }

            // Reached only at end of stream.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Reads a value only when _ch is '='; otherwise it returns an empty string, which ParseTag
        /// stores as the value.
        /// </summary>
        public string ParseAttributeValue(HtmlNodeData _nodeData)
        {
            StringBuilder sb = new StringBuilder();
            if (_ch == '=')
            {
                char ch1 = ReadCh();
                // Whitespace between '=' and the value is skipped.
                if (HTMLUtil.IsSpace(ch1))
                    ch1 = this.DelSpace();
                // A quoted value runs to the next copy of the same quote, so the other kind may
                // appear inside: 'a"b' gives a"b.
                if (ch1 == '\'' || ch1 == '"')
                {
                    char ch2 = ch1;
                    while (!Eof())
                    {
                        ch1 = ReadCh();
                        if (ch1 == ch2)
                            break;

                        sb.Append(ch1);
                    }
                }
                else
                {
                    // An unquoted value ends at whitespace or '>'; a double quote inside it is
                    // stored as a single quote.
                    sb.Append(ch1);
                    while (!Eof())
                    {
                        ch1 = ReadCh();
                        switch (ch1)
                        {
                            case '\t':
                            case '\n':
                            case '\r':
                            case ' ':
                            case '\u0085':
                            case '\u00A0':
                            case '\u3000':
                                // DelSpace moves _ch on to the next attribute name or '>'.
                                this. _ch = this.DelSpace();
                                return sb.ToString().Trim() ;
                            case '>' :
                                // Leaving _ch on '>' ends ParseTag's attribute loop.
                                _ch = ch1;
                                return sb.ToString().Trim();
                            case '/':
                                _nodeData._nodeType = HtmlNodeType.SelfClose;
                                break ;

                            case '"':
                                sb.Append('\'');
                                break;
                            default:
                                sb.Append(ch1);
                                break;
                        }
                    }
                }
                // After a closing quote, moves _ch to the next name or '>', as ParseTag and
                // ParseAttributeName need.
                _ch = this.DelSpace();
            }

            return sb.ToString().Trim() ;
        }
        /// <summary>
        /// Only stores the stream and encoding; nothing is read until Reset.
        /// </summary>
        public HTMLParser(System.IO.Stream fileStream,Encoding encoding)
        {
            _stream = fileStream;


            long offset = 0; ;
            if (_stream.CanSeek)
            {
                offset = _stream.Position;
            }
            else
            {
                // The whole stream is copied into memory so Reset can rewind it, and isNewStream
                // marks the copy as this parser's to close.
                MemoryStream mStream = new MemoryStream();
                Internal.Porting.PalStreamUtil.CopyStream(_stream, mStream);
                mStream.Flush();
                mStream.Seek(0, SeekOrigin.Begin);
                isNewStream = true;
                this._stream = mStream;
            }

            this._encoding = encoding;
        }

        #region InternalMethod
        /// <summary>
        /// Each user clears it first and returns a new string, so one call's result survives the
        /// next call.
        /// </summary>
        StringBuilder _sb = new StringBuilder ();
        /// <summary>
        /// Close acts only when this is true, so a stream passed in by the caller stays open.
        /// </summary>
        bool isNewStream = false;
        internal void SkipToTagEnd()
        {
            SkipTo('>');
        }

        /// <summary>
        /// Leaves _ch on ch, or on the last character if the stream ends first. Returns at once
        /// when _ch already equals ch, as after a tag name that ended on '&gt;'.
        /// </summary>
        internal void SkipTo(char ch)
        {
            if (_ch == ch)
                return;

            while (!Eof())
            {
                ReadCh();
                if (_ch == ch)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Always rewinds to offset 0 and builds a new StreamReader, dropping anything the old
        /// reader had buffered.
        /// </summary>
        internal void Reset()
        {
            _stream.Seek(0, SeekOrigin.Begin);
            _reader = new StreamReader(_stream, _encoding);            

            return;
        }
        internal  void Close()
        {
            if(isNewStream)
                _stream.Close();
        }

        /// <summary>
        /// Returns the rest of the text without updating _ch.
        /// </summary>
        internal string ReadToEnd()
        {
            return  _reader.ReadToEnd();
        }

        /// <summary>
        /// If _ch is not already '&lt;', as ParseText leaves it, one character is read first. Every
        /// branch of the loop returns, so the loop acts only as an end-of-stream check.
        /// </summary>
        internal HtmlNodeDataType Parse()
        {
            char ch2 = ' ';
            if (_ch != '<')
            {
                _ch = ReadCh();                
            }

            while (!Eof())
            {
                if (_ch == '<')
                {
                    // For an element this leaves _ch on the first name character, or '/' for an
                    // end tag, which ParseTag takes as its tag. The comment test below reads ch2
                    // and a third character only when ch1 is '!', so "<!--" returns Comment with
                    // both dashes consumed.
                    char ch1 = ReadCh();
                    if (ch1 == '>')
                        return HtmlNodeDataType.FakeElement;

                    //IDENTIFYING INCOMING TAG IS COMMENT START OR NOT 

                    if (ch1 == '!' && (ch2=ReadCh()) == '-'&&ReadCh() == '-')
                        return HtmlNodeDataType.Comment;

                    // "<![" gives SpecialComment; other "<!" forms, such as a doctype, fall
                    // through to Element with _ch on the last character read.
                    if (ch1 == '!' && ch2 == '[')
                        return HtmlNodeDataType.SpecialComment;

                    return HtmlNodeDataType.Element;
                    
                }

                // Any other character starts text, with _ch holding it for ParseText.
                return HtmlNodeDataType.Text;
            }

            return HtmlNodeDataType.EofNode;
        }

        /// <summary>
        /// Appends everything read to sb until '&lt;' followed by chs is found. Letters compare
        /// case-insensitively, so chs must hold lowercase letters. With chs "/style" and input
        /// "a{}&lt;/STYLE", notInclude removes the last 7 characters and leaves "a{}". The closing
        /// '&gt;' is not consumed.
        /// </summary>
        internal void ReadInnerText(StringBuilder sb, char[] chs, bool notInclude)
        {
            while (this._reader.Peek()!=-1)
            {
                this._ch = this.ReadCh();
                sb.Append(this._ch);
                if (this._ch == '<')
                {
                    bool found = true;
                    for (int i = 0; i < chs.Length; i++)
                    {
                        this._ch = this.ReadCh();
                        sb.Append(this._ch);
                        // Bit 0x20 lowercases ASCII letters; non-letters must match exactly.
                        if (char.IsLetter(this._ch))
                        {
                            if ((_ch | 0x20) != chs[i])
                            {
                                found = false;
                                break;
                            }
                        }
                        else if (this._ch != chs[i])
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        if (notInclude)
                        {
                            sb.Remove(sb.Length - chs.Length - 1, chs.Length + 1);
                        }
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same search as ReadInnerText but keeps nothing; stops with _ch on the last character of
        /// chs, before the closing '&gt;'.
        /// </summary>
        internal void SkipElement(char[] chs)
        {
            while (this._reader.Peek() != -1)
            {
                this._ch = this.ReadCh();

                if (this._ch == '<')
                {
                    bool found = true;
                    for (int i = 0; i < chs.Length; i++)
                    {
                        this._ch = this.ReadCh();

                        if (char.IsLetter(this._ch))
                        {
                            if ((_ch | 0x20) != chs[i])
                            {
                                found = false;
                                break;
                            }
                        }
                        else if (this._ch != chs[i])
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        return;
                    }
                }
            }
            
        }
        /// <summary>
        /// Returns null without consuming anything when _ch is CR, LF or '&lt;', so the next Parse
        /// reads past one line-break character. Otherwise collects _ch and everything up to the
        /// next '&lt;', leaving _ch on '&lt;' for Parse.
        /// </summary>
        internal string ParseText(bool spacerun)
        {
            if (_ch == '\r' || _ch == '\n'||_ch =='<')
            {
                if (_sb.Length > 0)
                {
                    _sb.Remove(0, _sb.Length);//Clear();
                }
                return null;
            }
           
            if (_sb.Length > 0)
            {
                _sb.Remove(0, _sb.Length);//Clear();
            }
            // With spacerun, only a leading non-breaking space (160) becomes "&nbsp;"; later ones
            // stay as characters.
            if (spacerun && _ch == 160)
            {
                _sb.Append("&nbsp;");
            }
            else
            {
                _sb.Append(_ch);
            }
            while (!Eof())
            {
                char ch1 = this.ReadCh();
                if (ch1 == '<')
                {
                    _ch = ch1;
                    break;
                }

                _sb.Append(ch1);
            }

            return _sb.ToString();
        }

        /// <summary>
        /// tag is the character after '&lt;'; '/' marks an end tag and is not part of the name. The
        /// name is lowercased and ends at '&gt;', which is stored in _ch, or at whitespace, which
        /// _ch then holds.
        /// </summary>
        private void ParseTagName(HtmlNodeData _nodeData, char tag,StringBuilder tagName)
        {
            _nodeData._nodeType = tag == '/' ? HtmlNodeType.End : HtmlNodeType.Start;
            if (tag >= 'A' && tag <= 'Z')
            {
                tagName.Append((char)(tag | 32));
            }
            else if (!HTMLUtil.IsSpace(tag) && tag != '/')
            {
                tagName.Append(tag);
            }
            while (!Eof())
            {
                char ch1 = this.ReadCh();
                switch (ch1)
                {
                    case '>':
                        _ch = ch1;
                        return;
                    case '\t':
                    case '\n':
                    case '\r':
                    case ' ':
                    case '\u0085':
                    case '\u00A0':
                    case '\u3000':
                        return;
                    case '/' :
                        // A '/' inside the name, as in "<br/>", marks the node SelfClose and is
                        // left out of the name.
                        _nodeData._nodeType = HtmlNodeType.SelfClose;
                        break ;
                    default:
                        if (ch1 >= 'A' && ch1 <= 'Z')
                        {
                            tagName.Append((char)(ch1 | 0x20));
                        }
                        else
                        {
                            tagName.Append(ch1);
                        }
                        break;
                }
            }
            
        }

        /// <summary>
        /// Expects _ch on the character after '&lt;'. For a start tag read inData, CreateNode makes
        /// a new node, since IsCloned is always true; otherwise the passed node is reused with its
        /// attributes cleared. Returns with _ch on '&gt;' unless the stream ended.
        /// </summary>
        internal HtmlNodeData ParseTag(HtmlNodeData nodeData, bool inData)
        {
            char tag = _ch;
            if (_sb.Length > 0)
            {
                _sb.Remove(0, _sb.Length);//Clear();
            }

            ParseTagName(nodeData, tag, _sb);
            HtmlNodeData ret = nodeData;
            // SetName also derives TagType from the name, and the attribute decision below depends
            // on it.
            ret.SetName(_sb.ToString());
            if (inData && nodeData._nodeType == HtmlNodeType.Start && nodeData.IsCloned)
            {
                ret = HtmlNodeData.CreateNode(nodeData._nodeType, nodeData.TagType, nodeData._name); 
            }
            else
            {
                ret.ClearAttrs();
            }

            // Skips whitespace so _ch sits on the first attribute character or '>'.
            if (_ch != '>')
            {
                _ch = DelSpace();
            }
            bool parseAttr = false;
            // Attributes are read only for start tags: inData for ElementWithText or TableCell
            // types, otherwise only for TableCell. A tag made SelfClose by its name, such as
            // "<br/>", is not Start, so it skips to '>'.
            if (ret._nodeType == HtmlNodeType.Start)
            {
                if (inData)
                {
                    if (((nodeData.TagType & HtmlTagType.ElementWithText) != 0) || ((nodeData.TagType & HtmlTagType.TableCell) != 0))
                    {
                        parseAttr = true;
                    }
                }
                else if ((nodeData.TagType & HtmlTagType.TableCell) != 0)
                {
                    parseAttr = true;
                }
            }
            if (parseAttr)
            {
                while (_ch != '>' && !Eof())
                {
                    String name = ParseAttributeName(ret);
                    // A null name means the tag ended, possibly after a valueless attribute was
                    // stored.
                    if (_ch == '>')
                        break;
                    String value = ParseAttributeValue(ret);
                    ret.AddAttribute(name, value);

                }
            }
            else
            {
                SkipTo('>');
            }
            
            return ret;
        }

        /// <summary>
        /// Called after "&lt;!--" and returns the body. It ends at two or more dashes followed by
        /// '&gt;', and only the last three characters are removed, so "a---&gt;" gives "a-".
        /// Without a terminator it returns everything to the end of stream, and on a normal end _ch
        /// is left on '&gt;'.
        /// </summary>
        internal string ParseComment()
        {
            if (_sb.Length > 0)
            {
                _sb.Remove(0, _sb.Length);//Clear();
            }
            while (!Eof())
            {
                char ch1 = ReadCh();
                _sb.Append(ch1);
                // The character that ends a run of dashes is already appended, and the check below
                // tests it as ch1.
                if (ch1 == '-')
                {
                    int count = 1;
                    while (!Eof())
                    {
                        ch1 = ReadCh();
                        _sb.Append(ch1);
                        if (ch1 == '-')
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (count > 1 && ch1 == '>')
                    {
                        _sb.Remove(_sb.Length - 3, 3);
                        break;
                    }
                }
            }

            return _sb.ToString();
        }
        /// <summary>
        /// Ends by the same rule as ParseComment but keeps nothing, leaving _ch on '&gt;'.
        /// </summary>
        internal void SkipComment()
        {            
            while (!Eof())
            {
               char ch1 = ReadCh();
                if (ch1 == '-')
                {                     
                    int count = 1;
                    while (!Eof())
                    {
                        ch1 = ReadCh();
                        if (ch1 == '-')
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // A single dash, or dashes not followed by '>', keeps the scan going.
                    if (count > 1 && ch1 == '>')
                    {                         
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Called after "&lt;![". Ends at "]&gt;" or "]]&gt;", so both "&lt;![endif]&gt;" and
        /// "&lt;![CDATA[x]]&gt;" are closed, leaving _ch on '&gt;'.
        /// </summary>
        internal void SkipSpecialComment()
        {
            char last=' ';
            while (!Eof())
            {
                char ch1 = ReadCh();
                if (ch1 == ']')
                {
                    // last and ch1 both hold the character after ']', so the right-hand test reads
                    // one more character only after "]]".
                    last = ch1 = this.ReadCh();
                    if (ch1 == '>' || ((last == ']') && ReadCh() == '>'))
                    {
                        break;
                    }
                }
            }
        }
     
        #endregion
    }

}
