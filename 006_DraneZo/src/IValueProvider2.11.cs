/// <summary>
/// Typed value provider extending nei and IRefreshable3, exposing GetValue marked SpecialName.
/// </summary>
internal interface IValueProvider2<T> : nei, IRefreshable3
{
    [System.Runtime.CompilerServices.SpecialName]
    T GetValue();
}
