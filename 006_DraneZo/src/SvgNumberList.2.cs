/*
 * A number list whose Copy returns a new list holding each item's own Copy in the same order, and
 * whose ToString goes through the shared formatter.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A list of SVG number values.
/// </summary>
[ComVisible(true)]
[Exclude]
[SerialName("SVGNumberList")]
[Provider(ProviderKind.Dom)]
internal sealed class SvgNumberList : SvgListBase<SvgNumber>
{
	#region Methods

	internal override Object Copy()
	{
		var v = new SvgNumberList();

		foreach (var number in this)
		{
			v.Add((SvgNumber)number.Copy());
		}

		return v;
	}

	public override String ToString()
	{
		return StringFormatter.Format<SvgNumberList>(this);
	}

	#endregion
}
