/*
 * Builds one registry of license-dependent hooks. The private constructor stores delegate
 * factories in TypeRegistry7 slots, keyed by delegate type plus a short or int tag, and callers
 * fetch those factories and dispose what they return. Most hooks first ask canRunWithHost or
 * canRunPlain, which accept a licensed configuration, a licensed registry entry found by object
 * hash, or a flag set through another registered factory. Only when that check fails do they
 * change output: footer or header text, drawn glyphs, replaced titles or items, or a cap on
 * exported nodes. Shared state is the static targets list guarded by syncRoot, plus the single
 * instance that GetInstance creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;

internal sealed partial class HookRegistry
{
    /// <summary>
    /// Created once by GetInstance; creating it is what fills the TypeRegistry7 slots the hooks are
    /// read from.
    /// </summary>
    private static HookRegistry instance;
    /// <summary>
    /// Guards both the creation of instance and every read or write of targets, so one lock covers
    /// both kinds of state.
    /// </summary>
    private static object syncRoot = new object();
    /// <summary>
    /// Each entry pairs a weak reference to a print session with a callback, so the list does not
    /// keep sessions alive; dead entries are pruned lazily by unregisterTarget.
    /// </summary>
    private static readonly List<Tuple<WeakReference, Func<bool>>> targets = new List<Tuple<WeakReference, Func<bool>>>();
    /// <summary>
    /// Looks up the license holder of owner in ObjectLicenseRegistry and registers the first item
    /// of pair under it, so the session's object inherits the owner's license entry; the Register
    /// result is discarded.
    /// </summary>
    private static readonly Action<object, Tuple<object, DocumentSession2>> registerSessionOwner = (owner, pair) =>
    {
        var registry = ObjectLicenseRegistry.Instance();
        var holder = registry.Find(owner);
        _ = registry.Register(holder, pair.Item1);
    };
    /// <summary>
    /// Same as registerSessionOwner but for a pair whose second item is a DomDocument; only
    /// pair.Item1 is registered.
    /// </summary>
    private static readonly Action<object, Tuple<object, DomDocument>> registerDocumentOwner = (owner, pair) =>
    {
        var registry = ObjectLicenseRegistry.Instance();
        var holder = registry.Find(owner);
        _ = registry.Register(holder, pair.Item1);
    };
    /// <summary>
    /// Returns true as soon as the configuration is Licensed, or the hash of document or
    /// document.Context maps to a licensed holder. Otherwise it calls the factory stored for
    /// Pair2&lt;object, bool&gt; under the int tag, passing state, and checks the host hash inside
    /// that using block. A match there returns true after the scope is disposed; without one, the
    /// result is whatever second item the factory left in state, false by default.
    /// </summary>
    private static readonly Func<DisposableBase2, DomDocument, bool> canRunWithHost = (host, document) =>
    {
        if (AssemblyResourceLoader.LoadConfig() == LicenseMode.Licensed)
            return true;
        if (document != null)
        {
            // Only reached when document is not null, since document.Context is read here.
            if (isLicensedHash(document.GetHashCode()) || isLicensedHash(document.Context.GetHashCode()))
                return true;
        }
        // The second item starts false, so unless the registered factory sets it the method
        // reports not licensed.
        var state = new Pair2<object, bool>(document, false);
        using (TypeRegistry7<Func<Pair2<object, bool>, IDisposable>>.Get<int>()(state))
        {
            if (host != null && isLicensedHash(host.GetHashCode()))
                return true;
        }
        return state.GetSecond();
    };
    /// <summary>
    /// Same decision as canRunWithHost without the document and context hash checks; only owner's
    /// hash is tested inside the scope.
    /// </summary>
    private static readonly Func<object, DomDocument, bool> canRunPlain = (owner, document) =>
    {
        if (AssemblyResourceLoader.LoadConfig() == LicenseMode.Licensed)
            return true;
        var state = new Pair2<object, bool>(document, false);
        using (TypeRegistry7<Func<Pair2<object, bool>, IDisposable>>.Get<int>()(state))
        {
            if (owner != null && isLicensedHash(owner.GetHashCode()))
                return true;
        }
        return state.GetSecond();
    };
    /// <summary>
    /// Writes into the caller's pair whether the configuration is Licensed; the document item is
    /// left as it was.
    /// </summary>
    private static readonly Action<Pair2<DomDocument, bool>> reportLicense = value =>
    {
        value.SetSecond(AssemblyResourceLoader.LoadConfig() == LicenseMode.Licensed);
    };
    /// <summary>
    /// A hash counts as licensed only when the registry has a holder for it and that holder's First
    /// value is LicenseState.Licensed; an unknown hash gives false.
    /// </summary>
    private static readonly Func<int, bool> isLicensedHash = hash =>
    {
        var holder = ObjectLicenseRegistry.Instance().FindByHash(hash);
        return (holder != null && (LicenseState)holder.First == LicenseState.Licensed);
    };
    /// <summary>
    /// Starts from a default text formatted from five decoded parts and returns it whenever the
    /// licence check passes. Otherwise it looks up a holder for document, then document.Context,
    /// then host, and returns the default if none is found or the holder is Licensed. For an
    /// unlicensed holder, a stored message chunk replaces the default.
    /// </summary>
    private static Func<DisposableBase2, DomDocument, string> buildFooterText = (host, document) =>
    {
        string text = Base64Decoder.DecodeUtf8(string.Format(StringDecoder2.GetString(1580324129), new object[]
        {
            StringDecoder2.GetString(1580324303),
            StringDecoder2.GetString(1580324332),
            StringDecoder2.GetString(1580324336),
            StringDecoder2.GetString(1580324246),
            StringDecoder2.GetString(1580324281)
        }));
        if (canRunWithHost(host, document))
            return text;
        // The lookup order matters: a holder found for the document wins over one for its context,
        // which wins over the host's.
        Func<object, ValueHolder23> findSource = owner => ObjectLicenseRegistry.Instance().Find(owner);
        ValueHolder23 source = null;
        if (document != null)
        {
            source = findSource(document);
            if (source == null)
                source = findSource(document.Context);
        }
        if (source == null && host != null)
            source = findSource(host);
        if (source == null)
            return text;
        if ((LicenseState)source.First != LicenseState.Licensed)
        {
            // When the message store gives a null chunk or null bytes, the method falls through
            // and returns the default text.
            ByteChunk chunk = LicenseMessageStore.GetMessage(source);
            if (chunk != null && chunk.Bytes != null)
            {
                if (chunk.Bytes.Length != 0)
                {
                    byte[] decoded = new byte[chunk.Bytes.Length];
                    // Each byte is XORed with the constant and truncated back to a byte before
                    // UTF-8 decoding. An empty array yields an empty string rather than the
                    // default text.
                    for (int i = 0; i < chunk.Bytes.Length; i++)
                        decoded[i] = (byte)(chunk.Bytes[i] ^ 417);
                    return Encoding.UTF8.GetString(decoded, 0, decoded.Length);
                }
                return string.Empty;
            }
        }
        return text;
    };
    /// <summary>
    /// Greedily packs the space-split words into lines that stay narrower than region.Width, then
    /// centres each line horizontally. The whole block is centred vertically, shifted by yoffset.
    /// Split always gives at least one element, so words[0] exists even for an empty string.
    /// </summary>
    private static readonly Action<string, float, IGraphicsContext2, RectangleF, float> wrapText = (txt, lineHeight, context, region, yoffset) =>
    {
        string[] words = txt.Split(' ');
        var lines = new List<string>();
        var currentLine = words[0];
        string test;
        for (int i = 1; i < words.Length; i++)
        {
            // A line grows only while the measured candidate is strictly narrower than the region.
            // A single word wider than the region still becomes its own line.
            test = currentLine + StringDecoder2.GetString(1580706615) + words[i];
            if (context.MeasureString(test) < region.Width)
            {
                currentLine = test;
            }
            else
            {
                lines.Add(currentLine);
                currentLine = words[i];
            }
        }
        lines.Add(currentLine);
        var tot = lines.Count * lineHeight;
        // Example: a region height of 100 holding 3 lines of height 20 gives tot 60 and off = 20 +
        // yoffset.
        var off = (region.Height - tot) / 2 + yoffset;
        string s;
        float w;
        for (int j = 0; j < lines.Count; j++)
        {
            s = lines[j];
            w = context.MeasureString(s);
            float xoff = (region.Width - w) / 2;
            context.DrawString(s, region.X + xoff, region.Y + off + j * lineHeight);
        }
    };
    /// <summary>
    /// Points at this class's static ApplyStream; the constructor's stream hook calls it only when
    /// the licence check fails.
    /// </summary>
    private static Action<DomDocument, MemoryStream> applyStream = ApplyStream;
    /// <summary>
    /// Repeats the licence check so a direct call adds nothing when licensed, then passes the
    /// footer text to ChartSeriesBuilder for the given layout.
    /// </summary>
    private static Action<DisposableBase2, DomDocument, PageFlowLayout> writeHeader = (host, document, layout) =>
    {
        if (canRunWithHost(host, document))
            return;
        string text = buildFooterText(host, document);
        ChartSeriesBuilder.BuildSeries(document, layout, text);
    };
    /// <summary>
    /// Draws text as filled glyph outlines on a new page of session. It sets one complete stroke
    /// and fill state, then moves to origin. For each character it fills the glyph path, scaled by
    /// fontSize over font.GetLeft(), then shifts right by the character's measured advance.
    /// Whitespace is not filled but still advances the position, so spacing is kept.
    /// </summary>
    private static readonly Action<IGraphicsFactory, IPrintSession, ITextMetrics, float, IColorProvider, string, PointF> drawGlyphs = (factory, session, metrics, fontSize, color, text, origin) =>
    {
        IFontMetrics font = metrics.GetFontFamily();
        float scale = fontSize / font.GetLeft();
        session.BeginPage();
        session.GetGraphics().SetLineWidth(1f);
        session.GetGraphics().SetLineCap(BorderStyle4.Butt);
        session.GetGraphics().SetMiterLimit(10f);
        session.GetGraphics().SetLineJoin(Alignment5.Miter);
        session.GetGraphics().SetDashPhase(0f);
        session.GetGraphics().SetDashPattern(null);
        session.GetGraphics().SetStrokeColor(color);
        session.GetGraphics().SetFillColor(color);
        session.GetGraphics().Transform(factory.SetMatrix(1f, 0f, 0f, 1f, origin.X, origin.Y));
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (!CharClass.IsWhiteSpace(ch))
            {
                int glyph = font.GetOrigin().MapChar(ch).GetGlyphIndex();
                PathPointTracker tracker = new PathPointTracker(session);
                // The glyph path is replayed into a PathPointTracker bound to session, which
                // builds the path that the following SetFill call fills with the non-zero rule.
                font.GetGlyphPath(glyph).WriteTo((IPathSink)tracker, scale);
                session.SetFill(FillRule3.NonZero);
            }
            session.GetGraphics().Transform(factory.SetMatrix(1f, 0f, 0f, 1f, metrics.MeasureChar(ch), 0f));
        }
        session.EndPage();
    };
    /// <summary>
    /// Points at this class's static ApplyPrintSession, used by the print-session hook when the
    /// licence check fails.
    /// </summary>
    private static Action<DomDocument, IPrintSession> applyPrintSession = ApplyPrintSession;
    /// <summary>
    /// Walks targets from the end so RemoveAt never shifts an entry not yet visited. Entries whose
    /// session has been collected are removed on the way. The walk stops after removing the first
    /// live match, so if a session was registered twice, only its later registration goes.
    /// </summary>
    private static readonly Action<IPrintSession> unregisterTarget = (target) =>
    {
        object lockObject = syncRoot;
        var lockTaken = false;
        try
        {
            // Monitor.Enter with lockTaken ensures Exit in finally runs only if the lock was
            // actually acquired.
            Monitor.Enter(lockObject, ref lockTaken);
            for (int i = targets.Count - 1; i >= 0; i--)
            {
                var entry = targets[i];
                if (entry.Item1.IsAlive)
                {
                    if (entry.Item1.Target == (object)target)
                    {
                        targets.RemoveAt(i);
                        break;
                    }
                }
                else
                {
                    targets.RemoveAt(i);
                }
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(lockObject);
        }
    };
    /// <summary>
    /// Appends without checking for duplicates; the same session can appear more than once, each
    /// with its own callback.
    /// </summary>
    private static readonly Action<IPrintSession, Func<bool>> registerTarget = (target, callback) =>
    {
        object lockObject = syncRoot;
        var lockTaken = false;
        try
        {
            Monitor.Enter(lockObject, ref lockTaken);
            targets.Add(new Tuple<WeakReference, Func<bool>>(new WeakReference((object)target), callback));
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(lockObject);
        }
    };
    /// <summary>
    /// Writes the footer text wrapped between an opening and a closing fragment, each decoded from
    /// pieces. The shape depends on whether element.NamespaceURI equals a decoded reference string
    /// and, if it does, whether element has a prefix. With a prefix, the prefix is written between
    /// two decoded segments on both sides.
    /// </summary>
    private static Action<DomDocument, Element6, TextWriter> writeNamespaceOpen = (document, element, writer) =>
    {
        string text = buildFooterText(null, document);
        StringBuilder ct = new StringBuilder(StringDecoder2.GetString(1580323946));
        ct.Append(StringDecoder2.GetString(1580323956)).Append(StringDecoder2.GetString(1580323840));
        bool b = string.Equals(Base64Decoder.DecodeUtf8(ct.ToString()), element.NamespaceURI);
        // The builder is reused; clearing it after the comparison keeps the reference string out
        // of the fragments built next.
        ct.Length = 0;
        if (!b)
            ct.Append(StringDecoder2.GetString(1580323885)).Append(StringDecoder2.GetString(1580323902)).Append(StringDecoder2.GetString(1580324038))
                .Append(StringDecoder2.GetString(1580324053)).Append(StringDecoder2.GetString(1580324095)).Append(StringDecoder2.GetString(1580323983))
                .Append(StringDecoder2.GetString(1580323994)).Append(StringDecoder2.GetString(1580324030)).Append(StringDecoder2.GetString(1580324685))
                .Append(StringDecoder2.GetString(1580324703)).Append(StringDecoder2.GetString(1580324707)).Append(StringDecoder2.GetString(1580324722));
        else if (string.IsNullOrEmpty(element.Prefix))
            ct.Append(StringDecoder2.GetString(1580324637)).Append(StringDecoder2.GetString(1580324647)).Append(StringDecoder2.GetString(1580324658))
                .Append(StringDecoder2.GetString(1580324803)).Append(StringDecoder2.GetString(1580324818)).Append(StringDecoder2.GetString(1580324834))
                .Append(StringDecoder2.GetString(1580324852)).Append(StringDecoder2.GetString(1580324743)).Append(StringDecoder2.GetString(1580324757))
                .Append(StringDecoder2.GetString(1580324776)).Append(StringDecoder2.GetString(1580324797)).Append(StringDecoder2.GetString(1580324785));
        else
        {
            ct.Append(StringDecoder2.GetString(1580324417));
            writer.Write(Base64Decoder.DecodeUtf8(ct.ToString()));
            writer.Write(element.Prefix);
            ct.Length = 0;
            ct.Append(StringDecoder2.GetString(1580324442)).Append(StringDecoder2.GetString(1580324455)).Append(StringDecoder2.GetString(1580324468))
                .Append(StringDecoder2.GetString(1580324356)).Append(StringDecoder2.GetString(1580324375)).Append(StringDecoder2.GetString(1580324390))
                .Append(StringDecoder2.GetString(1580324406)).Append(StringDecoder2.GetString(1580324551)).Append(StringDecoder2.GetString(1580324565))
                .Append(StringDecoder2.GetString(1580324581)).Append(StringDecoder2.GetString(1580324601)).Append(StringDecoder2.GetString(1580324494));
        }
        writer.Write(Base64Decoder.DecodeUtf8(ct.ToString()));
        writer.Write(text);
        ct.Length = 0;
        // The closing fragment uses the same three-way choice as the opening one, so the two
        // always match in form.
        if (!b)
            ct.Append(StringDecoder2.GetString(1580324510)).Append(StringDecoder2.GetString(1580324524)).Append(StringDecoder2.GetString(1580324513));
        else if (string.IsNullOrEmpty(element.Prefix))
            ct.Append(StringDecoder2.GetString(1580324529)).Append(StringDecoder2.GetString(1580323146)).Append(StringDecoder2.GetString(1580323164));
        else
        {
            ct.Append(StringDecoder2.GetString(1580323152));
            writer.Write(Base64Decoder.DecodeUtf8(ct.ToString()));
            writer.Write(element.Prefix);
            ct.Length = 0;
            ct.Append(StringDecoder2.GetString(1580323173)).Append(StringDecoder2.GetString(1580323196)).Append(StringDecoder2.GetString(1580323190));
        }
        writer.Write(Base64Decoder.DecodeUtf8(ct.ToString()));
    };
    /// <summary>
    /// Registers document under the license holder of its owner's active document, so a new
    /// document shares that holder's state. The bool argument is not read, and nothing happens when
    /// there is no owner or no active document.
    /// </summary>
    private static readonly Action<DomDocument, bool> activateDocument = (document, flag) =>
    {
        if (document.Context.GetOwner() != null && document.Context.GetOwner().ActiveDocument != null)
        {
            var holder = ObjectLicenseRegistry.Instance().Find(document.Context.GetOwner().ActiveDocument);
            _ = ObjectLicenseRegistry.Instance().Register(holder, document);
        }
    };
    /// <summary>
    /// Does anything only when the section is enabled. It counts the nodes one level below document
    /// that pass a NodeClassifier, combined with a FlagFilter2 when the section names a document.
    /// For a non-zero count it caps the first payload item at ceil(count × scale(count)). Either
    /// way it wraps the second payload item in a ProtectedTextFilter, flagged by whether any node
    /// was found.
    /// </summary>
    private static readonly Action<DomDocument, ReportSection2, Pair2<ITimedValue, FilterContext>> exportPlacement = (document, desiredOptions, payload) =>
    {
        if (desiredOptions.IsEnabled())
        {
            NodeFlagSource filter = new NodeClassifier();
            if (desiredOptions.Document() != null)
                filter = CompositeRule.Combine(new FlagFilter2(desiredOptions.Document()), filter);
            using (INodeIterator2 iterator = ((IDomTreeFactory)document).CreateIterator((Node4)document, 1L, (INodeFilter)filter))
            {
                int count = 0;
                while (iterator.NextNode() != null)
                    count++;
                bool check = false;
                if (count != 0)
                {
                    check = true;
                    // With the scale the constructor registers (1 below 20, 0.75 below 50, else
                    // 0.5), 40 nodes give a limit of 30 and 100 nodes give 50.
                    int limit = (int)System.Math.Ceiling((double)(count * TypeRegistry7<Func<int, float>>.Get<float>()(count)));
                    payload.SetFirst(CombinedMask.Combine(desiredOptions.Document(), new NodeFilter(limit)));
                }
                payload.SetSecond(new ProtectedTextFilter(payload.GetSecond(), document, check));
            }
        }
    };
    /// <summary>
    /// Replaces the text of a spread-out share of kind-1 records, about one in ten of the eligible
    /// ones and at least one. Each replacement starts with the marker text and keeps the rest of
    /// the original beyond the marker's length, so the length is unchanged. Excluded records and
    /// texts shorter than the marker are skipped.
    /// </summary>
    private static Action<DomDocument, List<Tuple<string, EntryValue2, string>>> shortenTitles = (document, records) =>
    {
        Pair2<int, string> marker = new Pair2<int, string>(42, StringDecoder2.GetString(1580323080));
        // The empty using block exists for its side effect. The factory the constructor registers
        // for this type under the int tag sets marker's second item to the footer text, so the
        // checks below measure and insert that text.
        using (TypeRegistry7<Func<DomDocument, Pair2<int, string>, IDisposable>>.Get<int>()(document, marker))
        {
        }
        int eligible = 0;
        foreach (var issueInfo in records)
        {
            if (issueInfo.Item2.GetKind() == 1)
            {
                var text = issueInfo.Item2.GetText();
                if (text != null && text.Length >= marker.GetSecond().Length && !IsExcluded(issueInfo))
                    eligible++;
            }
        }
        // Example: 25 eligible records give ceil(2.5) = 3 replacements; 0 eligible still gives a
        // limit of 1.
        int limit = (int)System.Math.Ceiling(eligible / 10d);
        if (limit == 0)
            limit = 1;
        string tx = null;
        string q;
        int seen = 0, next = 0, replaced = 0;
        for (int y = 0; y < records.Count; y++)
        {
            var issueInfo = records[y];
            var entry = issueInfo.Item2;
            if (entry.GetKind() == 1 && !IsExcluded(issueInfo))
            {
                var first = issueInfo.Item1;
                var third = issueInfo.Item3;
                q = entry.GetText();
                if (q.Length >= marker.GetSecond().Length)
                {
                    // seen counts candidates in order and next starts at 0, so the first candidate
                    // is always replaced. Each later one is picked when seen reaches a new next
                    // drawn between next + 1 and next + 10, spreading the replacements out.
                    if (replaced < limit && seen == next)
                    {
                        if (q.Length == marker.GetSecond().Length)
                        {
                            tx = marker.GetSecond();
                        }
                        else
                        {
                            tx = marker.GetSecond() + q.Substring(marker.GetSecond().Length);
                        }
                        records[y] = new Tuple<string, EntryValue2, string>(first, EntryValue2.FromText(tx), third);
                        next = RandomHelper.NextIntRange(next + 1, next + 10);
                        replaced++;
                    }
                    seen++;
                }
            }
        }
    };
    /// <summary>
    /// Replaces a spread of printable items, those of kind 0 with non-blank first text, with the
    /// footer text. The item's second text is kept. The footer text is padded with the tail of the
    /// original when the original is longer, so the length does not shrink.
    /// </summary>
    private static Action<List<ValueHolder15>, Document8> truncateItems = (items, document) =>
    {
        var value = buildFooterText(null, (DomDocument)document);
        var printable = items.FindAll(item => item.GetKind() == 0 && !string.IsNullOrEmpty(item.GetFirstText().Trim()));
        var count = printable.Count;
        // Example: 30 printable items use 30 percent, giving k = 9 and step = floor(30 / 9) = 3,
        // so indices 0, 3 … 24 are replaced. 10 items use 15 percent, giving k = 2 and step 5.
        // Zero items give k = 0 and return.
        int percent = count < 20 ? 15 : count < 45 ? 30 : 45;
        double k = System.Math.Ceiling(count * 0.01 * percent);
        if (k <= 0)
            return;
        var step = (int)System.Math.Floor(count / k);
        var index = 0;
        for (int i = (int)k; i > 0; i--, index += step)
        {
            var source = printable[index];
            // IndexOf finds the position in the full list, because printable is a filtered copy
            // and its indices differ from those of items.
            int j = items.IndexOf(source);
            var replacement = new ValueHolder15(value.Length > source.GetFirstText().Length ? value : value + source.GetFirstText().Substring(value.Length), items[j].GetSecondText());
            items[j] = replacement;
        }
    };
    /// <summary>
    /// Resets the triple to 0, true and a new 25-element array in which every slot is set to true.
    /// </summary>
    private static readonly Action<Triple2<int, bool, bool[]>> fillBuffer = buffer =>
    {
        buffer.SetFirst(0);
        buffer.SetSecond(true);
        buffer.SetThird(new bool[25]);
        for (int i = 0; i < buffer.GetThird().Length; i++)
        {
            buffer.GetThird()[i] = buffer.GetSecond();
        }
    };

    /// <summary>
    /// Fills the registry slots the hooks are read from. Most factories wrap their work in
    /// Disposables.CreateScope, and nearly every one that alters output first checks canRunWithHost
    /// or canRunPlain, so a licensed run leaves the caller's data alone.
    /// </summary>
    private HookRegistry()
    {
        // The stored 4 is read back by the flag and counter hooks below as the value set when the
        // licence check fails.
        TypeRegistry7<int>.Register<short>(4);
        // Scale used by exportPlacement: 1 below 20 nodes, 0.75 below 50, 0.5 from 50 up.
        Func<int, float> scale = count => count < 20 ? 1f : count < 50 ? 0.75f : 0.5f;
        TypeRegistry7<Func<int, float>>.Register<float>(scale);
        TypeRegistry7<float>.Register<short>(0.5f);
        TypeRegistry7<Func<DomDocument, MemoryStream, IDisposable>>.Register<short>((document, stream) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, document))
                applyStream(document, stream);
        }));
        TypeRegistry7<Func<DisposableBase2, DomDocument, PageFlowLayout, IDisposable>>.Register<short>((host, document, layout) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(host, document))
                writeHeader(host, document, layout);
        }));
        TypeRegistry7<Func<Pair2<int, bool>, object, DomDocument, IDisposable>>.Register<short>((flag, owner, document) => Disposables.CreateScope(() =>
        {
            if (!canRunPlain(owner, document))
                flag.SetFirst(TypeRegistry7<int>.Get<short>());
        }));
        // counter always receives the check result. Its second item is -1 when licensed and
        // otherwise the int stored above, 4 with the values set here.
        TypeRegistry7<Func<DisposableBase2, DomDocument, Pair2<bool, int>, IDisposable>>.Register<short>((host, document, counter) => Disposables.CreateScope(() =>
        {
            counter.SetFirst(canRunWithHost(host, document));
            counter.SetSecond(counter.GetFirst() ? -1 : TypeRegistry7<int>.Get<short>());
        }));
        TypeRegistry7<Func<DomDocument, IPrintSession, IDisposable>>.Register<short>((document, session) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, document))
                applyPrintSession(document, session);
        }));
        TypeRegistry7<Func<DomDocument, Element6, TextWriter, IDisposable>>.Register<short>((document, element, writer) => Disposables.CreateScope(() =>
        {
            writeNamespaceOpen(document, element, writer);
        }));
        // Registered under the int tag, and used by shortenTitles to obtain the footer text
        // through marker.
        TypeRegistry7<Func<DomDocument, Pair2<int, string>, IDisposable>>.Register<int>((document, format) => Disposables.CreateScope(() =>
        {
            format.SetSecond(buildFooterText(null, document));
        }));
        TypeRegistry7<Func<DomDocument, ReportSection2, Pair2<ITimedValue, FilterContext>, IDisposable>>.Register<int>((document, section, payload) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, document))
                exportPlacement(document, section, payload);
        }));
        TypeRegistry7<Func<DomDocument, List<Tuple<string, EntryValue2, string>>, IDisposable>>.Register<int>((document, records) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, document))
                shortenTitles(document, records);
        }));
        TypeRegistry7<Func<DomDocument, bool, IDisposable>>.Register<int>((document, flag) => Disposables.CreateScope(() =>
        {
            activateDocument(document, flag);
        }));
        TypeRegistry7<Func<Pair2<int, bool>, IDisposable>>.Register<short>(threshold => Disposables.CreateScope(() =>
        {
            threshold.SetSecond(isLicensedHash(threshold.GetFirst()));
        }));
        TypeRegistry7<Func<Pair2<DomDocument, bool>, IDisposable>>.Register<short>(value => Disposables.CreateScope(() =>
        {
            reportLicense(value);
        }));
        // Returns a RegistrationScope for owner directly; the service provider argument is not
        // used.
        TypeRegistry7<Func<object, IServiceProvider, IDisposable>>.Register<short>((owner, services) => new RegistrationScope(owner));
        TypeRegistry7<Func<object, Tuple<object, DocumentSession2>, IDisposable>>.Register<short>((owner, pair) => Disposables.CreateScope(() =>
        {
            registerSessionOwner(owner, pair);
        }));
        TypeRegistry7<Func<object, Tuple<object, DomDocument>, IDisposable>>.Register<short>((owner, pair) => Disposables.CreateScope(() =>
        {
            registerDocumentOwner(owner, pair);
        }));
        TypeRegistry7<Func<IPrintSession, Func<bool>, IDisposable>>.Register<short>((session, callback) => Disposables.CreateScope(() =>
        {
            registerTarget(session, callback);
        }));
        TypeRegistry7<Func<IPrintSession, IDisposable>>.Register<int>(session => Disposables.CreateScope(() =>
        {
            unregisterTarget(session);
        }));
        TypeRegistry7<Func<List<ValueHolder15>, Document8, Tuple<int, string>, IDisposable>>.Register<int>((items, document, options) => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, (DomDocument)document))
                truncateItems(items, document);
        }));
        // Checks with no host and no document, so only a Licensed configuration or the state
        // factory can prevent fillBuffer.
        TypeRegistry7<Func<Triple2<int, bool, bool[]>, IDisposable>>.Register<int>(buffer => Disposables.CreateScope(() =>
        {
            if (!canRunWithHost(null, null))
                fillBuffer(buffer);
        }));
    }

    /// <summary>
    /// A record is excluded when its third item equals one of three decoded strings or its first
    /// item equals one of three others. Comparison is ordinal string equality.
    /// </summary>
    private static bool IsExcluded(Tuple<string, EntryValue2, string> entry)
    {
        var third = entry.Item3;
        if (third == StringDecoder2.GetString(1580664456) || (third == StringDecoder2.GetString(1580472800) || third == StringDecoder2.GetString(1580360806)))
            return true;
        var first = entry.Item1;
        if (first == StringDecoder2.GetString(1580360806) || (first == StringDecoder2.GetString(1580323099) || first == StringDecoder2.GetString(1580472800)))
            return true;
        return false;
    }

    /// <summary>
    /// Double-checked creation: the unlocked test skips the lock once instance exists, and the
    /// second test under syncRoot keeps two threads from both running the constructor.
    /// </summary>
    internal static HookRegistry GetInstance()
    {
        if (instance == null)
        {
            var lockObject = syncRoot;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                if (instance == null)
                {
                    instance = new HookRegistry();
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(lockObject);
            }
        }
        return instance;
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    internal ulong GetVersion()
    {
        return 0UL;
    }
}
