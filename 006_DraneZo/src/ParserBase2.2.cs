/*
 * Base class for expression parsers. Parse rejects null, asks CanParse whether the expression
 * fits, and runs the subclass's ParseCore under a fixed culture. Every parser keeps its source and
 * resolver, which must not be null, and a current name that subclasses may set.
 */
using System;
using System.Collections.Generic;

internal abstract class ParserBase2 {
    protected HostView Source;
    protected IDocumentView Resolver;
    private string currentName;
    public abstract bool CanParse(string expression);
    public abstract CommandResult ParseCore(string expression);
    protected ParserBase2(HostView source, IDocumentView resolver) {
        // The fixed culture is applied by Parse only while ParseCore runs.
        Guard3.NotNull(source, StringTable5.Lookup(-845062681));
        Guard3.NotNull(resolver, StringTable5.Lookup(-844726724));
        Source = source;
        Resolver = resolver;
    }
    /// <summary>
    /// One culture shared by all parsers, created once from a culture name in the string table.
    /// </summary>
    internal static System.Globalization.CultureInfo FixedCulture = System.Globalization.CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351));
    public virtual string GetCurrentName() {
        return currentName;
    }
    protected virtual void SetCurrentName(string name) {
        currentName = name;
    }
    public CommandResult Parse(string expression) {
        Guard3.NotNull(expression, StringTable5.Lookup(-845011206));
        // An expression that CanParse refuses raises ArgumentException with the expression
        // appended to the message.
        if (!CanParse(expression)) {
            throw new System.ArgumentException(StringTable5.Lookup(-843774464) + expression);
        }
        System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = FixedCulture;
        try {
            return ParseCore(expression);
        } finally {
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
        }
    }
    /// <summary>
    /// No-op hook that receives the parser registry keyed by name; subclasses may override it.
    /// </summary>
    internal virtual void Load(System.Collections.Generic.Dictionary<string, ParserBase2> parsers) {
    }
}
