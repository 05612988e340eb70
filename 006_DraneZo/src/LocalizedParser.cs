/*
 * Abstract base for parsers in which CanParse gates Parse. ParseChecked combines the two and
 * rejects null and unknown names. The constructor requires both collaborators and switches the
 * current thread's culture to en-US.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal abstract class LocalizedParser
{
    /// <summary>
    /// A single shared en-US culture is created once for all parsers.
    /// </summary>
    internal static CultureInfo
    SpecificCulture = CultureInfo.CreateSpecificCulture("en-US");

    protected ITextProcessor Source;
    protected AttributeNamespace Context;
    private string displayName;

    public abstract bool CanParse(string name);

    public abstract ParseResult Parse(string name);

    protected LocalizedParser(
            ITextProcessor fontFactory,
            AttributeNamespace fontCache)
    {
        // Each construction overwrites the calling thread's culture. This affects all later
        // culture-sensitive formatting and parsing on that thread, not just this parser.
        System.Threading.Thread.CurrentThread.CurrentCulture =
                SpecificCulture;
        ValidationHelpers.ThrowIfNull(fontFactory, "fontFactory");
        ValidationHelpers.ThrowIfNull(fontCache, "fontCache");
        this.Source = fontFactory;
        this.Context = fontCache;
    }

    public virtual string GetDisplayName() { return this.displayName; }

    /// <summary>
    /// GetDisplayName returns null until this has been called.
    /// </summary>
    protected virtual void __n323eae652a9aad5cdad4f7da(string vn) { this.displayName = vn; }

    /// <summary>
    /// The exception message is "jcFontNotFound" with the name appended directly, with no
    /// separator.
    /// </summary>
    public ParseResult ParseChecked(
            string fontName)
    {
        ValidationHelpers.ThrowIfNull(fontName, "fontName");
        if (!this.CanParse(fontName))
        {
            throw new ArgumentException(
                    "jcFontNotFound" + fontName);
        }
        return this.Parse(fontName);
    }

    internal virtual void __n4deed728285d7e8fddd012cd(
            Dictionary<string, LocalizedParser> buffer)
    {
    }
}
