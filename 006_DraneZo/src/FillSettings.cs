/// <summary>
/// Holds a PDF indirect object whose value is a dictionary of eight entries, seven numbers and one
/// two-number array. The constructor takes the next object number from the owner's style, uses
/// generation 0 and fills every entry with a default. The getters read from that dictionary through
/// GetStore, and the setters replace entries in place. Accessor names do not line up with keys:
/// set_Kind writes the key GetCueIn reads, and SetCueIn writes the key GetCueOut reads. Only the
/// release getter checks whether its key exists and falls back to a shared zero.
/// </summary>
sealed class FillSettings : PdfIndirectObject, ITimedCueTrack, IContentStream2, IDocumentObject, INodeBase
{ 
    public FillSettings(INodeBase owner) : base(owner, owner.GetStyle().NextObjectNumber(), 0)
    {
        // The dictionary is attached as this object's value before its entries are added. The
        // entries below therefore go into the instance this object holds.
        INamedObjectCollection dict = PdfObjectFactory.CreateDictionary(owner, null);
        SetValue(dict);
        // The defaults are 1 for this first key and for the last key, a two-element array of
        // zeros, and 0 for the other five keys.
        dict.Add(StringTable2.Get(937257592), (IDocumentObject)PdfObjectFactory.CreateNumber(1));
        dict.Add(StringTable2.Get(936799002), (IDocumentObject)PdfObjectFactory.CreateNumber(0));
        dict.Add(StringTable2.Get(936799090), (IDocumentObject)PdfObjectFactory.CreateArray(owner, new double[] { 0, 0 }));
        dict.Add(StringTable2.Get(936799010), (IDocumentObject)PdfObjectFactory.CreateNumber(0));
        dict.Add(StringTable2.Get(936799082), (IDocumentObject)PdfObjectFactory.CreateNumber(0));
        dict.Add(StringTable2.Get(936799018), (IDocumentObject)PdfObjectFactory.CreateNumber(0));
        dict.Add(StringTable2.Get(936799434), (IDocumentObject)PdfObjectFactory.CreateNumber(0));
        dict.Add(StringTable2.Get(936650958), (IDocumentObject)PdfObjectFactory.CreateNumber(1));
    }

    /// <summary>
    /// This zero is created once and shared by every FillSettings, and GetCueRelease returns it as
    /// is.
    /// </summary>
    private static INumericValue defaultRelease = PdfObjectFactory.CreateNumber(0);
    public INamedObjectCollection GetStore()
    {
        return GetDictionary();
    }
    /// <summary>
    /// This reads the key that set_Kind writes, whose default is 1.
    /// </summary>
    public INumericValue GetCueIn()
    {
        return GetStore().Get(StringTable2.Get(937257592)).GetSource();
    }
    public void set_Kind(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(937257592), (IDocumentObject)value);
    }
    /// <summary>
    /// This reads the key that SetCueIn writes, not the one GetCueStart uses.
    /// </summary>
    public INumericValue GetCueOut()
    {
        return GetStore().Get(StringTable2.Get(936799002)).GetSource();
    }
    public void SetCueIn(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936799002), (IDocumentObject)value);
    }
    /// <summary>
    /// The array entry is converted with GetLayout instead of GetSource. Its default is the two
    /// zeros set in the constructor.
    /// </summary>
    public IItemList3 GetCueStyle()
    {
        return GetStore().Get(StringTable2.Get(936799090)).GetLayout();
    }
    public void SetCueStyle(IItemList3 value)
    {
        GetStore().Set(StringTable2.Get(936799090), (IDocumentObject)value);
    }
    public INumericValue GetCueStart()
    {
        return GetStore().Get(StringTable2.Get(936799010)).GetSource();
    }
    public void SetCueStart(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936799010), (IDocumentObject)value);
    }
    public INumericValue GetCueEnd()
    {
        return GetStore().Get(StringTable2.Get(936799082)).GetSource();
    }
    public void SetCueEnd(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936799082), (IDocumentObject)value);
    }
    public INumericValue GetCueFade()
    {
        return GetStore().Get(StringTable2.Get(936799018)).GetSource();
    }
    public void SetCueFade(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936799018), (IDocumentObject)value);
    }
    public INumericValue GetCueHold()
    {
        return GetStore().Get(StringTable2.Get(936799434)).GetSource();
    }
    public void SetCueHold(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936799434), (IDocumentObject)value);
    }
    public INumericValue GetCueRelease()
    {
        // The constructor sets this key to 1, so the zero fallback is reached only when the
        // dictionary lacks the entry.
        if (GetStore().ContainsKey(StringTable2.Get(936650958)))
        {
            return GetStore().Get(StringTable2.Get(936650958)).GetSource();
        }
        else
        {
            return defaultRelease;
        }
    }
    public void SetCueRelease(INumericValue value)
    {
        GetStore().Set(StringTable2.Get(936650958), (IDocumentObject)value);
    }
}
