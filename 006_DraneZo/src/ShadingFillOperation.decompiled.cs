/*
 * Paints the current area with a shading referenced by name, through a pattern color built from
 * that name. It also reads the name back from a single operand and writes it out as an operand.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class ShadingFillOperation : OperatorBase
{
	private string text;

	public ShadingFillOperation(string gsName)
		: base(StringResources.StringResource53)
	{
		SetText(gsName);
	}

	public string GetText()
	{
		return text;
	}

	private void SetText(string value)
	{
		text = value;
	}

	/// <summary>
	/// Does nothing unless the draw state allows painting.
	/// </summary>
	protected override void ExecuteCore(PageRenderer2 diawp)
	{
		if (diawp.GetDrawState().CanPaint())
		{
			IImageProcessor pattern = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern);
			// The name sits inside an array, and that array is combined with a pattern color space
			// to make the fill color.
			IMutableNodeList parent = PdfObjectFactory.CreateArray(diawp.GetContent());
			parent.Add(PdfObjectFactory.CreateName(GetText()));
			IDataSource2 color = PdfObjectFactory.CreateColorFromPattern(diawp.GetContent(), parent, pattern);
			PathEvaluator evaluator = (PathEvaluator)diawp.GetColorSpace().CreateEvaluator(diawp.GetCanvas().GetPageContext(), color, pattern, diawp);
			// Evaluation uses the canvas's current opacity.
			ITransaction transaction = evaluator.Evaluate(diawp.GetCanvas(), diawp.GetCanvas().GetGraphicsState().GetOpacity(), false, null);
			try
			{
				diawp.GetCanvas().Apply(transaction);
			}
			finally
			{
				// The transaction is rolled back in finally, so it is undone even when Apply
				// throws.
				transaction.Rollback();
			}
		}
	}

	public override Operator GetOperator(int A_0)
	{
		return new ShFill(A_0, this);
	}

	/// <summary>
	/// Only a lone operand is accepted. Any other count disables the operator and leaves the old
	/// name in place.
	/// </summary>
	public override void SetOperators(IList<PdfValue> daaci)
	{
		if (daaci.Count == 1)
		{
			PdfValue val = daaci[0];
			string value = val.GetString();
			SetText(value);
		}
		else
		{
			enabled = false;
		}
	}

	protected override void WriteOperands(IByteWriter diztx)
	{
		WriteName(diztx, GetText());
	}
}
