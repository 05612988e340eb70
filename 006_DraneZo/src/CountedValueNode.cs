/// <summary>
/// Holds two renderers, a sequence and a dimension, built only through Create. VisitChildren writes
/// the sequence first and then the dimension. GetNumericValue reads the sequence's rendered text as
/// an integer, and GetText returns the dimension's rendered text.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Internal)]
internal sealed class CountedValueNode : Initializer2
{
	private readonly ValueRenderer dimension;
	private readonly ValueRenderer sequence;
	private CountedValueNode(Exporter parent, ValueRenderer seqElement, ValueRenderer dimElement)
		: base(parent)
	{
		sequence = seqElement;
		dimension = dimElement;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string ElementName()
	{
		return StringDecoder2.GetString(1580267568);
	}

	internal static CountedValueNode Create(Exporter parent, ValueRenderer seqElement, ValueRenderer dimElement)
	{
		return new CountedValueNode(parent, seqElement, dimElement);
	}

	protected override void VisitChildren(NotifyingTextWriter context)
	{
		// The order decides the output: the sequence text always comes before the dimension text.
		sequence.WriteTo(context);
		dimension.WriteTo(context);
	}

	public int GetNumericValue()
	{
		// Text that int.TryParse rejects, such as "12a" or a number beyond the int range, gives 0
		// instead of throwing, so callers cannot tell it apart from a real 0.
		if (int.TryParse(sequence.Render(), out var result))
		{
			return result;
		}
		return 0;
	}

	public string GetText()
	{
		return dimension.Render();
	}
}
