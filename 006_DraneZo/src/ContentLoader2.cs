/*
 * Loads or saves Document8 content taken from a Document8, a Url, one string or two strings. Each
 * public Execute wraps its input in a gkp, uses the caller's ServiceHost or makes its own, and
 * runs inside a ValueStore scope over that host before handing off to one of two core Execute
 * methods. The save core writes the loaded document out through flnu to the target string, and the
 * load core returns it in a ValueHolder8. Both prefer ErrorDetails2.GetSource() over the file path
 * in GetText(), and the load overloads pass their result through Reopen.
 */
using System;
using System.IO;

internal sealed partial class ContentLoader2 : IDrawingFactory
{
    /// <summary>
    /// The new host and the ValueStore are both using declarations, so they are disposed in reverse
    /// order, store first, once the save returns.
    /// </summary>
    public Failure2 Execute(Document8 a, ErrorDetails2 b, FeatureToggle c, string d)
    {
        using ServiceHost host = new ServiceHost();
        using ValueStore store = new ValueStore(host);
        {
            gkp source = new gkp(a);
            return Execute(source, host, b, c, d);
        }

    }
    public Failure2 Execute(Url a, ErrorDetails2 b, FeatureToggle c, string d)
    {
        using ServiceHost host = new ServiceHost();
        using ValueStore store = new ValueStore(host);
        {
            gkp source = new gkp(a, host);
            return Execute(source, host, b, c, d);
        }

    }
    /// <summary>
    /// With a caller-supplied host only the ValueStore is disposed here, and the host is left to
    /// the caller.
    /// </summary>
    public Failure2 Execute(Url a, ServiceHost b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        using ValueStore store = new ValueStore(b);
        {
            gkp source = new gkp(a, b);
            return Execute(source, b, c, d, e);
        }

    }
    public Failure2 Execute(string a, ErrorDetails2 b, FeatureToggle c, string d)
    {
        using ServiceHost host = new ServiceHost();
        using ValueStore store = new ValueStore(host);
        {
            gkp source = new gkp(a, host);
            return Execute(source, host, b, c, d);
        }

    }
    public Failure2 Execute(string a, ServiceHost b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        using ValueStore store = new ValueStore(b);
        {
            gkp source = new gkp(a, b);
            return Execute(source, b, c, d, e);
        }

    }
    /// <summary>
    /// Both strings go to the same gkp constructor together with the host.
    /// </summary>
    public Failure2 Execute(string a, string b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        using ServiceHost host = new ServiceHost();
        using ValueStore store = new ValueStore(host);
        {
            gkp source = new gkp(a, b, host);
            return Execute(source, host, c, d, e);
        }

    }
    public Failure2 Execute(string a, string b, ServiceHost c, ErrorDetails2 d, FeatureToggle e, string f)
    {
        using ValueStore store = new ValueStore(c);
        {
            gkp source = new gkp(a, b, c);
            return Execute(source, c, d, e, f);
        }

    }
    /// <summary>
    /// The host is not disposed here. It is still passed to Reopen after the ValueStore block has
    /// ended, so Reopen runs outside that scope.
    /// </summary>
    public ValueHolder8<Document8> Execute(Document8 a, ErrorDetails2 b, FeatureToggle c)
    {
        ServiceHost host = new ServiceHost();
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(host))
        {
            gkp source = new gkp(a);
            result = Execute(source, host, b, c);
        }
        return Reopen(host, result);
    }
    public ValueHolder8<Document8> Execute(Url a, ErrorDetails2 b, FeatureToggle c)
    {
        ServiceHost host = new ServiceHost();
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(host))
        {
            gkp source = new gkp(a, host);
            result = Execute(source, host, b, c);
        }
        return Reopen(host, result);
    }
    public ValueHolder8<Document8> Execute(Url a, ServiceHost b, ErrorDetails2 c, FeatureToggle d)
    {
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(b))
        {
            gkp source = new gkp(a, b);
            result = Execute(source, b, c, d);
        }

        return Reopen(b, result);
    }
    public ValueHolder8<Document8> Execute(string a, ErrorDetails2 b, FeatureToggle c)
    {
        ServiceHost host = new ServiceHost();
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(host))
        {
            gkp source = new gkp(a, host);
            result = Execute(source, host, b, c);
        }
        return Reopen(host, result);
    }
    public ValueHolder8<Document8> Execute(string a, ServiceHost b, ErrorDetails2 c, FeatureToggle d)
    {
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(b))
        {
            gkp source = new gkp(a, b);
            result = Execute(source, b, c, d);
        }

        return Reopen(b, result);
    }
    public ValueHolder8<Document8> Execute(string a, string b, ErrorDetails2 c, FeatureToggle d)
    {
        ServiceHost host = new ServiceHost();
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(host))
        {
            gkp source = new gkp(a, b, host);
            result = Execute(source, host, c, d);
        }
        return Reopen(host, result);
    }
    public ValueHolder8<Document8> Execute(string a, string b, ServiceHost c, ErrorDetails2 d, FeatureToggle e)
    {
        ValueHolder8<Document8> result;
        using (ValueStore store = new ValueStore(c))
        {
            gkp source = new gkp(a, b, c);
            result = Execute(source, c, d, e);
        }

        return Reopen(c, result);
    }
    /// <summary>
    /// A non-null GetSource() wins even when GetText() also holds a path. With neither, it returns
    /// a failure built with false as its second argument, and nothing is loaded.
    /// </summary>
    public Failure2 Execute(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        if (c.GetSource() != null)
            return SaveFromSource(a, b, c, d, e);
        if (!string.IsNullOrEmpty(c.GetText()))
            return SaveFromFile(a, b, c, d, e);
        return new Failure2(StringDecoder2.GetString(1580450843), false);
    }
    /// <summary>
    /// Uses the same selection as the save core but returns the loaded document, or a failed holder
    /// when both inputs are missing.
    /// </summary>
    public ValueHolder8<Document8> Execute(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d)
    {
        if (c.GetSource() != null)
            return LoadFromSource(a, b, c, d);
        if (!string.IsNullOrEmpty(c.GetText()))
            return LoadFromFile(a, b, c, d);
        return new ValueHolder8<Document8>(StringDecoder2.GetString(1580450843), false);
    }
    /// <summary>
    /// Returns b untouched when CheckFatal() is false. Otherwise it re-parses the document's outer
    /// HTML against its BaseURI in a fresh DocumentSession2 over the given host, disposes the
    /// original, and returns only the reopened document.
    /// </summary>
    private ValueHolder8<Document8> Reopen(ServiceHost a, ValueHolder8<Document8> b)
    {
        if (!b.CheckFatal())
            return b;
        DocumentSession2 session = new DocumentSession2(a);
        // The registration pair stays bound for the whole reopen and is released after the inner
        // session scope closes.
        using (Registrations.StreamRegistrations.BindPair(true, 10, session))
        {
            using (DisposableScope scope = new DisposableScope(session))
            {
                using (ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(RequestFactory2.Create(b.GetValue().DocumentElement.OuterHTML, new Url(b.GetValue().BaseURI))))
                {
                    // The original is disposed only after the new document is open, since the
                    // request above was built from its OuterHTML and BaseURI.
                    Document8 reopened = (Document8)session.OpenDocument(response);
                    b.GetValue().Dispose();
                    return new ValueHolder8<Document8>(reopened);
                }
            }
        }

    }
    /// <summary>
    /// Reads the whole file as text and loads it using the extension as the format, lower-cased
    /// with a decoded substring removed. A missing file throws from StreamReader instead of
    /// returning a failure.
    /// </summary>
    private Failure2 SaveFromFile(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        string fullPath = Path.GetFullPath(c.GetText());
        string extension = Path.GetExtension(fullPath).ToLower().Replace(StringDecoder2.GetString(1580704052), string.Empty);
        HtmlDocumentLoader loader = new HtmlDocumentLoader(a.dwza(), b);
        using (StreamReader streamReader = new StreamReader(fullPath))
        {
            string content = streamReader.ReadToEnd();
            using (Document8 document = loader.Load(content, extension, d))
            {
                LevelSettings2 settings = CreateSettings();
                document.flnu(e, settings);
                ReleaseSource(a);
            }
        }

        return Failure2.Empty;
    }
    /// <summary>
    /// Each save gets a fresh LevelSettings2 whose model has duvt set to 1.
    /// </summary>
    private LevelSettings2 CreateSettings()
    {
        LevelSettings2 settings = new LevelSettings2();
        settings.GetModel().duvt(1);
        return settings;
    }
    /// <summary>
    /// When aoug() is 0 this returns a failure before anything is loaded or saved. Otherwise the
    /// document is saved via flnu and disposed by its using block.
    /// </summary>
    private Failure2 SaveFromSource(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d, string e)
    {
        HtmlDocumentLoader loader = new HtmlDocumentLoader(a.dwza(), b);
        string text = c.GetSource().aoue();
        if (c.GetSource().aoug() == 0)
            return new ValueHolder8<Document8>(StringDecoder2.GetString(1580450870), false);

        using (Document8 document = loader.Load(text, c.GetSource().aoui(), d))
        {
            LevelSettings2 settings = CreateSettings();
            document.flnu(e, settings);
            ReleaseSource(a);
            return Failure2.Empty;
        }
    }
    /// <summary>
    /// Makes the same checks as SaveFromSource, but the loaded document is returned undisposed, so
    /// the caller owns it.
    /// </summary>
    private ValueHolder8<Document8> LoadFromSource(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d)
    {
        string text = c.GetSource().aoue();
        if (c.GetSource().aoug() == 0)
            return new ValueHolder8<Document8>(StringDecoder2.GetString(1580450870), false);

        HtmlDocumentLoader loader = new HtmlDocumentLoader(a.dwza(), b);
        Document8 document = loader.Load(text, c.GetSource().aoui(), d);
        ReleaseSource(a);
        return new ValueHolder8<Document8>(document);
    }
    /// <summary>
    /// The reader is disposed when the method returns, after its content has been read.
    /// </summary>
    private ValueHolder8<Document8> LoadFromFile(gkp a, ServiceHost b, ErrorDetails2 c, FeatureToggle d)
    {
        string fullPath = Path.GetFullPath(c.GetText());
        string extension = Path.GetExtension(fullPath).ToLower().Replace(StringDecoder2.GetString(1580704052), string.Empty);
        using StreamReader streamReader = new StreamReader(fullPath);
        HtmlDocumentLoader loader = new HtmlDocumentLoader(a.dwza(), b);
        string content = streamReader.ReadToEnd();
        Document8 document = loader.Load(content, extension, d);
        ReleaseSource(a);

        return new ValueHolder8<Document8>(document);
    }
    /// <summary>
    /// Disposes the gkp's document only when dwze() is true. Callers invoke this after Load has
    /// returned.
    /// </summary>
    private static void ReleaseSource(gkp a)
    {
        Document8 document = a.dwza();
        if (a.dwze())
            document.Dispose();
    }

    private sealed partial class ValueStore : ScopeGuard2<SecurityFlags>
    {
        /// <summary>
        /// Reads and writes the SecurityFlags state of the ServiceHost in store. The store field
        /// must be assigned first, or either call throws NullReferenceException.
        /// </summary>
        internal sealed class StoreHolder
        {
            public ServiceHost store;
            internal SecurityFlags GetValue()
            {
                return this.store.GetState();
            }
            internal void SetValue(SecurityFlags a)
            {
                this.store.SetState(a);
            }
        }
    }
}
