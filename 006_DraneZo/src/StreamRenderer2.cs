/*
 * Stream renderer whose public Render overloads turn a single stream, a list or an array, plus an
 * optional timeout, into a cancellation token. They then delegate to the Render overload that
 * takes a session, a host, a token and the streams. A negative timeout means no time limit. The
 * private helpers find a package's first link and gather linked sources of two kinds. Before
 * returning a document source, LoadDocumentSource opens it while collecting certain records, and
 * it reopens the document with a different media type when any are found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scope(ElementKind.Renderer)]
internal sealed partial class StreamRenderer2 : Renderer<Stream>
{
    public override void Render(IPrintSession session, TimeSpan timeout, params Stream[] streams)
    {
        CancellationTokenSource source = new CancellationTokenSource();
        try
        {
            // The overloads pass -1 ms to mean no limit, which skips CancelAfter. A timeout of
            // zero requests cancellation at once.
            if (timeout.TotalMilliseconds >= 0.0)
            {
                source.CancelAfter(timeout);
            }

            // Each call uses a fresh ServiceHost.
            Render(session, new ServiceHost(), source.Token, streams);
        }
        finally
        {
            // The source is disposed as soon as the inner Render returns, so its token is only
            // meant for the duration of that call.
            source.Dispose();
        }
    }

    public override void Render(IPrintSession session, CancellationToken token, params Stream[] streams)
    {
        Render(session, new ServiceHost(), token, streams);
    }

    public void Render(IPrintSession session, Stream stream, ServiceHost host)
    {
        Render(session, stream, host, TimeSpan.FromMilliseconds(-1.0));
    }

    public void Render(IPrintSession session, Stream stream, ServiceHost host, TimeSpan timeout)
    {
        CancellationTokenSource source = new CancellationTokenSource();
        try
        {
            if (timeout.TotalMilliseconds >= 0.0)
            {
                source.CancelAfter(timeout);
            }

            Render(session, host, source.Token, stream);
        }
        finally
        {
            source.Dispose();
        }
    }

    public void Render(IPrintSession session, IList<Stream> streams, ServiceHost host)
    {
        Render(session, streams, host, TimeSpan.FromMilliseconds(-1.0));
    }

    public void Render(IPrintSession session, IList<Stream> streams, ServiceHost host, TimeSpan timeout)
    {
        // The list is copied into an array to match the params overload.
        Stream[] streamArray = new Stream[streams.Count];
        streams.CopyTo(streamArray, 0);
        CancellationTokenSource source = new CancellationTokenSource();
        try
        {
            if (timeout.TotalMilliseconds >= 0.0)
            {
                source.CancelAfter(timeout);
            }

            Render(session, host, source.Token, streamArray);
        }
        finally
        {
            source.Dispose();
        }
    }

    /// <summary>
    /// Returns the first non-null link in package order, or null when there are no links or every
    /// link is null.
    /// </summary>
    private ElementItem.xbw FindFirstLink(DocumentPackage package)
    {
        foreach (ElementItem current in package.GetLinks())
        {
            ElementItem.xbw link = current.gchh();
            if (link != null)
            {
                return link;
            }
        }
        return null;
    }

    private void CollectLinkedSources(DocumentSession2 session, DocumentPackage package, List<EnumerableSourceBase> sources, BindingHost bindings, CancellationToken token)
    {
        List<EnumerableSourceBase> sourceList = new List<EnumerableSourceBase>();
        foreach (ElementItem current in package.GetLinks())
        {
            ElementItem.xbw[] array = current.gchi();
            for (int i = 0; i < array.Length; i++)
            {
                ElementItem.xbw link = array[i];
                string kind = link.gcib();
                // The kind is lowercased with the invariant culture so matching ignores case, and
                // kinds that match neither string are skipped.
                string text = kind.ToLower(CultureInfo.InvariantCulture);
                if (!(text == StringDecoder2.GetString(1580375489)))
                {
                    if (!(text == StringDecoder2.GetString(1580722515)))
                        continue;
                    sourceList.Add(LoadSvgSource(link, session));
                    continue;
                }
                sourceList.Add(LoadDocumentSource(link, session, token));
            }
        }
        if (sourceList.Count != 0)
        {
            // The first source is wrapped in SymbolBinding and the last in SettingsHolder. With a
            // single source, the order of these two lines produces
            // SettingsHolder(SymbolBinding(source)).
            sourceList[0] = new SymbolBinding(sourceList[0], bindings);
            sourceList[sourceList.Count - 1] = new SettingsHolder(sourceList[sourceList.Count - 1], bindings);
        }
        sources.AddRange(sourceList);
    }

    private EnumerableSourceBase LoadSvgSource(ElementItem.xbw link, DocumentSession2 session)
    {
        ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(new HttpRequestOptions(link.gchz()));
        SvgDocument document = (SvgDocument)session.CreateSession().OpenDocument(response);
        // The document and session stay bound to this renderer while the enumerator is
        // constructed, and the binding is released when the method returns.
        using (Registrations.TupleRegistrations.BindObjectTuple(this, new Tuple<object, DocumentSession2>(document, session)))
        {
            return new ElementSetEnumerator(this, document);
        }
    }

    private sealed class NodeCollector : SelectorMatcher
    {
        private readonly List<IDataRecord> collected = new List<IDataRecord>();

        public NodeCollector()
        {
        }

        public override bool Matches(IDataRecord record)
        {
            // Records whose Alignment is not 1 are collected. Returning false means no record
            // counts as a match.
            if (record.Alignment != 1)
            {
                collected.Add(record);
            }
            return false;
        }

        public List<IDataRecord> GetCollected()
        {
            return collected;
        }
    }

    private EnumerableSourceBase LoadDocumentSource(ElementItem.xbw link, DocumentSession2 session, CancellationToken token)
    {
        Document8 document;
        ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(new HttpRequestOptions(link.gchz()));
        response.GetData().dhng().chdu((MediaType)link.gcib());
        NodeCollector collector = new NodeCollector();
        DocumentSession2 child = session.CreateSession();
        // The collector is registered as the SelectorMatcher only while the first document is
        // opened.
        using (child.PushScope(services => ServiceCollectionExtensions.AddTransient<SelectorMatcher>(services, collector)))
        {
            document = (Document8)child.OpenDocument(response);
        }
        // If anything was collected, the first document is disposed and the resource is fetched
        // again. The retry is tagged with Config2.Tokens.Token01 and opened in a new session
        // without the collector.
        if (collector.GetCollected().Count > 0)
        {
            document.Dispose();
            ResponseWrapper retry = session.Network.__n61547298c86b620522d4f125(new HttpRequestOptions(link.gchz()));
            retry.GetData().dhng().chdu(Config2.Tokens.Token01);
            document = (Document8)session.CreateSession().OpenDocument(retry);
        }
        // The resulting document is wrapped in a page flow layout that receives the caller's
        // token.
        return new PageFlowLayout(this, (DomDocument)document, token);
    }
}
