/// <summary>
/// Three-value integer enum, Variant0 through Variant2, valued 0 to 2.
/// </summary>
internal enum ObjectState : int
{
    Variant0 = 0,
    Variant1 = 1,
    Variant2 = 2,
}
