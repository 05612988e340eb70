/// <summary>
/// Abstract base for elements read from a binary stream. Subclasses implement Process for each code
/// and fill weight, target, layout and the enabled flag through protected setters, and callers only
/// read these values through the public getters.
/// </summary>
internal abstract class ElementBase2 : DataBlock2, IEnabledState
{
    private float weight;

    private ElementTarget target;

    private NamedItemList2 layout;

    private bool enabled;

    internal abstract void Process(ushort code, BinaryStreamReader reader);

    public float GetWeight() => this.weight;

    protected void SetWeight(float value)
    {
        this.weight = value;
    }

    public ElementTarget GetTarget() => this.target;

    protected void SetTarget(ElementTarget value)
    {
        this.target = value;
    }

    public NamedItemList2 GetLayout() => this.layout;

    protected void SetLayout(NamedItemList2 value)
    {
        this.layout = value;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    protected void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
