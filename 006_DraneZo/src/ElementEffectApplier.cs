/// <summary>
/// Runs an effect for each element reached from a set of items or elements and writes its output to
/// a tst stream. Both entry points wrap their inputs in WidgetCollection nodes for ApplyToNodes,
/// which walks them with an fbr enumerator. For each element it installs a new layout, scope and
/// context on the document, may widen the page settings to fit a value read from the element, and
/// writes the built effect to an output made from the stream. It then restores the document's
/// context services.
/// </summary>
internal sealed class ElementEffectApplier : StreamRunnerBase<mqk>
{
    public override void Apply(tst stream, System.TimeSpan timeout, params mqk[] items)
    {
        ApplyToItems(stream, true, timeout, items);
    }

    private void ApplyToItems(tst stream, bool finish, System.TimeSpan timeout, params mqk[] items)
    {
        var nodes = new DocumentNodeBase[items.Length];
        for (int i = 0; i < items.Length; i++)
            nodes[i] = new WidgetCollection(items[i]);
        ApplyToNodes(stream, finish, timeout, nodes);
    }

    internal void Apply(tst stream, params xdb[] elements)
    {
        ApplyCore(stream, true, elements);
    }

    /// <summary>
    /// With finish false the final stream call is left out; this path also uses TimeSpan.Zero as
    /// the timeout.
    /// </summary>
    internal void ApplyCore(tst stream, bool finish, params xdb[] elements)
    {
        var nodes = new DocumentNodeBase[elements.Length];
        for (int i = 0; i < elements.Length; i++)
            nodes[i] = new WidgetCollection(elements[i]);
        ApplyToNodes(stream, finish, System.TimeSpan.Zero, nodes);
    }

    private void ApplyToNodes(tst stream, bool finish, System.TimeSpan timeout, params DocumentNodeBase[] nodes)
    {
        // An empty list returns before the try block, so the final stream call is skipped even
        // when finish is true.
        if (nodes.Length == 0)
            return;

        // The disposable from this call is held only while atdk runs and is released before
        // enumeration starts.
        using (nkf<svs<tst, dbs, System.IDisposable>>.dlry<tst>().Invoke(stream, this))
        {
            atdk(stream.__ne6caaa50b624207f9640e9fc().arpu());
        }
        try
        {
            using (fbr enumerator = new fbr(this, nodes[0].__n92f4bdfe4fe23bfef8512f87(), nodes, stream))
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current == null)
                        continue;

                    var element = ((twb)(object)enumerator.Current).etqf();
                    if (element == null)
                        continue;

                    var document = element.OwnerDocument;
                    // Saved so that the outer finally can put back the ggq service that this
                    // element's layout replaces.
                    var previousLayout = ((bzm)document.Context).__nc39ac3192daa44cbb7dcb2df<ggq>();
                    try
                    {
                        // mqk documents get their settings from eil.bbck; any other document uses
                        // the stream's settings unchanged.
                        var settings = (object)document is mqk ? eil.bbck(stream.__ne6caaa50b624207f9640e9fc(), document) : stream.__ne6caaa50b624207f9640e9fc();

                        var scope = new ezt(document.adrc(), settings);
                        try
                        {
                            // Matched by acqu in the outer finally.
                            document.adrc().TaskDispatcher.acqv(timeout);
                            ((bzm)document.Context).__nc39ac3192daa44cbb7dcb2df<cig>().__n65ad93b7cc6d783788f59b79(document);
                            if (settings.arpu().febu())
                            {
                                var widthValue = (skt)(object)((hud)(object)document.Context.Window).__nb056a0d044edf6ab3681c5f4((HtmlElement)element).__naadd6a9f7c1f7c88ca36decb(StringTable.xlq(-319904041));
                                // A PrimitiveType of 2 leaves settings as they are. Otherwise the
                                // value, converted in fgb.bfub units, goes to EnsurePageWidth, and
                                // its result replaces settings.
                                if (widthValue.PrimitiveType != 2)
                                    settings = EnsurePageWidth(mev.dfbu((ckz)widthValue, (ngx)null, (string)null).eggi(fgb.bfub), settings.arpy());
                            }

                            var context = mzv.dixx(settings, document);
                            try
                            {
                                // The new layout replaces ggq and is bound to the document; the
                                // outer finally restores the saved ggq and clears pji.
                                var layout = new jas((sdm)(object)document.Context);
                                ((lcr)document.Context).__n943af8a77af194450eee7a6a<ggq>(layout);
                                layout.__ne72ce4194200da335ca14aea(document);

                                ((lcr)document.Context).__n943af8a77af194450eee7a6a<pji>(new eqz());

                                var builder = new fjh(context);
                                var effect = builder.bgpa(element);
                                var output = aoh.afmh(stream, document);
                                // Output, context and scope are disposed in that order as the
                                // finally blocks unwind.
                                try
                                {
                                    effect.__ne121431d1a804df90cc6bf3f(output);
                                }
                                finally
                                {
                                    if (output != null) ((System.IDisposable)output).Dispose();
                                }
                            }
                            finally
                            {
                                if (context != null) ((System.IDisposable)context).Dispose();
                            }
                        }
                        finally
                        {
                            ((System.IDisposable)scope).Dispose();
                        }
                    }
                    finally
                    {
                        document.adrc().TaskDispatcher.acqu();
                        ((bzm)document.Context).__nc39ac3192daa44cbb7dcb2df<cig>().__n65ad93b7cc6d783788f59b79(document);
                        ((lcr)document.Context).__n943af8a77af194450eee7a6a<ggq>(previousLayout);
                        ((lcr)document.Context).__n943af8a77af194450eee7a6a<pji>(null);
                    }
                }
            }
        }
        finally
        {
            if (finish)
                stream.__ne3b0c44298fc1c149afbf4c8();
        }
    }

    private crn EnsurePageWidth(double width, crn settings)
    {
        // exceeds accumulates, so one page that is too narrow widens every page checked. Example:
        // width 500 with margins 20 and 20 needs 540, so a 530-wide page exceeds and is set to
        // 540.
        bool exceeds = false;

        if (settings.arpu().fecc() != null)
            exceeds |= ExceedsPageWidth(settings.arpu().fecc(), width);

        // Without feca, feby and febz are checked and widened together; otherwise feca alone is.
        if (settings.arpu().feca() == null)
        {
            exceeds |= ExceedsPageWidth(settings.arpu().feby(), width);
            exceeds |= ExceedsPageWidth(settings.arpu().febz(), width);

            if (exceeds)
            {
                ExpandPageWidth(settings.arpu().feby(), width);
                ExpandPageWidth(settings.arpu().febz(), width);
            }
        }
        else
        {
            exceeds |= ExceedsPageWidth(settings.arpu().feca(), width);
            if (exceeds)
                ExpandPageWidth(settings.arpu().feca(), width);
        }

        if (exceeds && settings.arpu().fecc() != null)
            ExpandPageWidth(settings.arpu().fecc(), width);

        // Returns the same settings object it was given, after any abbo calls on its pages.
        return settings;
    }

    private void ExpandPageWidth(qkk page, double width)
    {
        page.eayk().abbo(vlf.fcrl(width + GetMarginValue(page.eaym().fevr()) + GetMarginValue(page.eaym().fevn())));
    }

    private bool ExceedsPageWidth(qkk page, double width)
    {
        double margin =
            GetMarginValue(page.eaym().fevr())
            + GetMarginValue(page.eaym().fevn());
        // Equality does not count as exceeding.
        return width + margin > page.eayk().abbn().eggi(fgb.bfub);
    }

    private double GetMarginValue(fqp margin)
    {
        // A margin for which bigr() is true counts as 0.
        if (margin.bigr())
        {
            return 0;
        }
        return margin.bigo().eggi(fgb.bfub);
    }
}
