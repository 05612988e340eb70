/// <summary>
/// Adds a typed Copy beside the untyped Clone inherited from ICloneable.
/// </summary>
internal interface ICopyable<T> : System.ICloneable { T Copy(); }
