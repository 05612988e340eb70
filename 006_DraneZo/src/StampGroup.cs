/*
 * Represents one stamp group on a page, built from either a StampSource or a StampEntry. It lazily
 * resolves its StampSet through the document context and caches it. ApplyTo writes each stamp item
 * through a fresh ContentWriter and appends the result to the page contents. GetChildGroups
 * gathers the entries the set references, orders them, and wraps each in a new StampGroup sharing
 * the same context and scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class StampGroup
{
    private readonly DocumentContext2 context;

    private readonly StampSource source;

    private readonly StampEntry entry;
    private readonly PageScope scope;

    private StampSet stampSet;

    internal StampGroup(DocumentContext2 a, StampSource b, PageScope c)
    {
        this.context = a;
        this.source = b;
        this.scope = c;
    }

    internal StampGroup(DocumentContext2 a, StampEntry b, PageScope c)
    {
        this.context = a;
        this.entry = b;
        this.scope = c;
    }

    internal StampSet GetStampSet()
    {
        // A null lookup result is not cached, so a later call repeats the lookup.
        if (this.stampSet != null)
        {
            return this.stampSet;
        }

        if (this.source != null)
        {
            this.stampSet = this.context.dmxy(this.scope, this.source);
        }

        // Each constructor sets only source or only entry, so just one of these branches runs.
        if (this.entry != null)
        {
            this.stampSet = this.context.dmxz(this.scope, this.entry);
        }

        return this.stampSet;
    }

    internal void ApplyTo(ContentOptions a, DraneZo.Page b)
    {
        // One ContentWriter per item, with the style resolved for that item, so styles do not
        // carry over between items.
        foreach (StampItem item in this.GetStampSet().axqx())
        {
            StampStyle style = this.context.dmyb(this.scope, item.gzzf());
            var writer = new ContentWriter(this.context, this.scope, b.Resources, a, style);
            foreach (Object kvp in item.eryn())
            {
                writer.foas(b, kvp);
            }
            b.Contents.Add(writer.foar());
        }
    }

    internal System.Collections.Generic.List<StampGroup> GetChildGroups()
    {
        var entries = new System.Collections.Generic.List<StampEntry>();

        ResourceContainer container = this.context.dmxx(this.scope);
        foreach (StampReference reference in this.GetStampSet().axqr())
        {
            // Every candidate equal to a reference is added, so an entry matched by two references
            // is added twice.
            foreach (StampEntry candidate in container.evck().cfys())
            {
                if (candidate.gsbe() == reference.cmqw())
                {
                    entries.Add(candidate);
                }
            }
        }

        entries.Sort(CompareByOrder);

        return entries.Select(item => new StampGroup(this.context, item, this.scope)).ToList();
    }

    /// <summary>
    /// Orders by descending integer value: values 3 and 1 give -1, so 3 sorts first. Ties return 0,
    /// and List.Sort may leave tied entries in any order.
    /// </summary>
    private static int CompareByOrder(StampEntry a, StampEntry b)
    {
        if ((int)a.gsbi() > (int)b.gsbi())
        {
            return -1;
        }

        if ((int)a.gsbi() < (int)b.gsbi())
        {
            return 1;
        }

        return 0;
    }
}
