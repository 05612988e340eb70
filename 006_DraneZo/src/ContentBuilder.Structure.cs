/*
 * Turns the items of a source into a tree under one root ContentNode. BuildStructure creates the
 * root and then walks source.bepm() once. It builds a node only for the first item of each key,
 * chooses the node type by the item's gkqx(), and files most nodes on the root under that key.
 * Every item, repeated keys included, is then added to its node's metadata. Kind 0 and kind 2
 * items can also install a link, filter or label on the root, and the label lets
 * ContentNode.ResolveKey answer numeric keys; the finished root is set on the builder last.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ContentBuilder : fkw, IConverterBase, ISelector
{
    private ciu primaryNode;
    private readonly djq source;

    public ContentBuilder(djq source, xfj owner)
        : base(owner, owner.fwyb(), new gtp(source.__n62c579eb2847a7d32464eb73()))
    {
        this.source = source;
    }

    public void BuildStructure()
    {
        __nc90f2dc53f26d9894e8c9ea8(true);
        ContentNode root = new ContentNode(ffik());
        root.__nc90f2dc53f26d9894e8c9ea8(true);
        // Bit 8 of bepi().bepk() picks the root's ffim value: flags 0x0C take the cwfr lookup by
        // bepi()'s key, while flags 0x04 or a null bepi() take the figh() default.
        root.ffim(source.bepi() != null && (source.bepi().bepk() & 8) == 8
            ? (fkw)(object)ffik().fwyb().figj().cwfr((ObjectReference)source.bepi().__n62c579eb2847a7d32464eb73())
            : ffik().fwyb().figh().cxbq().bcjx());
        // Keyed by item key, so later items with the same key reuse the first node instead of
        // building another.
        Dictionary<string, IDocumentSource2> sources = new Dictionary<string, IDocumentSource2>();
        foreach (fbs item in source.bepm())
        {
            string key = item.__n62c579eb2847a7d32464eb73();
            if (!sources.ContainsKey(key))
            {
                ciu node = null;
                switch (item.gkqx())
                {
                    case (whq)4:
                        node = new wvu(ffik(), source, item, (byte)1);
                        primaryNode = node;
                        break;
                    case (whq)3:
                        node = new rwp(ffik(), source, (obg)(object)item);
                        // Only kind 3 nodes are filed on the root under a fixed table prefix plus
                        // the key; kinds 0, 1 and 2 use the bare key.
                        root.ffjg((ObjectReference)(StringTable.aeqn(-566570981) + key), node);
                        break;
                    case (whq)1:
                        kzr numbered = (kzr)(object)item;
                        // Bit 16 of bmox().bepk() decides whether dbqt() is boxed after conversion
                        // to int (flags 0x10) or kept as returned (flags 0x00).
                        node = new wvu(ObjectReference.cwfp(ffik(), (numbered.bmox().bepk() & 16) == 16 ? (object)(int)numbered.dbqt() : numbered.dbqt()));
                        root.ffjg((ObjectReference)key, node);
                        break;
                    case (whq)0:
                        qgy linked = (qgy)(object)item;
                        node = new wvu(ffik(), source, item, (byte)2);
                        root.ffjg((ObjectReference)key, node);
                        if (linked.egbd())
                        {
                            root.SetLink(node);
                            root.SetFilter(linked.egbf());
                        }
                        break;
                    case (whq)2:
                        plc scheme = (plc)(object)item;
                        if (scheme.eblo() == null)
                        {
                            node = new rwp(ffik(), source, scheme);
                        }
                        else
                        {
                            node = new wvu(ffik(), source, (fbs)scheme, (byte)48);
                            root.SetLabel(new roy((wvu)(object)node, ffik(), scheme));
                        }
                        root.ffjg((ObjectReference)key, node);
                        break;
                    case (whq)5:
                        node = new wvu(ffik(), source, item, (byte)1);
                        isa attachment = new isa(source, node, ffik());
                        // Kind 5 goes to the figj() object rather than the root, and cmza() runs
                        // on the attachment only after it is registered there.
                        ffik().fwyb().figj().ffji((ObjectReference)key, attachment, true, false, true);
                        attachment.cmza();
                        break;
                }
                sources.Add(key, (IDocumentSource2)(object)node);
            }
            sources[key].GetMetadata().Add(item);
        }
        ffim(root);
        __n70f92bae41534fd356b85f4d((ObjectReference)StringTable.aeqn(-566333751), new ciu((ObjectReference)root, (kcf)1));
    }

    public override ObjectReference Invoke(ObjectReference target, ObjectReference[] args)
    {
        return Select(args, (ObjectReference)ffik().fwyb().figj());
    }

    /// <summary>
    /// Returns a myh wrapping the value, given this builder's ffil() and the same true flag that
    /// BuildStructure sets.
    /// </summary>
    public ucx Convert(object value)
    {
        myh result = new myh(ffik(), value);
        result.ffim(ffil());
        result.__nc90f2dc53f26d9894e8c9ea8(true);
        return result;
    }

    internal sealed partial class ContentNode : ucx, IOutlineSource
    {
        private roy label;
        private ciu link;
        private Func<object, IEnumerable<string>> filter;

        public roy GetLabel()
        {
            return this.label;
        }

        public void SetLabel(roy value)
        {
            this.label = value;
        }

        public ciu GetLink()
        {
            return this.link;
        }

        public void SetLink(ciu value)
        {
            this.link = value;
        }

        public Func<object, IEnumerable<string>> GetFilter()
        {
            return this.filter;
        }

        public void SetFilter(Func<object, IEnumerable<string>> value)
        {
            this.filter = value;
        }

        /// <summary>
        /// Keys accepted by nrw.drqy(msv.dlxo(key)) skip the label and go straight to the base
        /// lookup.
        /// </summary>
        public override ciu ResolveKey(ObjectReference key)
        {
            if (nrw.drqy(msv.dlxo(key)))
                return base.ResolveKey(key);
            string text = key.ToString();
            return ResolveKey(text);
        }

        /// <summary>
        /// With a label set, text that kox.czgy parses as an unsigned number, e.g. "3", returns
        /// label entry enln(3); anything else, or no label, falls back to the base lookup with the
        /// text as key.
        /// </summary>
        private ciu ResolveKey(string key)
        {
            if (GetLabel() != null)
            {
                uint result;
                if (kox.czgy((ObjectReference)key, out result))
                {
                    return GetLabel().enln((int)result);
                }
            }
            return base.ResolveKey((ObjectReference)key);
        }
    }
}
