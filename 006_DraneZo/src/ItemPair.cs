/// <summary>
/// Holds two Token2 values behind the object-typed state and owner accessors. Each setter casts its
/// argument, so a value of another type throws InvalidCastException, while null is stored.
/// </summary>
internal class ItemPair : PlaceholderBase
{
    private Token2 state;
    private Token2 owner;

    [System.Runtime.CompilerServices.SpecialName]
    internal override object GetState()
    {
        return this.state;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetState(object value)
    {
        this.state = (Token2)value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override object GetOwner()
    {
        return this.owner;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetOwner(object value)
    {
        this.owner = (Token2)value;
    }
}
