/*
 * Holds the single operand of a rendering-intent operator and applies it to the canvas state when
 * executed. The operand comes either from a RenderingIntent2 value converted with a decoded format
 * string, or from parsed operands. ExecuteCore accepts an integer, which is cast to the enum, or a
 * string compared with four decoded names.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed partial class RenderingIntentOperator : OperatorBase
{
	private PdfValue intent;

	public RenderingIntentOperator(RenderingIntent2 a)
		: this()
	{
		SetIntent(new PdfValue(((Enum)a).ToString(StringDecoder2.GetString(1580565818))));
	}

	public PdfValue GetIntent()
	{
		return intent;
	}

	private void SetIntent(PdfValue a)
	{
		intent = a;
	}

	protected override void ExecuteCore(PageRenderer2 a)
	{
		PdfValue pdfValue;
		// An integer operand is cast straight to RenderingIntent2, and the string names are
		// skipped.
		if (GetIntent().Kind == ValueKind.Integer)
		{
			a.GetCanvas().GetState().SetParent((RenderingIntent2)GetIntent().GetInt());
			return;
		}
		pdfValue = GetIntent();
		string text = pdfValue.GetString();
		if (text == StringDecoder2.GetString(1580222391))
		{
			a.GetCanvas().GetState().SetParent(RenderingIntent2.AbsoluteColorimetric);
		}
		else if (text == StringDecoder2.GetString(1580222403))
		{
			a.GetCanvas().GetState().SetParent(RenderingIntent2.RelativeColorimetric);
		}
		else if (text == StringDecoder2.GetString(1580222339))
		{
			a.GetCanvas().GetState().SetParent(RenderingIntent2.Saturation);
		}
		else if (text == StringDecoder2.GetString(1580222255))
		{
			a.GetCanvas().GetState().SetParent(RenderingIntent2.Perceptual);
		}
		else
		{
			// Any string that matches none of the four names falls back to relative colorimetric.
			a.GetCanvas().GetState().SetParent(RenderingIntent2.RelativeColorimetric);
		}
	}

	public override Operator GetOperator(int a)
	{
		return new Operators.SetColorRenderingIntent(a, this);
	}

	public override void SetOperators(IList<PdfValue> a)
	{
		// Exactly one operand is accepted. Any other count clears enabled and keeps the previous
		// intent.
		if (a.Count == 1)
		{
			SetIntent(a[0]);
		}
		else
		{
			enabled = false;
		}
	}

	protected override void WriteOperands(IByteWriter a)
	{
		WriteOperand(a, GetIntent());
	}
}
