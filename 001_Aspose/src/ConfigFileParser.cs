/*
 * Parses CSS-like text into a list of LabelGroup objects, each a selector or at-rule label holding
 * key/value entries. One of the Open overloads must run first, and then ParseSections drives the
 * parse. ParseSections reads selectors, keys and values through ReadSelector, ReadKey and
 * ReadValue, which all share one reader and the single current character and drop comments along
 * the way. Media and page blocks are parsed by a nested ParseSections call that adds to the same
 * list. After the outermost call finishes, "extend" entries are replaced by the entries they point
 * to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ConfigFileParser
{
    /// <summary>
    /// Every group from top-level and nested ParseSections calls is appended here, and this same
    /// list instance is what ParseSections returns.
    /// </summary>
    private ArrayList sections = new ArrayList();
    private TextReader reader;
    /// <summary>
    /// This holds the character most recently read, while reader.Peek serves as the one-character
    /// lookahead.
    /// </summary>
    private char current;
    /// <summary>
    /// The first ParseSections call sets this after priming current. Nested calls see it set, so
    /// they neither read ahead again nor resolve inheritance.
    /// </summary>
    private bool started = false;

    public char CurrentChar() => 
        this.current;

    /// <summary>
    /// This replaces only the reader and leaves sections and started as they are.
    /// </summary>
    public void Open(System.IO.Stream stream, Encoding encoding)
    {
        this.reader = new StreamReader(stream, encoding);
    }

    public void Open(string text)
    {
        this.reader = new StringReader(text);
    }

    /// <summary>
    /// Collects text up to and including the opening '{' of a rule, skipping comments and handling
    /// any at-rule it meets on the way. The collected selector is then reshaped, so a comma list is
    /// joined with ';' and spaces are joined with ':'.
    /// </summary>
    private string ReadSelector()
    {
        string selector;
        StringBuilder builder = new StringBuilder();
        this.SkipWhitespace();
        while (!this.IsEndOfInput())
        {
            if (this.CurrentChar() == '@')
            {
                string keyword = this.ReadAtKeyword();
                string name = this.StripVendorPrefix(keyword);
                // Media and page blocks are entered and their contents parsed as ordinary sections;
                // import and charset statements are skipped past their ';'. Other at-rules become a
                // group labelled "@" plus the unprefixed name.
                if (StringHelper.bfha(name, "media") || StringHelper.bfha(name, "page") || StringHelper.bfha(name, "import") || StringHelper.bfha(name, "charset"))
                {
                    // A media or page body opens with '{' and its rules are parsed recursively,
                    // while import and charset statements end at ';' and are simply skipped.
                    char terminator = (StringHelper.bfha(name, "media") || StringHelper.bfha(name, "page")) ? '{' : ';';
                    while (!this.IsEndOfInput() && (this.CurrentChar() != terminator))
                    {
                        this.Advance();
                    }
                    if (!this.IsEndOfInput())
                    {
                        this.Advance();
                    }
                    if (terminator == '{')
                    {
                        this.ParseSections();
                    }
                }
                else
                {
                    this.SkipWhitespace();
                    if (this.CurrentChar() == '{')
                    {
                        this.Advance();
                    }
                    // For example, "@-webkit-keyframes" gives the label "@keyframes" after
                    // StripVendorPrefix.
                    LabelGroup group = new LabelGroup("@" + name);
                    string key = this.ReadKey();
                    // Pairs are added until a '}' closes the block or no further key or value can
                    // be read.
                    for (string value = this.ReadValue(); (key != null) && (value != null); value = this.ReadValue())
                    {
                        group.AddEntry(key, value);
                        this.SkipWhitespace();
                        if (this.CurrentChar() == '}')
                        {
                            this.Advance();
                            break;
                        }
                        key = this.ReadKey();
                        if (key == null)
                        {
                            break;
                        }
                    }
                    this.sections.Add(group);
                }
                this.SkipWhitespace();
            }
            else if (this.CurrentChar() == '/')
            {
                // A '/' that does not open a comment is consumed and dropped, and the character
                // after it is examined on the next pass.
                this.Advance();
                if (this.CurrentChar() == '*')
                {
                    this.Advance();
                    while (!this.IsEndOfInput())
                    {
                        if (this.CurrentChar() == '*')
                        {
                            this.Advance();
                            if (this.CurrentChar() == '/')
                            {
                                this.Advance();
                                break;
                            }
                        }
                        else
                        {
                            this.Advance();
                        }
                    }
                }
            }
            else if ((((this.CurrentChar() == '.') || (this.CurrentChar() == '\0')) || ((this.CurrentChar() == '\r') || (this.CurrentChar() == '\n'))) || (this.CurrentChar() == '\t'))
            {
                // A leading dot is dropped and later dots are kept, so ".x.y" yields "x.y". Line
                // breaks, tabs and NULs are dropped without becoming spaces.
                if ((this.CurrentChar() == '.') && (builder.ToString().Trim().Length > 0))
                {
                    builder.Append(this.CurrentChar());
                }
                this.Advance();
            }
            else
            {
                if (this.CurrentChar() == '{')
                {
                    // The '{' is consumed here so the caller's ReadKey starts inside the block.
                    this.Advance();
                    break;
                }
                builder.Append(this.CurrentChar());
                this.Advance();
            }
        }
        this.SkipWhitespace();
        selector = builder.ToString().Trim();
        // For example, "h1 , h2" becomes "h1;h2".
        if (selector.IndexOf(',') != -1)
        {
            string[] parts = selector.Split(new char[] { ',' });
            selector = string.Empty;
            for (int index = 0; index < (parts.Length - 1); index++)
            {
                selector = selector + parts[index].Trim() + ";";
            }
            selector = selector + parts[parts.Length - 1].Trim();
        }
        if (selector.IndexOf(' ') != -1)
        {
            // Words from StringHelper.bfhb on ' ' are trimmed and joined with ':'.
            string[] words = StringHelper.bfhb(selector, ' ');
            selector = string.Empty;
            for (int index = 0; index < (words.Length - 1); index++)
            {
                selector = selector + words[index].Trim() + ":";
            }
            selector = selector + words[words.Length - 1].Trim();
        }
        return selector;
    }

    /// <summary>
    /// Skips the '@' and keeps letters and hyphens. The first other character stays in current for
    /// the caller.
    /// </summary>
    private string ReadAtKeyword()
    {
        this.Advance();
        StringBuilder builder = new StringBuilder();
        while (!this.IsEndOfInput() && (char.IsLetter(this.CurrentChar()) || (this.CurrentChar() == '-')))
        {
            builder.Append(this.CurrentChar());
            this.Advance();
        }
        return builder.ToString();
    }

    /// <summary>
    /// Everything up to the last hyphen after position 0 is removed, so "-moz-document" gives
    /// "document" and "font-face" gives "face". A name whose only hyphen is at position 0 is
    /// returned unchanged.
    /// </summary>
    private string StripVendorPrefix(string keyword)
    {
        if (keyword != null)
        {
            int index = keyword.LastIndexOf('-');
            if (index > 0)
            {
                return keyword.Substring(index + 1);
            }
        }
        return keyword;
    }

    /// <summary>
    /// Loops until the input ends, a '}' closes the enclosing block, or a selector comes back
    /// empty. The same accumulated list is returned in every case.
    /// </summary>
    public ArrayList ParseSections()
    {
        bool wasStarted = this.started;
        if (!this.started)
        {
            this.Advance();
            this.started = true;
        }
        while (!this.IsEndOfInput())
        {
            this.SkipWhitespace();
            if (this.CurrentChar() == '}')
            {
                this.Advance();
                break;
            }
            if (this.CurrentChar() == '@')
            {
                string keyword = this.ReadAtKeyword();
                string name = this.StripVendorPrefix(keyword);
                if (StringHelper.bfha(name, "media") || StringHelper.bfha(name, "page") || StringHelper.bfha(name, "charset") || StringHelper.bfha(name, "import"))
                {
                    char terminator = (StringHelper.bfha(name, "media") || StringHelper.bfha(name, "page")) ? '{' : ';';
                    while (!this.IsEndOfInput() && (this.CurrentChar() != terminator))
                    {
                        this.Advance();
                    }
                    if (!this.IsEndOfInput())
                    {
                        this.Advance();
                    }
                    if (terminator == '{')
                    {
                        this.ParseSections();
                    }
                }
                else
                {
                    this.SkipWhitespace();
                    if (this.CurrentChar() == '{')
                    {
                        this.Advance();
                    }
                    LabelGroup atGroup = new LabelGroup("@" + name);
                    string atKey = this.ReadKey();
                    for (string atValue = this.ReadValue(); (atKey != null) && (atValue != null); atValue = this.ReadValue())
                    {
                        atGroup.AddEntry(atKey, atValue);
                        this.SkipWhitespace();
                        if (this.CurrentChar() == '}')
                        {
                            this.Advance();
                            break;
                        }
                        atKey = this.ReadKey();
                        if (atKey == null)
                        {
                            break;
                        }
                    }
                    this.sections.Add(atGroup);
                }
            }
            else
            {
                string selector = this.ReadSelector();
                if (string.IsNullOrEmpty(selector))
                {
                    break;
                }
                // When a '}' comes right after the selector, the rule is empty and no group is
                // added.
                if (this.CurrentChar() == '}')
                {
                    this.Advance();
                }
                else
                {
                    LabelGroup group = new LabelGroup(selector);
                    string key = this.ReadKey();
                    for (string value = this.ReadValue(); (key != null) && (value != null); value = this.ReadValue())
                    {
                        // ReadValue keeps a ';' that is not followed by whitespace or '}', so a
                        // one-line body such as "color:red;margin:0" arrives here as one value.
                        // This branch splits it, unless StringHelper.bfhe finds "filter" in the
                        // key.
                        if ((StringHelper.bfhe(key, "filter") == -1) && (value.IndexOf(';') != -1))
                        {
                            // When the value contains no ':' there is nothing to split into pairs,
                            // so "a;b" is stored whole.
                            if (value.IndexOf(':') == -1)
                            {
                                group.AddEntry(key, value);
                            }
                            else
                            {
                                string[] parts = value.Split(new char[] { ';' });
                                // A two-part value whose first part mentions progid is stored
                                // unsplit.
                                if ((parts.Length == 2) && parts[0].Contains("progid"))
                                {
                                    group.AddEntry(key, value);
                                }
                                else
                                {
                                    group.AddEntry(key, parts[0]);
                                    for (int index = 1; index < parts.Length; index++)
                                    {
                                        int colon = parts[index].IndexOf(':');
                                        if (colon != -1)
                                        {
                                            string partValue = parts[index].Substring(colon + 1);
                                            // The key is whatever comes before the first colon.
                                            // For "margin:0" the value is "0", and the key length
                                            // is 8 - 1 - 1 = 6, giving "margin".
                                            string partKey = parts[index].Substring(0, parts[index].Length - partValue.Length - 1);
                                            group.AddEntry(partKey.Trim(), partValue.Trim());
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            string cleaned = value;
                            // Because "\9;" contains ';', a value only reaches this point with it
                            // when the key contains "filter". Everything from the marker onward is
                            // cut, so "x\9;y" becomes "x".
                            int hackIndex = cleaned.IndexOf(@"\9;");
                            if (hackIndex != -1)
                            {
                                cleaned = cleaned.Substring(0, hackIndex).Trim();
                            }
                            group.AddEntry(key, cleaned);
                        }
                        this.SkipWhitespace();
                        if (this.CurrentChar() == '}')
                        {
                            this.Advance();
                            break;
                        }
                        key = this.ReadKey();
                        if (key == null)
                        {
                            break;
                        }
                    }
                    this.sections.Add(group);
                }
            }
        }
        // Only the outermost call resolves inheritance, and it does so once after every group,
        // nested ones included, has been collected.
        if (!wasStarted)
        {
            this.ResolveInheritance();
        }
        return this.sections;
    }

    public void SkipWhitespace()
    {
        while (!this.IsEndOfInput() && CssValueFormatter.IsCssSpace(this.CurrentChar()))
        {
            this.Advance();
        }
    }

    /// <summary>
    /// A Peek of -1 means nothing follows current.
    /// </summary>
    public bool IsEndOfInput() => 
        (this.reader.Peek() == -1);

    /// <summary>
    /// Reads a property name up to ':' and consumes the ':' and the whitespace after it. Line
    /// breaks and tabs are dropped. It returns null when the name is empty, when it meets a '}'
    /// (left unconsumed), or when a comment is followed by '}' (consumed), which stops the callers'
    /// pair loops.
    /// </summary>
    public string ReadKey()
    {
        StringBuilder builder = new StringBuilder();
        this.SkipWhitespace();
        while (!this.IsEndOfInput())
        {
            char ch;
            if (this.CurrentChar() != '/')
            {
                if (this.CurrentChar() == ':')
                {
                    this.Advance();
                    this.SkipWhitespace();
                    if (builder.Length != 0)
                    {
                        return builder.ToString().Trim();
                    }
                    return null;
                }
                if (((this.CurrentChar() == '\0') || (this.CurrentChar() == '\r')) || ((this.CurrentChar() == '\n') || (this.CurrentChar() == '\t')))
                {
                    this.Advance();
                    continue;
                }
                if (this.CurrentChar() == '}')
                {
                    return null;
                }
                builder.Append(this.CurrentChar());
                this.Advance();
                continue;
            }
            // A '/' that is not followed by '*' is consumed and dropped, and the next character is
            // re-examined.
            this.Advance();
            if (char.ToLower(this.CurrentChar()) != '*')
            {
                continue;
            }
            this.Advance();
            while (!this.IsEndOfInput())
            {
                ch = this.CurrentChar();
                if (char.ToLower(ch) == '*')
                {
                    this.Advance();
                    if (this.CurrentChar() == '/')
                    {
                        this.Advance();
                        break;
                    }
                }
                else
                {
                    this.Advance();
                }
            }
            // A '}' after a comment closes the block, so it is consumed here and null tells the
            // caller to stop.
            this.SkipWhitespace();
            if (this.CurrentChar() == '}')
            {
                this.Advance();
                return null;
            }
        }
        this.SkipWhitespace();
        if (builder.Length != 0)
        {
            return builder.ToString().Trim();
        }
        return null;
    }

    /// <summary>
    /// Reads a value up to a newline, carriage return, tab or '}' at parenthesis depth 0, or up to
    /// a ';' followed by whitespace or '}'. Inside parentheses these characters are kept: a tab
    /// becomes a space and line breaks are dropped. Comments are skipped, and a comment followed by
    /// '}' consumes the '}' and returns null.
    /// </summary>
    public string ReadValue()
    {
        StringBuilder builder = new StringBuilder();
        this.SkipWhitespace();
        int depth = 0;
        bool inVariable = false;
        while (!this.IsEndOfInput())
        {
            if (this.CurrentChar() == '/')
            {
                this.Advance();
                if (this.CurrentChar() == '*')
                {
                    this.Advance();
                    while (!this.IsEndOfInput())
                    {
                        if (this.CurrentChar() == '*')
                        {
                            this.Advance();
                            if (this.CurrentChar() == '/')
                            {
                                this.Advance();
                                break;
                            }
                        }
                        else
                        {
                            this.Advance();
                        }
                    }
                    this.SkipWhitespace();
                    if (this.CurrentChar() == '}')
                    {
                        this.Advance();
                        return null;
                    }
                }
                else
                {
                    builder.Append('/');
                }
            }
            else
            {
                if (inVariable)
                {
                    if ((this.CurrentChar() == '\r') || (this.CurrentChar() == '\n'))
                    {
                        this.Advance();
                        continue;
                    }
                    if (this.CurrentChar() == ')')
                    {
                        inVariable = false;
                    }
                }
                else if ((this.CurrentChar() == 'v') && (this.reader.Peek() == 'a'))
                {
                    this.Advance();
                    if (this.reader.Peek() == 'r')
                    {
                        this.Advance();
                        if (this.reader.Peek() == '(')
                        {
                            this.Advance();
                            builder.Append(StringTable.xjd(-301253528));
                            inVariable = true;
                            this.Advance();
                            depth++;
                            continue;
                        }
                        builder.Append(StringTable.xjd(-301253531));
                        continue;
                    }
                    // After "va" that is not followed by 'r', the 'v' is emitted here and the 'a'
                    // is handled below as an ordinary character.
                    builder.Append('v');
                }
                else if ((this.CurrentChar() == '\n') || (this.CurrentChar() == '\r') || (this.CurrentChar() == '\t') || (this.CurrentChar() == '}'))
                {
                    if (depth <= 0)
                    {
                        break;
                    }
                    if (this.CurrentChar() == '\t')
                    {
                        builder.Append(' ');
                    }
                    this.Advance();
                    continue;
                }
                // Depth never drops below 0, so an unmatched ')' is simply copied.
                if (this.CurrentChar() == '(')
                {
                    depth++;
                }
                else if ((this.CurrentChar() == ')') && (depth > 0))
                {
                    depth--;
                }
                // A ';' ends the value only when whitespace or '}' follows it. Otherwise the ';'
                // and the next character are both kept, for example "red;margin:0".
                if (this.CurrentChar() == ';')
                {
                    this.Advance();
                    if ((this.CurrentChar() == '\n') || (this.CurrentChar() == '\r') || (this.CurrentChar() == '\t') || (this.CurrentChar() == '}') || (this.CurrentChar() == ' '))
                    {
                        break;
                    }
                    builder.Append(';');
                }
                builder.Append(this.CurrentChar());
                this.Advance();
            }
        }
        this.SkipWhitespace();
        if (builder.Length != 0)
        {
            return builder.ToString().Trim();
        }
        return null;
    }

    public void ReadNextChar()
    {
        this.current = (char) this.reader.Read();
    }

    public void Advance()
    {
        this.ReadNextChar();
    }

    /// <summary>
    /// Returns the entry list itself, not a copy, of the first group whose label matches exactly,
    /// or null when no group matches.
    /// </summary>
    private List<CssDeclaration> FindEntries(string label)
    {
        foreach (LabelGroup group in this.sections)
        {
            if (group.GetLabel().Equals(label))
            {
                return group.GetEntries();
            }
        }
        return null;
    }

    /// <summary>
    /// Each entry whose biqj() equals "extend" is removed and replaced by the entries of the group
    /// labelled with its biqk() value. A "body" target in any group other than "*" takes its
    /// entries from "*". The loop walks a copy because entries are removed during the walk.
    /// </summary>
    public void ResolveInheritance()
    {
        foreach (LabelGroup group in this.sections)
        {
            foreach (CssDeclaration declaration in new ArrayList(group.GetEntries()))
            {
                if (!declaration.biqj().Equals("extend"))
                {
                    continue;
                }
                group.GetEntries().Remove(declaration);
                List<CssDeclaration> inherited = null;
                if (!group.GetLabel().Equals("*") && declaration.biqk().Equals("body"))
                {
                    inherited = this.FindEntries("*");
                }
                else
                {
                    inherited = this.FindEntries(declaration.biqk());
                }
                if (inherited != null)
                {
                    this.MergeEntries(group.GetEntries(), inherited);
                }
            }
        }
    }

    /// <summary>
    /// Source entries whose names are not already present are inserted at the front, keeping their
    /// source order. For example, target [color:red] and source [color:blue, margin:0] give
    /// [margin:0, color:red].
    /// </summary>
    private void MergeEntries(List<CssDeclaration> target, List<CssDeclaration> source)
    {
        List<CssDeclaration> list = new List<CssDeclaration>();
        foreach (CssDeclaration declaration in source)
        {
            if (!this.ContainsProperty(target, declaration))
            {
                list.Add(declaration);
            }
        }
        if (list.Count > 0)
        {
            target.InsertRange(0, list);
        }
    }

    /// <summary>
    /// Compares entries by their biqj() value. A filter entry whose biqk() is "alpha" also counts
    /// as present when any existing name contains "filter".
    /// </summary>
    private bool ContainsProperty(List<CssDeclaration> entries, CssDeclaration candidate)
    {
        if ((StringHelper.bfha(candidate.biqj(), "filter") && StringHelper.bfha(candidate.biqk(), "alpha")) && this.HasFilter(entries))
        {
            return true;
        }
        foreach (CssDeclaration declaration in entries)
        {
            if (declaration.biqj().Equals(candidate.biqj()))
            {
                return true;
            }
        }
        return false;
    }

    private bool HasFilter(List<CssDeclaration> entries)
    {
        foreach (CssDeclaration declaration in entries)
        {
            if (StringHelper.bfhe(declaration.biqj(), "filter") != -1)
            {
                return true;
            }
        }
        return false;
    }
}
