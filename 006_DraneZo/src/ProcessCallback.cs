/// <summary>
/// Delegate that produces an IVisitor3 from a binder, a type resolver, serializer registries and an
/// int.
/// </summary>
internal delegate IVisitor3 ProcessCallback(IObjectBinder p0, ITypeResolver2 p1, System.Collections.Generic.IEnumerable<ISerializerRegistry> p2, int p3);
