/*
 * Parses the text from source.aqqe() with a wa parser kept in ejwl, and caches the first
 * document's root value in ejwn. Values are read in three ways: by a key path through nested mwc
 * mappings, by enumerating the root mapping, or through GetValue. Every result goes through
 * taf.exko. RefreshSource writes the parser's content back out and stores a new source object in
 * ejwm, which GetParent then prefers over the base parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[kzy(fnp.Enabled)]
internal sealed partial class RdfGraph : jbj, IEnumerable<KeyValuePair<string, tbn>>
{
    private RdfGraph(dao document, juk owner, bwl source, juk parent) : base(document, owner, source, parent)
    {
        using (StringReader reader = new StringReader(source.aqqe()))
        {
            this.ejwl = new wa();
            this.ejwl.afhc(reader);
            this.ejwn = this.ejwl.afha()[0].dzqh();
        }
    }

    internal static RdfGraph Create(dao document, juk owner, bwl source, juk parent)
    {
        RdfGraph graph = new RdfGraph(document, owner, source, parent);
        return graph;
    }

    public override T ResolvePath<T>(params string[] path)
    {
        // Each call starts again from the first document's root, not from the cached ejwn.
        aex current = this.ejwl.afha()[0].dzqh();
        foreach (string key in path)
        {
            try
            {
                mwc array = current as mwc;
                // When the current node is not an mwc, the key is skipped and the walk stays on
                // that node.
                if (array != null)
                {
                    current = array.dktg()[new hto(key)];
                }
            }
            catch
            {
                // Any failure during the lookup, including a missing key, is reported as an
                // ArgumentException carrying the key.
                throw new ArgumentException(key);
            }
        }
        // The converted value is cast to T through object, so a T that does not match the
        // converted value throws InvalidCastException.
        return (T)(object)taf.exko(current, this);
    }

    protected override bwl GetParent()
    {
        if (this.ejwm != null) {
            return this.ejwm;
        }
        return base.GetParent();
    }

    internal void RefreshSource()
    {
        using (StringWriter writer = new StringWriter())
        {
            this.ejwl.afhd(writer, false);
            phr factory = this.dotr().awkg();
            string text = writer.ToString();
            // Three characters plus one platform newline are cut from the end of the output: five
            // characters with a two-character newline.
            text = text.Substring(0, text.Length - (3 + Environment.NewLine.Length));
            this.ejwm = factory.dzia(text);
        }
    }

    public IEnumerator<KeyValuePair<string, tbn>> GetEnumerator()
    {
        // The root is cast to mwc, so a root of any other type throws. Only entries whose value is
        // an hto are yielded.
        IEnumerable<KeyValuePair<aex, aex>> entries = ((mwc)this.ejwl.afha()[0].dzqh()).dktg();
        return entries
            .Where(entry => entry.Value is hto)
            .Select(entry => new KeyValuePair<string, tbn>(entry.Key.ToString(), taf.exko(entry.Value, this)))
            .GetEnumerator();
    }

    public override tbn GetValue()
    {
        tbn value = taf.exko(this.ejwn, this);
        return value;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
