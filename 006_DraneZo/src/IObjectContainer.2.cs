/// <summary>
/// GetObject&lt;T&gt; returns a plain object, and T appears neither in its parameters nor in its
/// return type; IsValid and GetIndex are also exposed.
/// </summary>
internal interface IObjectContainer : aaei, wuk
{
    object GetObject<T>();
    bool IsValid();
    int GetIndex();
}
