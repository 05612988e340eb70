using System.Collections.Generic;

/// <summary>
/// Visitor that records named symbols into the shared symbols map. Most node kinds are ignored, and
/// the CallInfo members answer with fixed values.
/// </summary>
internal sealed class SymbolCollector : IElementVisitor, CallInfo
{
	private ScriptValue symbols;

	private RenderContext2 renderContext;

	private Operand currentSymbol;

	private List<string> pendingNames = new List<string>();

	public SymbolCollector(ScriptValue symbols, RenderContext2 renderContext)
	{
		this.symbols = symbols;
		this.renderContext = renderContext;
	}

	public void VisitError(VisitableNode6 node)
	{
		foreach (ElementBase5 item in node.GetItems())
		{
			item.__n8434553e4cedd6c23429b2a2(this);
		}
		// Binders are walked only after every item has been visited, so names queued by any item
		// are covered.
		if (pendingNames.Count <= 0)
		{
			return;
		}
		foreach (string name in pendingNames)
		{
			// The cast throws InvalidCastException if the entry under a pending name is not a
			// PropertySpec.
			PropertySpec spec = (PropertySpec)symbols[name];
			// The walker receives the pending list itself, the same instance this loop enumerates.
			IElementVisitor walker = new TreeWalker3(pendingNames);
			spec.GetBinder().__n8434553e4cedd6c23429b2a2(walker);
		}
	}

	public void VisitMethod(BinaryNode node)
	{
		CurrentSymbol = null;
		// Only kind 0 visits the right side, which is where VisitExtern can set CurrentSymbol.
		if ((int)node.GetKind() == 0)
		{
			node.GetRight().__n8434553e4cedd6c23429b2a2(this);
		}
		// CurrentSymbol is cleared on entry, so a symbol set during an earlier visit is not seen
		// here.
		if (CurrentSymbol == null)
		{
			return;
		}
		// A left side that is not a pair is wrapped with a null second part, so single targets go
		// through the same path as pairs.
		PairNode2 pair = node.GetLeft() as PairNode2;
		if (pair == null)
		{
			pair = new PairNode2(node.GetLeft(), null);
		}
		// Only a named item on the left is recorded; other shapes are skipped.
		if (pair.GetLeft() is NamedItem4 item)
		{
			string name = item.GetDisplayName();
			// Visitable symbols are queued so VisitError later walks their binders.
			if (CurrentSymbol is IVisitable)
			{
				pendingNames.Add(name);
			}
			// A later assignment to the same name overwrites the earlier entry.
			symbols[name] = CurrentSymbol;
		}
	}

	public void VisitScope(StatementList node)
	{
	}

	public void VisitDirective(VisitableNode5 node)
	{
	}

	public void VisitComment(VisitableNode3 node)
	{
	}

	public void VisitReturn(VisitorPair node)
	{
	}

	public void VisitLabel(VisitTarget node)
	{
	}

	public void VisitParameter(PayloadNode node)
	{
		TypeNode payload = node.GetPayload();
		payload.__n8434553e4cedd6c23429b2a2(this);
	}

	public void VisitProperty(RequestContext node)
	{
	}

	public void VisitEvent(QuadNode node)
	{
	}

	public void VisitAttribute(NamedNodeGroup node)
	{
		// Registered under its name and also queued for the binder walk in VisitError.
		symbols[node.Name()] = (Operand)CreateSpec(node);
		pendingNames.Add(node.Name());
	}

	public void VisitConstructor(LinkedNode3 node)
	{
	}

	public void VisitField(VisitableWrapper node)
	{
	}

	public void VisitClass(GroupNode4 node)
	{
	}

	public void VisitDelegate(ScopedNode node)
	{
	}

	public void VisitEnum(WrapperNode node)
	{
	}

	public void VisitOperator(ContainerNode4 node)
	{
	}

	public void VisitTypeParameter(SavedState node)
	{
	}

	public void VisitAccessor(NodePair2 node)
	{
	}

	public void VisitArgumentList(ItemListState node)
	{
	}

	public void VisitUsing(ElementList5 node)
	{
	}

	public void VisitExtern(SerializableHolder node)
	{
		CurrentSymbol = CreateSpec(node);
	}

	public void VisitNameReference(PairNode2 node)
	{
	}

	public void VisitAttributeList(ArgumentSequence node)
	{
	}

	public void VisitArrayType(WrappedNode2 node)
	{
	}

	public void VisitIdentifier(AcceptVisitorNode node)
	{
	}

	public void VisitIndexer(Node11 node)
	{
	}

	public void VisitStringLiteral(NamedItem4 node)
	{
	}

	public void VisitDictionary(PropertyMap node)
	{
	}

	public void VisitInitializer(ParentNode2 node)
	{
	}

	public void VisitObjectCreation(PairNode node)
	{
	}

	public void VisitCast(Triple node)
	{
	}

	public void VisitReturnType(WrappedNode4 node)
	{
	}

	public void VisitPreprocessor(PreprocessorNode node)
	{
	}

	public void VisitTrivia(TextPair2 node)
	{
	}

	public void VisitNode(ElementBase5 node)
	{
	}

	/// <summary>
	/// This and the following members return constants or null; Register ignores its arguments.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			return false;
		}
	}

	public Operand CurrentSymbol
	{
		get
		{
			return currentSymbol;
		}
		set
		{
			currentSymbol = value;
		}
	}

	public VariableScope Parent
	{
		get
		{
			return null;
		}
	}

	public IRenderContext3 Scope
	{
		get
		{
			return renderContext;
		}
	}

	public Operand LastSymbol
	{
		get
		{
			return null;
		}
	}

	public Operand FindSymbol(Operand symbol)
	{
		return null;
	}

	public ChainedScope GetDefaultNode()
	{
		return null;
	}

	public void Register(PropertySpec spec, VariableScope scope, Operand[] operands)
	{
	}

	/// <summary>
	/// Builds a new spec from the scope's factory and copies binder, name and items from the
	/// source.
	/// </summary>
	private PropertySpec CreateSpec(IVisitable source)
	{
		PropertySpec spec = Scope.__n8f66053aaba4c8de5e2f9200().dzvq();
		spec.SetBinder(source.__ndd28744d99118f468ed1a8cd());
		spec.SetName(source.__nc06104b4d979c3dfe87074fa());
		spec.SetItems(source.__n27f010d588956c24e12644d2());
		return spec;
	}
}
