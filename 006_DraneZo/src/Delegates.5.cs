/// <summary>
/// Delegate signatures used as callback types: TypeResolver maps a System.Type to an object, and
/// each of the others takes exactly the arguments listed.
/// </summary>
internal delegate object TypeResolver(System.Type type);

internal delegate void VoidCallback();

internal delegate void NodeVisitAction(ISymbolMap map, int index);

internal delegate bool RangeMatchHandler(long start, long end, string text);

internal delegate ITemplateVisitor ResultFactory(IAttributeResolver attributeResolver, ITypeResolver typeResolver, System.Collections.Generic.IEnumerable<gnd> converters, int depth);
