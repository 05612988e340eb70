/// <summary>
/// Delegate type that builds an IVisitor from attributes, a type resolver, a sequence of converters
/// and an int flags value.
/// </summary>
internal delegate IVisitor ShapeFactory(IAttributeSource attributes, IDynamicTypeResolver resolver, System.Collections.Generic.IEnumerable<ITypeConverter> converters, int flags);
