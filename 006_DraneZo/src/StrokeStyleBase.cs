/// <summary>
/// Resolves a style name in Value into outer and inner scale factors. A subclass supplies
/// ValidNames and a fallback attribute name. ResolveStyle first swaps one table value for the
/// current document's attribute text, then sets the scales from the first valid name that matches.
/// </summary>
internal abstract class StrokeStyleBase : ResourceBase
{
    public float OuterScale;
    public float InnerScale;
    /// <summary>
    /// These are shared and writable, so a change affects every instance resolved afterwards.
    /// </summary>
    public static float ThickInnerScale = 3f;
    public static float ThickOuterScale = 3f;
    public static float ThinInnerScale = 2f;
    public static float ThinOuterScale = 2f;
    protected string[] ValidNames;

    protected abstract string GetFallbackName();

    public override void OnParentChanged(ActionBase3 parent)
    {
    }

    public override void ResolveStyle()
    {
        if (this.Value.Equals(StringTable5.Lookup(-844740205)))
        {
            this.Value = DocumentLoader2.GetAttributeText(Document3.Current, this.GetFallbackName());
        }
        // One named style gets the thin scales (2, 2), another gets the thick ones (3, 3), and any
        // other valid name gets 1 and 0. A Value absent from ValidNames leaves both scales
        // unchanged.
        foreach (string name in this.ValidNames)
        {
            if (this.Value.Equals(name))
            {
                if (name == StringTable5.Lookup(-844740331))
                {
                    this.OuterScale = StrokeStyleBase.ThinOuterScale;
                    this.InnerScale = StrokeStyleBase.ThinInnerScale;
                    return;
                }
                if (name == StringTable5.Lookup(-844740328))
                {
                    this.OuterScale = StrokeStyleBase.ThickOuterScale;
                    this.InnerScale = StrokeStyleBase.ThickInnerScale;
                    return;
                }
                this.OuterScale = 1f;
                this.InnerScale = 0f;
                return;
            }
        }
    }

    /// <summary>
    /// Checks nine fixed table names, independent of any subclass's ValidNames. A null name throws
    /// NullReferenceException.
    /// </summary>
    public static bool IsKnownStyle(string name)
    {
        return name.Equals(StringTable5.Lookup(-844740331))
            || name.Equals(StringTable5.Lookup(-844740328))
            || name.Equals(StringTable5.Lookup(-844740309))
            || name.Equals(StringTable5.Lookup(-844740289))
            || name.Equals(StringTable5.Lookup(-844740158))
            || name.Equals(StringTable5.Lookup(-844740116))
            || name.Equals(StringTable5.Lookup(-844740139))
            || name.Equals(StringTable5.Lookup(-844740135))
            || name.Equals(StringTable5.Lookup(-844716053));
    }
}
