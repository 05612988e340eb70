/// <summary>
/// Supplies a root encoding, four side objects, a border object and an alignment.
/// </summary>
internal interface ILayoutSource
{
	TextEncoding2 GetRoot();

	ObjectKind4 GetLeft();

	ObjectKind4 GetRight();

	ObjectKind4 GetTop();

	ObjectKind4 GetBottom();

	ObjectKind4 GetBorder();

	Alignment GetStyle();
}
