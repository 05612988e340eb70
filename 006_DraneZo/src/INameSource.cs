/// <summary>
/// Contract that exposes a scripting name and a qualified name.
/// </summary>
internal interface INameSource
{
	Scripting GetName();

	QualifiedName GetQualifiedName();
}
