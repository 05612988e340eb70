/*
 * Accessor that reports whether an object is present and returns it along with a description.
 */
#pragma warning disable 1591

internal interface IObjectProvider : IAccessor, IValueAccessor
{
    /// <summary>
    /// T is only a type argument and the result is typed object, so callers still cast what they
    /// get back.
    /// </summary>
    object GetObject<T>();

    bool HasObject();

    string GetDescription();
}
