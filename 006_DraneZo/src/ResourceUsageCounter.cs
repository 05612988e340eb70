/*
 * Counts how often each indirect object is referenced from page resources and page contents, keyed
 * by the node's depth value. The first GetCount call walks every page once and fills the
 * dictionary. Later calls only look values up, so page changes made after that first call are not
 * counted. RemoveKey drops a count without a rescan.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceUsageCounter {

    private bool           scanned = false;
    private DocumentWriter writer  = null;

    private Dictionary<int, int> counts = new Dictionary<int, int>();
    private object syncRoot = new object();

    public ResourceUsageCounter(DocumentWriter writer){
        this.writer = writer;
    }
    
    internal int GetCount(int key) {
        // Pages are addressed from 1 to the page count inclusive, and null pages are skipped.
        if (!this.scanned) {
            int pageCount = this.writer.GetPages().Count().GetValue();
            for (int i = 1; i <= pageCount; i++) {
                AnnotatedPage page = this.writer.GetPages().GetPage(i);
                if (page != null) {
                    this.CountResources(page.GetInfo().GetResources());
                    this.CountContents(page.GetInfo().GetContents());
                }
            }
            this.scanned = true;
        }
        // An unseen key reports 0 rather than throwing.
        if (this.counts.ContainsKey(key)) {
            return this.counts[key];
        }
        return 0;
    }
    /// <summary>
    /// Only entries that are references add to a count; null and direct values are skipped.
    /// </summary>
    private void CountResources(IDictionaryMap resources) {
        string key;
        PdfObject value = null;
        foreach (string name in resources.Keys()) {
            key = name;
            value = ((INamedNodeCollection) resources).Get(key);
            if (value == null) {
                continue;
            }
            if (value.IsReference()) {
                this.Increment(value.GetReference());
            }
        }
    }

    /// <summary>
    /// For a reference, the referenced node's parent is examined. An array counts each referenced
    /// element; otherwise only the referenced node itself is counted. Inline contents that are not
    /// arrays count nothing.
    /// </summary>
    private void CountContents(PdfObject contents) {
        if (contents != null){
            IFlowNode node      = null;
            PdfObject target    = null;

            if (contents.IsReference()) {
                node = contents.GetReference();
                target = node.GetParent();
            } else {
                target = contents;
            }
            if (target.IsArray()) {
                IItemList3 items = target.AsArray();
                for (int k = 0; k < items.Count(); k++) {
                    PdfObject item = items[k];
                    if (item.IsReference()) {
                        this.Increment(item.GetReference());
                    }
                }
            } else if (node != null) {
                this.Increment(node);
            }
        }
    }

    /// <summary>
    /// The first sighting of a depth value stores 1, each later sighting adds 1, and a null node is
    /// ignored.
    /// </summary>
    private void Increment(IFlowNode node) {
        if (node != null) {
            if (this.counts.ContainsKey(node.GetDepth())) {
                this.counts[node.GetDepth()] = this.counts[node.GetDepth()] + 1;
            } else {
                this.counts.Add(node.GetDepth(), 1);
            }
        }
    }

    public void RemoveKey(int key) {
        if (this.counts.ContainsKey(key)) {
            this.counts.Remove(key);
        }
    }
}
