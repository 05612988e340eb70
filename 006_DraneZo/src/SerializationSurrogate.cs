/*
 * CanConvert accepts Type and any type assignable to it. Apply writes such a value to the sink as
 * one PropertyEntry holding its assembly-qualified name.
 */
using System;

internal sealed class SerializationSurrogate : ITypeConverter
{
	public bool CanConvert(Type t)
	{
		return typeof(Type).IsAssignableFrom(t);
	}

	public void Apply(IVisitorSink ser, object o, Type type)
	{
		Type type2 = (Type)o;
		ser.Visit(new PropertyEntry(PropertyFlags.egjx, TypeCategory.cvfq, type2.AssemblyQualifiedName, ScalarStyle.Any, true, false));
	}
}
