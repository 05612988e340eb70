/// <summary>
/// Injectable, configurable value source with a check for whether a value is present; its generic
/// getter still returns object.
/// </summary>
internal interface IValueProvider : IInjectable, IConfigurable2 {
object GetValue<T>();
bool HasValue();
}
