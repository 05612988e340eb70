/*
 * Reads three lengths and the row and column counts from its attributes on the first EmitBegin.
 * Every EmitBegin then passes the node's style text to TextLayouter.BreakMixedCase and stores the
 * result in SelectedChild. EmitEnd hands this element to LoadBindings.
 */
using System;

internal sealed class TextStyleOperation : ReportElement
{
	public float FirstLength;

	public float SecondLength;

	public float ThirdLength;

	public ReadFlags Flags;

	public int Columns;

	public int Rows;

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580671572);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 a)
	{
		Painter = a;
	}

	public override void EmitBegin(LayoutNode6 a)
	{
		TextLine2 textLine = a as TextLine2;
		// -1000 marks an element whose attributes are not read yet. Setting 0 afterwards means
		// later calls skip parsing, and SelectedChild then holds the layouter's result.
		if (SelectedChild == -1000)
		{
			// A missing attribute converts to 0, because Convert.ToDecimal and Convert.ToInt32
			// return zero for null.
			ThirdLength = (float)Convert.ToDecimal(Attributes[StringDecoder2.GetString(1580718384)] as string);
			SecondLength = (float)Convert.ToDecimal(Attributes[StringDecoder2.GetString(1580682037)] as string);
			FirstLength = (float)Convert.ToDecimal(Attributes[StringDecoder2.GetString(1580718341)] as string);
			Rows = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580657613)]);
			Columns = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580666022)]);
			Flags = new ReadFlags();
			SelectedChild = 0;
		}
		string text = a.GetStyle().GetValue();
		// The whole style text, from index 0 to its length, goes to the layouter together with a
		// fresh ReadFlags.
		SelectedChild = TextLayouter.BreakMixedCase(textLine, LayoutContext, ThirdLength, SecondLength, FirstLength, Rows, null, Columns, text.ToCharArray(), 0, text.Length, Flags, 9);
	}
}
