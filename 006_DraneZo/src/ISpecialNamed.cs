/// <summary>
/// Resettable optional value whose GetValue carries SpecialName metadata.
/// </summary>
internal interface ISpecialNamed<T0> : IOptionalValue2, IResettable4
{
    [System.Runtime.CompilerServices.SpecialName]
    T0 GetValue();
}
