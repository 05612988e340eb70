/// <summary>
/// Text node record that hands 3, a fixed identifier string and 0x40f2 to its base.
/// </summary>
internal sealed class StyleRecord3 : TextNodeBase
{
    public StyleRecord3() : base(3, "82cce11d612245e5ba48bc77c6b7e6c9", 0x40f2) { }
}
