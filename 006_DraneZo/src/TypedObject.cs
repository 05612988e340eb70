/// <summary>
/// Abstract base that requires subclasses to report a type name string.
/// </summary>
internal abstract class TypedObject : IObjectBase
{
	internal abstract string GetTypeName();
}
