/// <summary>
/// Delegate that builds and returns an object from an hbs source.
/// </summary>
internal delegate object ObjectFactory(hbs source);
