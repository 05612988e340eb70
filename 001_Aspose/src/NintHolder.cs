/// <summary>
/// Holds one arbitrary object as a VariantBase, passing 7 to the base constructor. AssignFrom and
/// Clone pass agxa() into agxb() and copy the object reference, so a clone shares the same value
/// object rather than a copy of it.
/// </summary>
sealed class NintHolder : VariantBase
{
    private object value;
    public NintHolder() : base(7)
    {
    }

    public object GetValue()
    {
        return this.value;
    }

    public void SetValue(object c)
    {
        this.value = c;
    }

    public override object Value3()
    {
        return this.GetValue();
    }

    public override void Value2(object c)
    {
        this.SetValue(c);
    }

    public override VariantBase AssignFrom(VariantBase c)
    {
        this.agxb(c.agxa());
        this.SetValue(c.Value3());
        return this;
    }

    public override VariantBase Clone()
    {
        NintHolder c = new NintHolder();
        c.SetValue(this.value);
        c.agxb(this.agxa());
        return c;
    }
}
