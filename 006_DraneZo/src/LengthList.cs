/*
 * A scriptable list of LengthValue items. CreateInstance copies it deeply by cloning each item in
 * order, and ToString defers to SerializerRegistry.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGLengthList")]
[Scope(ElementKind.Window)]
internal sealed class LengthList : TrackedList<LengthValue>
{
	internal override object CreateInstance()
	{
		LengthList lengthList = new LengthList();
		foreach (LengthValue item in this)
		{
			lengthList.AppendItem((LengthValue)item.CreateInstance());
		}
		return lengthList;
	}

	public override string ToString()
	{
		return SerializerRegistry.Serialize(this);
	}
}
