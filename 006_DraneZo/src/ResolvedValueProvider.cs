/// <summary>
/// Supplies CSS values for a declaration built from a kind with text or a step expression, using
/// the document session's render state. GetValueById returns a read-only entry when present.
/// Otherwise it resolves through the engine from the expression for the Expression kind, or from
/// the text, with empty text becoming NullableText.Empty. ResolveEntry applies the engine's rules
/// once while the initial flags are set, clearing existing entries first; the scoped flag set
/// during application makes nested calls skip it.
/// </summary>
internal sealed class ResolvedValueProvider : CssStyleDeclaration
{
	public ResolvedValueProvider(DomDocument document, Kind kind) : base(((DocumentSession2)document.Context).GetRenderState())
	{
		this.kind = kind;
		this.document = document;
		text = string.Empty;
	}

	public ResolvedValueProvider(DomDocument document, string text, Kind kind) : base(((DocumentSession2)document.Context).GetRenderState())
	{
		this.kind = kind;
		this.document = document;
		this.text = text;
	}

	public ResolvedValueProvider(DomDocument document, StepExpression expression) : this(document, Kind.Expression)
	{
		this.expression = expression;
	}

	public override CssValue3 GetValueById(int id)
	{
		NodeState state = FindEntryById(id);
		if (state != null && state.IsReadOnly())
		{
			return state.GetData();
		}
		if (kind == Kind.Expression && expression != null)
		{
			return Engine.ResolveValue(expression, id);
		}
		NullableText value = string.IsNullOrEmpty(text) ? NullableText.Empty : NullableText.FromString(text);
		return Engine.ResolveValue(kind, value, id);
	}

	internal override NodeState ResolveEntry(int id)
	{
		if (StateFlags.HasFlag(CssFlags.InitialFlags) && !StateFlags.HasFlag(CssFlags.ScopedFlag))
		{
			StateFlags.SetFlag(CssFlags.ScopedFlag);
			if (Length != 0)
			{
				ClearEntries();
			}
			if (expression != null)
			{
				Engine.ApplyRules(this, expression);
			}
			else
			{
				Engine.ApplyRules(this, kind, NullableText.FromString(text));
			}
			StateFlags.ClearFlag(CssFlags.ScopedFlag);
			StateFlags.ClearFlag(CssFlags.InitialFlags);
		}
		return base.FindEntryById(id);
	}

	private Kind kind;

	private string text;

	private DomDocument document;

	private StepExpression expression;
}
