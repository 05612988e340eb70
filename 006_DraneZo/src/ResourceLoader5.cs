/*
 * Holds loader settings: a base URI, an enabled flag, a lazily created option list and a symbol
 * filter. Process runs the offset calculators in array order, starting each from the previous
 * result and the first from 1, then hands the registry to the options. ApplyFilter uses the filter
 * to deactivate form field descriptors that contain a matching item.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal class ResourceLoader5
{
    private Uri baseUri;
    private NodeList2 options;

    public static bool DefaultEnabled = true;

    private bool enabled;

    SymbolInfo.IMatchable filter;


    public virtual void SetBaseUri(Uri uri)
    {
        this.baseUri = uri;
    }
    public Uri GetBaseUri()
    {
        return this.baseUri;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool enabled)
    {
        this.enabled = enabled;
    }
    public void SetOptions(NodeList2 options)
    {
        this.options = options;
    }

    /// <summary>
    /// Creates the list on first use so this never returns null; a list given to SetOptions is kept
    /// and reused.
    /// </summary>
    protected NodeList2 GetOrCreateOptions()
    {
        if (this.options == null)
        {
            this.options = new NodeList2();
        }
        return this.options;
    }
    public void SetStream(Stream stream)
    {
    }
    public Stream GetStream()
    {
        return null;
    }
    public void SetBuffered(bool buffered)
    {
    }
    public bool IsBuffered()
    {
        return false;
    }
    public void Flush()
    {
    }
    public bool IsReady()
    {
        return true;
    }

    public void Process(FontRegistry3 registry, IOffsetCalculator[] calculators)
    {
        // Seed value for the chain: with calculators returning val+2 and then val*3, val goes 1 →
        // 3 → 9.
        int val = 1;

        for (int i = 0, l = calculators.Length; i < l; i++)
        {
            val = calculators[i].ComputeOffset(val, registry);
        }

        // Runs after every calculator, on the options list, which is created here if none was set.
        GetOrCreateOptions().Process(registry);

    }

    public static IResourceSource2 CreateSource(bool value)
    {
        bool imp = value;
        return new BoolResourceSource(imp);
    }

    public void SetFilter(SymbolInfo.IMatchable filter)
    {
        this.filter = filter;
    }

    public SymbolInfo.IMatchable GetFilter()
    {
        return this.filter;
    }

    public void ApplyFilter(List<FormFieldDescriptor> listAnnots)
    {
        SymbolInfo.IMatchable annotationListDocument = GetFilter();
        this.ApplyFilter(listAnnots, annotationListDocument);
    }
    public void ApplyFilter(List<FormFieldDescriptor> listAnnots, SymbolInfo.IMatchable annotationListDocument)
    {
        // A null filter, whether unset or passed explicitly, leaves every descriptor unchanged.
        if (annotationListDocument == null)
        {
            return;
        }
        foreach (FormFieldDescriptor tmpAnnot in listAnnots)
        {
            foreach (SymbolInfo entityInList in tmpAnnot.GetItems())
            {
                // One matching item is enough, and break skips the rest of that descriptor's
                // items. Descriptors with no match keep their current state and are not
                // reactivated.
                if (annotationListDocument.Matches(entityInList))
                {
                    tmpAnnot.SetIsActive(false);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Source that returns the fixed boolean given at construction; CreateSource wraps its argument
    /// in one.
    /// </summary>
    internal sealed class BoolResourceSource : IResourceSource2
    {
        bool value;
        internal BoolResourceSource(bool value)
        {
            this.value = value;
        }

        public bool GetValue()
        {
            return this.value;
        }
    }

}
