/// <summary>
/// Per-page state wrapping an ExecutionContext, with a sealed flag, a canvas accessor, a reference
/// string and CellFlags state that Reset clears. Apply forwards declarators only when the context
/// allowed it at construction.
/// </summary>
internal sealed class PageContext2
{
	private readonly bool canApply;

	public readonly ExecutionContext document;

	public readonly bool isSealed;

	public string reference;

	public CellFlags state;

	public PageContext2(ExecutionContext context)
	{
		document = context;
		isSealed = context.aleq().biyc().bjbs();
		// Computed once: Apply forwards only when aldc is non-empty or aldd is set.
		canApply = context.aldc.Length != 0 || context.aldd;
	}

	/// <summary>
	/// A parameterless instance has no document, so Apply stays inert, and the members that read
	/// document need an instance from the other constructor.
	/// </summary>
	public PageContext2()
	{
		document = null;
		isSealed = false;
		canApply = false;
	}

	internal bool IsReadOnly()
	{
		return document.aldd;
	}

	internal Handler2 GetCanvas()
	{
		return document.alfr();
	}

	internal void SetCanvas(Handler2 canvas)
	{
		document.aldu = canvas;
	}

	public void Apply(Declarator declarator)
	{
		if (canApply)
		{
			document.alfj(declarator);
		}
	}

	public void Reset(Expression4 expression)
	{
		SetCanvas(expression);
		reference = null;
		state = 0;
	}

	public bool IsEnabled()
	{
		// Any nonzero flag counts as enabled.
		return state != 0;
	}
}
