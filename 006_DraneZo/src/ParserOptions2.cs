/*
 * Holds parser settings as plain fields behind get and set methods, and no setting depends on
 * another. Field initializers give the defaults: every flag except compact starts true, numeric
 * settings start at 0 except quality at 95, header and buffer start null, and the separator comes
 * from the string table. Only SetQuality validates its input.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;

internal sealed class ParserOptions2
{
    private bool trim = true;
    private bool strict = true;
    /// <summary>
    /// Precision, indent, depth, offsetValue and limit have no range checks in their setters, so
    /// negative or very large values are stored exactly as given.
    /// </summary>
    private int precision;
    private int indent;
    private int depth;
    private bool sorted = true;
    private int offsetValue;
    private int limit;
    private bool wrap = true;
    private bool cache = true;
    private bool validate = true;
    private bool normalize = true;
    private bool inline = true;
    private bool echo = true;
    private bool compact;
    private bool verbose = true;
    private bool quiet = true;
    /// <summary>
    /// The array is stored and returned by reference, so changes made through GetBuffer, or by the
    /// caller after SetBuffer, show up in these options. Null is accepted and is the default.
    /// </summary>
    private byte[] buffer;
    private string header;
    /// <summary>
    /// Read from the string table each time an instance is created; SetSeparator accepts any
    /// string, null included.
    /// </summary>
    private string separator = StringTable2.GetString2(2122285970);
    /// <summary>
    /// Each instance creates its own five dictionaries. They have no setters and are returned by
    /// reference, so callers fill and edit them in place. Keys use the default comparer, which is
    /// ordinal and case-sensitive.
    /// </summary>
    private Dictionary<string, string> aliases = new Dictionary<string, string>();
    private Dictionary<string, string> replacements = new Dictionary<string, string>();
    private Dictionary<string, string> tags = new Dictionary<string, string>();
    private Dictionary<string, string> attributes = new Dictionary<string, string>();
    private Dictionary<string, string> headers = new Dictionary<string, string>();
    /// <summary>
    /// Starts at 95 and is kept between 0 and 100 by SetQuality, the only path that changes it
    /// after construction.
    /// </summary>
    private int quality = 95;
    public ParserOptions2()
    {
    }

    public bool GetTrim()
    {
        return this.trim;
    }

    public void SetTrim(bool value)
    {
        this.trim = value;
    }

    public bool GetStrict()
    {
        return this.strict;
    }

    public void SetStrict(bool value)
    {
        this.strict = value;
    }

    public int GetPrecision()
    {
        return this.precision;
    }

    public void SetPrecision(int value)
    {
        this.precision = value;
    }

    public int GetIndent()
    {
        return this.indent;
    }

    public void SetIndent(int value)
    {
        this.indent = value;
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public void SetDepth(int value)
    {
        this.depth = value;
    }

    public bool GetSorted()
    {
        return this.sorted;
    }

    public void SetSorted(bool value)
    {
        this.sorted = value;
    }

    public bool GetWrap()
    {
        return this.wrap;
    }

    public void SetWrap(bool value)
    {
        this.wrap = value;
    }

    public bool GetCache()
    {
        return this.cache;
    }

    public void SetCache(bool value)
    {
        this.cache = value;
    }

    public bool GetValidate()
    {
        return this.validate;
    }

    public void SetValidate(bool value)
    {
        this.validate = value;
    }

    public bool GetNormalize()
    {
        return this.normalize;
    }

    public void SetNormalize(bool value)
    {
        this.normalize = value;
    }

    public bool GetInline()
    {
        return this.inline;
    }

    public void SetInline(bool value)
    {
        this.inline = value;
    }

    public bool GetEcho()
    {
        return this.echo;
    }

    public void SetEcho(bool value)
    {
        this.echo = value;
    }

    public bool GetCompact()
    {
        return this.compact;
    }

    public void SetCompact(bool value)
    {
        this.compact = value;
    }

    public bool GetVerbose()
    {
        return this.verbose;
    }

    public void SetVerbose(bool value)
    {
        this.verbose = value;
    }

    public bool GetQuiet()
    {
        return this.quiet;
    }

    public void SetQuiet(bool value)
    {
        this.quiet = value;
    }

    public int GetOffsetValue()
    {
        return this.offsetValue;
    }

    public void SetOffsetValue(int value)
    {
        this.offsetValue = value;
    }

    public int GetLimit()
    {
        return this.limit;
    }

    public void SetLimit(int value)
    {
        this.limit = value;
    }

    public byte[] GetBuffer()
    {
        return this.buffer;
    }

    public void SetBuffer(byte[] value)
    {
        this.buffer = value;
    }

    public string GetHeader()
    {
        return this.header;
    }

    public void SetHeader(string value)
    {
        this.header = value;
    }

    public string GetSeparator()
    {
        return this.separator;
    }

    public void SetSeparator(string value)
    {
        this.separator = value;
    }

    public Dictionary<string, string> GetAliases()
    {
        return this.aliases;
    }

    public Dictionary<string, string> GetReplacements()
    {
        return this.replacements;
    }

    public Dictionary<string, string> GetTags()
    {
        return this.tags;
    }

    public Dictionary<string, string> GetAttributes()
    {
        return this.attributes;
    }

    public Dictionary<string, string> GetHeaders()
    {
        return this.headers;
    }

    public int GetQuality()
    {
        return this.quality;
    }

    public void SetQuality(int value)
    {
        // Both ends are allowed, so 0 and 100 pass. Values such as -1 or 101 throw
        // ArgumentException and leave the previous quality in place.
        if (value < 0 || value > 100)
        {
            throw new ArgumentException(StringTable2.GetString2(2122306366));
        }

        this.quality = value;
    }
}
