/// <summary>
/// Tries to resolve an object for a source and type, using the given factory function.
/// </summary>
internal interface ITypeResolver2 { bool TryResolve(IHasSource source, System.Type type, System.Func<IHasSource, System.Type, object> factory, out object result); }
