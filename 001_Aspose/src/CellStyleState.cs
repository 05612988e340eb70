/// <summary>
/// Builds reference-operator trees from a fixed left operand and a right operand given per call.
/// The left is run through nql(beba) once, on the first call that takes the template path, and
/// CopyFrom can put back the source's original left and re-arm that step.
/// </summary>
internal sealed class CellStyleState : ExpressionOperator, ArgumentEvaluator, FormulaCopy
{
	private readonly ReferenceOperator template;

	private readonly FormulaValue2 originalLeft;

	private bool needsCompile;

	public CellStyleState(EvalContext3 context, ReferenceOperator source, int row, int column, FormulaValue2 left)
		: base(context, row, column)
	{
		originalLeft = source.GetLeft();
		template = source.CloneEmpty();
		template.SetLeft(left);
		template.SetRight(NullTypeMarker.NullRef);
		needsCompile = true;
	}

	public override FormulaCopy Wrap(EvalContext3 context)
	{
		return new CellStyleState(context ?? beba, template, bebb, LastIndex, template.GetLeft());
	}

	public override void CopyFrom(EvalContext3 context)
	{
		base.CopyFrom(context);
		if (originalLeft != null && !originalLeft.zja())
		{
			template.SetLeft(originalLeft);
			needsCompile = true;
		}
	}

	public FormulaValue2 Evaluate(FormulaValue2 right)
	{
		// When bebd is set, a fresh operator is built, so the shared template keeps its state.
		if (bebd)
		{
			ReferenceOperator copy = template.CloneEmpty();
			copy.SetLeft(template.GetLeft());
			copy.SetRight(right);
			return copy;
		}
		if (needsCompile)
		{
			needsCompile = false;
			template.SetLeft(template.GetLeft().nql(beba));
		}
		template.SetRight(right);
		template.ResetCache();
		// The same template object is returned each time, so the next call overwrites its right
		// operand.
		return template;
	}

	public FormulaValue2 EvaluateWithFlag(FormulaValue2 right, bool skipIntersecting)
	{
		if (skipIntersecting)
		{
			if (right.nqh(beba, true))
			{
				return null;
			}
		}
		else if (bebd && right.nqh(beba, true))
		{
			ReferenceOperator copy = template.CloneEmpty();
			copy.SetLeft(template.GetLeft());
			copy.SetRight(right);
			return copy;
		}
		if (needsCompile)
		{
			needsCompile = false;
			template.SetLeft(template.GetLeft().nql(beba));
		}
		template.SetRight(right);
		template.ResetCache();
		FormulaValue2 value = template.ResolveCached(beba);
		// A number value for which aium() holds is replaced by the shared NumberValue.aiug.
		if (value.nqm() && ((NumberValue)value).aium())
		{
			return NumberValue.aiug;
		}
		return value;
	}
}
