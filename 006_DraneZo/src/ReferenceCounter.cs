using System;
using System.Collections.Generic;

/// <summary>
/// Counts how often objects are referenced from the resources of the document's pages.
/// </summary>
internal sealed class ReferenceCounter
{
    /// <summary>
    /// Set only after every page has been scanned; the counts are built once and not rebuilt when
    /// pages change later.
    /// </summary>
    private bool initialized;
    private SecuredPdfDocument document;
    /// <summary>
    /// Keyed by the referenced object's id; an id seen on no page has no entry and reads as zero.
    /// </summary>
    private Dictionary<int, int> referenceCounts = new Dictionary<int, int>();
    private object syncRoot = new object();

    public ReferenceCounter(SecuredPdfDocument document)
    {
        this.document = document;
    }

    /// <summary>
    /// The first call walks all pages, so its cost grows with page count; later calls are a single
    /// lookup.
    /// </summary>
    internal int GetRefCount(int id)
    {
        // Build the reference counts on first use
        lock (this.syncRoot)
        if (!this.initialized)
        {
            int h = document.GetOutlines().__ncb23ac2ea1a944ea435979dd().__n7796159589c0445f16baeadc();

            // Pages are fetched by 1-based number, so the loop runs from 1 through the count
            // inclusive.
            for (int i = 1; i <= h; ++i)
            {
                IPageContext page = document.GetOutlines().__n9a598998d5cfa0b26780d608(i);

                // A page number that yields no page is skipped rather than ending the scan.
                if (page != null)
                {
                    CountReferences(page.GetResources().__n0b152bd8813a0cfc16cef856());
                    CountNestedReferences(page.GetResources().__ncab206ffab239cdc4b4144c2());
                }
            }

            this.initialized = true;
        }

        return this.referenceCounts.ContainsKey(id) ? this.referenceCounts[id] : 0;
    }


    /// <summary>
    /// Counts the references held by the entries of a resource map
    /// </summary>
    /// <param name="map">the map whose entries are examined</param>
    private void CountReferences(IDocumentNodeMap map)
    {
        // Only entries that resolve to a child holding a reference are counted; direct values add
        // nothing.
        foreach (string p in map.__n8f46831415489ce4c133f2f4())
        {
            IStreamObject fw = ((INamedValueMap)map).GetChild(p);

            if (fw != null)
            {
                if (fw.HasWav())
                {
                    // Increment the reference count of the object this entry points to
                    Increment(fw.GetWav());
                }
            }
        }
    }

    /// <summary>
    /// Counts the references held by an object or by each element of an array
    /// </summary>
    /// <param name="obj">the object to examine</param>
    private void CountNestedReferences(IStreamObject obj)
    {
        if (obj != null)
        {
            IChannelState fas = null;

            IStreamObject fw;
            // A top-level reference is resolved first so that an array reached through a reference
            // is still walked.
            if (obj.HasWav())
            {
                fas = obj.GetWav();
                fw = fas.Value();
            }
            else
            {
                fw = obj;
            }

            // An array counts each referencing element once per occurrence, so the same object
            // listed twice counts twice.
            if (fw.HasSdl())
            {
                // It's an array, so increment each reference
                IMutableNodeList fb = fw.GetSdl();
                for (int i = 0; i < fb.GetCount(); i++)
                {
                    IStreamObject fw2 = fb[i];

                    if (fw2.HasWav())
                    {
                        Increment(fw2.GetWav());
                    }
                }
            }
            else if (fas != null)
            {
                // Single reference increment
                Increment(fas);
            }
        }
    }

    /// <summary>
    /// Increments the reference count of a specific object in the object list
    /// </summary>
    /// <param name="reference">the reference to an object whose reference count should be incremented</param>
    private void Increment(IChannelState reference)
    {
        if (reference != null)
        {
            if (this.referenceCounts.ContainsKey(reference.__n36ed031f86baed71a7a0b0b7()))
            {
                this.referenceCounts[reference.__n36ed031f86baed71a7a0b0b7()] = this.referenceCounts[reference.__n36ed031f86baed71a7a0b0b7()] + 1;
            }
            else
            {
                this.referenceCounts.Add(reference.__n36ed031f86baed71a7a0b0b7(), 1);
            }
        }
    }

    /// <summary>
    /// Remove an object from the reference list upon deletion
    /// </summary>
    /// <param name="id">the id of the removed object</param>
    public void ReleaseRef(int id)
    {
        if (this.referenceCounts.ContainsKey(id))
        {
            this.referenceCounts.Remove(id);
        }
    }
}
