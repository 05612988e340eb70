using System;
using System.Text;
using System.Collections.Generic;

// The operator to begin marked content. It keeps its operands and, when executed,
// hands the referenced marked content to the draw state
internal sealed class MarkedContentBlock : OperatorBase
{
	// List of operands of the operator
	private List<PdfValue> operands;

	// Get the operands, creating the list on first use
	public List<PdfValue> GetOperands()
	{
		if (operands == null)
		{
			operands = new List<PdfValue>();
		}

		return operands;
	}

	// Resolve the marked content named by the operands
	protected override void ExecuteCore(PageRenderer2 canvas)
	{
		// With no operands the draw state is left untouched.
		if (GetOperands() != null && GetOperands().Count > 0)
		{
			// Check whether the first operand names a span
			PdfValue op = GetOperands()[0];
			// Only a name operand spelled exactly Span selects the marked-content path; any other
			// first operand clears the state with an empty syntax node.
			if (op.Kind == ValueKind.Name && op.GetString() == "Span")
			{
				// Retrieve contents from document resources
				NamedTarget[] imcs = new NamedTarget[GetOperands().Count - 1];
				for (int i = 1; i < GetOperands().Count; ++i)
				{
					PdfValue item = GetOperands()[i];
					if (item.Kind == ValueKind.Name)
					{
						// The indexer result is checked for null, so a missing name leaves an
						// empty slot and does not stop the loop.
						NamedTarget mc = canvas.GetContent().__nbb1cd64ddcd187714e5640d8()[item.GetString()];
						if (mc != null)
						{
							imcs[i - 1] = mc;
						}
					}
				}

				// Request to replace affected parts with marked content operators
				ItemSet3 newRes = new ItemSet3(imcs);
				canvas.GetDrawState().ewvh().deeu(newRes, canvas);
				// Returning here keeps the empty-node call below from overwriting the span result.
				return;
			}

			canvas.GetDrawState().ewvh().deeu(new SyntaxNode(), canvas);
		}
	}

	// Create specific operator for marker content variant
	public override DraneZo.Operator GetOperator(int rowsCountForOriginalTable)
	{
		return new DraneZo.Operators.BDC(rowsCountForOriginalTable, this);
	}

	// Write contained operands
	protected override void WriteOperands(IByteWriter devices)
	{
		for (int i = 0; i < GetOperands().Count; ++i)
		{
			WriteOperand(devices, GetOperands()[i]);
		}
	}

	// Store operands
	public override void SetOperators(IList<PdfValue> operators)
	{
		// Operands are appended, so calling this twice keeps the earlier ones.
		GetOperands().AddRange(operators);
	}

	// Produce plain text
	public override void AppendTo(StringBuilder buffer)
	{
		for (int i = 0; i < GetOperands().Count; ++i)
		{
			// Each operand goes on its own tab-indented line, and the operator name follows the
			// last one.
			buffer.Append(string.Format("\t{0}\n", FormatObject(NodeConversion.ToNode(GetOperands()[i], GetHandler()))));
		}

		buffer.Append(GetName());
	}
}
