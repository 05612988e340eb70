/*
 * Returns a single value typed as object.
 */
#pragma warning disable
internal interface IValueProvider3
{
    object GetValue();
}
