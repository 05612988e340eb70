/*
 * Represents a six-number matrix concatenation operator, with operands a to f. The operands come
 * either from doubles through MatrixFactory or from six parsed arguments. WriteOperands emits them
 * in a-to-f order, and WriteContent passes them to the renderer's ConcatMatrix.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
#pragma warning disable 1591

internal sealed partial class MatrixOperator : OperatorBase
{
	internal IDocumentRef ElementA;

	internal IDocumentRef ElementB;

	internal IDocumentRef ElementC;

	internal IDocumentRef ElementD;

	internal IDocumentRef ElementE;

	internal IDocumentRef ElementF;

	public MatrixOperator(double a, double b, double c, double d, double e, double f)
		: this()
	{
		ElementA = MatrixFactory.CreateNumber(a);
		ElementB = MatrixFactory.CreateNumber(b);
		ElementC = MatrixFactory.CreateNumber(c);
		ElementD = MatrixFactory.CreateNumber(d);
		ElementE = MatrixFactory.CreateNumber(e);
		ElementF = MatrixFactory.CreateNumber(f);
	}

	public override void ReadOperands(List<IDomElement> args)
	{
		// Only an exact count of six is accepted. Any other count marks the operator invalid and
		// leaves the existing elements untouched.
		if (args.Count == 6)
		{
			ElementF = args[5].GetDocument();
			ElementE = args[4].GetDocument();
			ElementD = args[3].GetDocument();
			ElementC = args[2].GetDocument();
			ElementB = args[1].GetDocument();
			ElementA = args[0].GetDocument();
			return;
		}
		IsValid = false;
	}

	protected override void WriteOperands(IBinaryWriter r)
	{
		WriteOperand(r, ElementA);
		WriteOperand(r, ElementB);
		WriteOperand(r, ElementC);
		WriteOperand(r, ElementD);
		WriteOperand(r, ElementE);
		WriteOperand(r, ElementF);
	}

	protected override void WriteContent(GraphicsSink rr)
	{
		IPageRenderer6 renderer = rr.GetRenderer();
		float a = 0f;
		if (ElementA != null)
		{
			a = ElementA.GetFloatValue();
		}
		// Any missing element is passed as 0. For example, with only ElementA null the renderer
		// receives a = 0 and the other five values as read.
		renderer.ConcatMatrix(a, (ElementB != null) ? ElementB.GetFloatValue() : 0f, (ElementC != null) ? ElementC.GetFloatValue() : 0f, (ElementD != null) ? ElementD.GetFloatValue() : 0f, (ElementE != null) ? ElementE.GetFloatValue() : 0f, (ElementF != null) ? ElementF.GetFloatValue() : 0f);
	}

	/// <summary>
	/// Wraps this operand holder in a ConcatenateMatrix, passing the given integer through.
	/// </summary>
	public override Operator CreateOperator(int a)
	{
		return new ConcatenateMatrix(a, this);
	}
}
