/*
 * Stack command that reads RecordSize six-number operands as matrices, multiplies them into one,
 * and stores the product's elements in the template slot at BaseOffset.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

[Serializable]
internal sealed class WidthTable : BinaryRecord6
{
	 public override string GetName()
	 {
		return StringTable5.Lookup(-845028226);
	 }

	 
	 public override bool Execute(EvalStack stack)
	 {
		System.Drawing.Drawing2D.Matrix[] matrices = new System.Drawing.Drawing2D.Matrix[RecordSize];
		for (int index = 0; index < RecordSize; index++)
		{
			ArrayNode operand = stack.PeekAsDelegateValue();
			if (operand.__nf68959278447db25c59373d6() < 6)
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			else
			{
				float[] values = operand.__n7bc163d4d43b246db4aff9d3();
				System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
				// Matrices are stored in reverse, so matrices[0] is the last operand read. An
				// operand with fewer than six numbers reports an error and leaves its slot null.
				matrices[RecordSize - 1 - index] = matrix;
			}
		}

		System.Drawing.Drawing2D.Matrix product = matrices[0];
		if (RecordSize > 1)
		{
			for (int next = 1; next < RecordSize; next++)
			{
				// Multiply without an order argument prepends, and matrices[0] itself is the
				// accumulator.
				product.Multiply(matrices[next]);
			}
		}

		Template.gpnu[BaseOffset].extg = new ArrayNode(product.Elements, stack.IsBusy());
		foreach (System.Drawing.Drawing2D.Matrix used in matrices)
		{
			if (used != null)
			{
				used.Dispose();
			}
		}
		return true;
	 }
}
