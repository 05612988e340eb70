/// <summary>
/// Delegate that builds a content writer from services, a type mapper, serializers and a depth.
/// </summary>
internal delegate IContentWriter FormatCallback(IServiceLocator2 services, ITypeMapper mapper, System.Collections.Generic.IEnumerable<IValueSerializer> serializers, int depth);
