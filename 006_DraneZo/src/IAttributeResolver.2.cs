/// <summary>
/// Returns member descriptions for a target: all of them for a type, or one chosen by name.
/// </summary>
internal interface IAttributeResolver
{
System.Collections.Generic.IEnumerable<IMemberInfo> GetAttributes(System.Type type, object target);
IMemberInfo GetAttribute(System.Type type, object target, string name, bool ignoreCase);
} // END interface
