using System.Collections.Generic;
using DraneZo.Operators;
using Operator = DraneZo.Operator;

#pragma warning disable 0108, 1591, 19
internal sealed partial class TextMatrixOperator : OperatorBase
{
	/// <summary>Parameter "a" of matrix.</summary>
	internal double ScaleX;

	/// <summary>Parameter "b" of matrix.</summary>
	internal double ShearY;

	/// <summary>Parameter "c" of matrix.</summary>
	internal double ShearX;

	/// <summary>Parameter "d" of matrix.</summary>
	internal double ScaleY;

	/// <summary>Parameter "e" absciss of text begin.</summary>
	internal double TranslateX;

	/// <summary>Parameter "f" ordinat of text begin.</summary>
	internal double TranslateY;

	/// <summary>
	/// Sets the text matrix.
	/// </summary>
	/// <param name="a">Parameter "a" of matrix.</param>
	/// <param name="b">Parameter "b" of matrix.</param>
	/// <param name="c">Parameter "c" of matrix.</param>
	/// <param name="d">Parameter "d" of matrix.</param>
	/// <param name="e">Parameter "e" absciss of text begin.</param>
	/// <param name="f">Parameter "f" ordinat of text begin.</param>
	public TextMatrixOperator(
		double a,
		double b,
		double c,
		double d,
		double e,
		double f) : this()
	{
		this.ScaleX = a;
		this.ShearY = b;
		this.ShearX = c;
		this.ScaleY = d;
		this.TranslateX = e;
		this.TranslateY = f;
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		// The values are narrowed to float before being concatenated onto the canvas matrix, so
		// precision beyond float is lost when drawing.
		renderer.GetCanvas().ConcatMatrix((float)this.ScaleX, (float)this.ShearY, (float)this.ShearX, (float)this.ScaleY, (float)this.TranslateX, (float)this.TranslateY);
	}

	/// <summary>
	/// Retrieve matrix and coordinates of translated line.
	/// </summary>
	/// <param name="marker">Ordered number of instance in content stream.</param>
	/// <returns>Operator
	/// in content stream.</returns>
	public override Operator GetOperator(int marker)
	{
		return new SetTextMatrix(marker, this);
	}

	/// <summary>
	/// Needs exactly six operands in a..f order; any other count leaves the old values and disables
	/// the operator.
	/// </summary>
	public override void SetOperators(IList<PdfValue> trace)
	{
		if (trace.Count == 6)
		{
			this.ScaleX = trace[0].GetDouble();
			this.ShearY = trace[1].GetDouble();
			this.ShearX = trace[2].GetDouble();
			this.ScaleY = trace[3].GetDouble();
			this.TranslateX = trace[4].GetDouble();
			this.TranslateY = trace[5].GetDouble();
		}
		else
		{
			base.enabled = false;
		}
	}

	/// <summary>
	/// The write order a, b, c, d, e, f has to match the order read in SetOperators.
	/// </summary>
	protected override void WriteOperands(IByteWriter writer)
	{
		this.WriteReal(writer, this.ScaleX);
		this.WriteReal(writer, this.ShearY);
		this.WriteReal(writer, this.ShearX);
		this.WriteReal(writer, this.ScaleY);
		this.WriteReal(writer, this.TranslateX);
		this.WriteReal(writer, this.TranslateY);
	}
}
