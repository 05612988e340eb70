/// <summary>
/// Handles System.Type values. CanConvert accepts System.Type and any type derived from it.
/// ApplyValue casts the value and passes the host one FieldDescriptor3 holding its
/// assembly-qualified name.
/// </summary>
internal sealed class TypeValueSerializer : IConverterContext
{
    public bool CanConvert(System.Type type)
    {
        System.Type baseType = typeof(System.Type);
        System.Type candidate = type;
        return baseType.IsAssignableFrom(candidate);
    }

    public void ApplyValue(IVisitorHost host, object value, System.Type type)
    {
        System.Type systemType = (System.Type)value;
        host.Host(new FieldDescriptor3(AnchorValue.fyco, PathPattern.Empty, systemType.AssemblyQualifiedName, ScalarStyle.Any, true, false));
    }
}
