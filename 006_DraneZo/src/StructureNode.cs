/// <summary>
/// Wraps a function syntax node and prepares it for execution. Evaluate picks an evaluator from the
/// source's state and creates it once per instance, while GetOrCreateState builds a StructureState
/// once and stores it on the source node. BuildState scans the parameters for names, duplicates and
/// patterns, keeps the last nested declaration per name, decides whether a fallback name is needed,
/// and lists the variable names to create. SeenNames is filled during declaration dedup and read
/// again when choosing initial values.
/// </summary>
internal sealed class StructureNode
{
	private NodeEvaluator evaluator;

	private ResultEvaluator resultEvaluator;

	public readonly string Tag;

	public readonly IDocumentContext2 Source;

	public StructureNode(IDocumentContext2 source)
	{
		Source = source;
		// Tag is null when there is no page or brih returns null or empty, so it is never an empty
		// string.
		Tag = ((!string.IsNullOrEmpty(source.GetPage()?.brih())) ? source.GetPage().brih() : null);
	}

	public bool IsAvailable()
	{
		return Source.IsEncrypted();
	}

	public Arity ResolveKind()
	{
		if (Source.IsEncrypted())
		{
			return Arity.Strict;
		}
		return Arity.Global;
	}

	internal EncodedResult Evaluate(EvalContext2 context, FunctionBase function, ScriptValue[] arguments)
	{
		EncodedResult result;
		// The scope may be null; when present, cqky is called on it after either evaluation branch
		// returns.
		jjj scope = context.enbx.fvpd(function, arguments);
		// Closed sources use a NodeEvaluator created once from the source's resources and wrap its
		// value as a Return result; every other source uses one ResultEvaluator created on first
		// use.
		if (Source.IsClosed())
		{
			if (evaluator == null)
			{
				evaluator = NodeEvaluator.Create((Node2)(object)Source.GetResources());
			}
			ScriptValue value = evaluator.Evaluate(context).CloneIfNeeded();
			result = new EncodedResult(EncodingKind.Return, value, (ResourceStore)Source.GetResources());
		}
		else if (Source.IsOpen())
		{
			resultEvaluator = resultEvaluator ?? new ResultEvaluator(Source);
			result = resultEvaluator.Evaluate(context);
		}
		else
		{
			resultEvaluator = resultEvaluator ?? new ResultEvaluator(Source);
			result = resultEvaluator.Evaluate(context);
		}
		if (scope != null)
		{
			scope.cqky();
		}
		return result;
	}

	internal StructureState GetOrCreateState()
	{
		Node3 node = (Node3)(object)Source;
		// gvkw returns the state already stored on the node; BuildState runs only when it returns
		// null.
		object state = node.gvkw() ?? BuildState(Source);
		node.gvkx(state);
		return (StructureState)state;
	}

	internal static StructureState BuildState(IDocumentContext2 function)
	{
		StructureState state = new StructureState();
		AnalyzeParameters(function, state, out var hasArguments);
		luj analysis = luj.dfjj(function.IsEncrypted(), function);
		System.Collections.Generic.List<lid> declarations = analysis.dfjh();
		System.Collections.Generic.List<string> lexicalNames = analysis.dfje;
		state.VariableNames = analysis.dfjc;
		System.Collections.Generic.LinkedList<StructureNode> linkedList = null;
		if (declarations != null)
		{
			linkedList = new System.Collections.Generic.LinkedList<StructureNode>();
			// Walking backward with AddFirst keeps the last declaration of each name in source
			// order: declarations f, g, f yield g followed by the second f.
			for (int num = declarations.Count - 1; num >= 0; num--)
			{
				lid declaration = declarations[num];
				if (declaration.GetPage() != null)
				{
					string text = declaration.GetPage().brih();
					if (state.SeenNames.Add((SymbolKey)text))
					{
						linkedList.AddFirst(new StructureNode(declaration));
					}
				}
			}
		}
		state.Children = linkedList;
		// NeedsFallback starts true and is cleared for arrow functions, when a parameter has the
		// string-table name, or, without parameter patterns, when a kept declaration or lexical
		// name matches it; if still set, dfjf decides.
		state.NeedsFallback = true;
		Arity arity = (function.IsEncrypted() ? Arity.Strict : Arity.Global);
		if (function.GetDocument() == NodeKind3.ArrowFunctionExpression)
		{
			arity = Arity.Lexical;
		}
		if (arity == Arity.Lexical)
		{
			state.NeedsFallback = false;
		}
		else if (hasArguments)
		{
			state.NeedsFallback = false;
		}
		else if (!state.IsUnordered)
		{
			if (state.SeenNames.Contains((SymbolKey)StringTable2.GetString2(2121419885)) || lexicalNames?.Contains(StringTable2.GetString2(2121419885)) == true)
			{
				state.NeedsFallback = false;
			}
		}
		if (state.NeedsFallback)
		{
			state.NeedsFallback = analysis.dfjf;
		}
		// KnownNames is the parameter names plus ccx.asvg when the fallback is needed.
		System.Collections.Generic.HashSet<SymbolKey> hashSet = new System.Collections.Generic.HashSet<SymbolKey>(state.Names);
		if (state.NeedsFallback)
		{
			hashSet.Add(ccx.asvg);
		}
		state.KnownNames = hashSet;
		System.Collections.Generic.List<StructureState.EntryInfo> entries = new System.Collections.Generic.List<StructureState.EntryInfo>();
		// Without parameter patterns, each variable name not already known is added once with no
		// initial value.
		if (!state.IsUnordered)
		{
			System.Collections.Generic.HashSet<SymbolKey> hashSet2 = ((state.VariableNames != null) ? new System.Collections.Generic.HashSet<SymbolKey>(state.KnownNames) : new System.Collections.Generic.HashSet<SymbolKey>());
			// When VariableNames is null the lifted comparison is false and the loop does not run.
			for (int i = 0; i < state.VariableNames?.Count; i++)
			{
				SymbolKey name = state.VariableNames[i];
				if (hashSet2.Add(name))
				{
					entries.Add(new StructureState.EntryInfo
					{
						Name = name
					});
				}
			}
		}
		else
		{
			// With parameter patterns, each new name gets Undefined as its initial value, because
			// a name that passes the Add check is never in KnownNames.
			System.Collections.Generic.HashSet<SymbolKey> hashSet3 = ((state.VariableNames != null) ? new System.Collections.Generic.HashSet<SymbolKey>(state.KnownNames) : null);
			for (int j = 0; j < state.VariableNames?.Count; j++)
			{
				SymbolKey name2 = state.VariableNames[j];
				if (hashSet3 != null && hashSet3.Add(name2))
				{
					ScriptValue initialValue = null;
					if (!state.KnownNames.Contains(name2) || state.SeenNames.Contains(name2))
					{
						initialValue = ScriptValue.Undefined;
					}
					entries.Add(new StructureState.EntryInfo
					{
						Name = name2,
						InitialValue = initialValue
					});
				}
			}
		}
		state.Entries = entries;
		// Each declaration from dfjd becomes one DetailInfo with its const flag and collected
		// identifiers; without dfjd, Details keeps its empty default.
		if (analysis.dfjd != null)
		{
			System.Collections.Generic.List<xhg> variableDeclarations = analysis.dfjd;
			int count = variableDeclarations.Count;
			StructureState.DetailInfo[] array = new StructureState.DetailInfo[count];
			for (int k = 0; k < count; k++)
			{
				xhg declarationNode = variableDeclarations[k];
				System.Collections.Generic.List<string> identifiers = new System.Collections.Generic.List<string>();
				SyntaxHelpers.CollectIdentifiers((Node3)declarationNode, identifiers);
				array[k] = new StructureState.DetailInfo
				{
					IsConst = SyntaxHelpers.IsConstVariable(declarationNode),
					Identifiers = identifiers
				};
			}
			state.Details = array;
		}
		return state;
	}

	/// <summary>
	/// Collects names from one non-identifier parameter pattern, marking expressions for every
	/// recognized pattern and rest for Block nodes and non-Entry properties. Block and Branch nodes
	/// replace parameter with an inner node and loop again, ListNode2 items and GroupNode2 Entry
	/// values recurse, and any other node ends the loop.
	/// </summary>
	private static void CollectNames(Node3 parameter, System.Collections.Generic.List<SymbolKey> names, bool checkDuplicates, ref bool hasRest, ref bool hasExpressions, ref bool hasDuplicates, ref bool hasArguments)
	{
		IdentifierNode identifier = parameter as IdentifierNode;
		if (identifier != null)
		{
			// The duplicate test runs before the add, so the second copy of a name sets the flag.
			hasDuplicates |= checkDuplicates && names.Contains((SymbolKey)identifier.brih());
			names.Add((SymbolKey)identifier.brih());
			hasArguments |= identifier.brih() == StringTable2.GetString2(2121419885);
			return;
		}
		while (true)
		{
			Block block = parameter as Block;
			if (block != null)
			{
				hasRest = true;
				hasExpressions = true;
				parameter = block.ebgo();
				continue;
			}
			ListNode2 listNode = parameter as ListNode2;
			if (listNode != null)
			{
				hasExpressions = true;
				Handle<Node3> items = listNode.clzt();
				for (int i = 0; i < items.__n9d7342f3e0a87adfed5bdc0e(); i++)
				{
					CollectNames(items[i], names, checkDuplicates, ref hasRest, ref hasExpressions, ref hasDuplicates, ref hasArguments);
				}
				return;
			}
			GroupNode2 groupNode = parameter as GroupNode2;
			if (groupNode != null)
			{
				hasExpressions = true;
				Handle<Node3> properties = groupNode.fmry();
				for (int j = 0; j < properties.__n9d7342f3e0a87adfed5bdc0e(); j++)
				{
					Node3 property = properties[j];
					Entry entry = property as Entry;
					if (entry != null)
					{
						CollectNames(entry.axql(), names, checkDuplicates, ref hasRest, ref hasExpressions, ref hasDuplicates, ref hasArguments);
					}
					else
					{
						hasRest = true;
						hasExpressions = true;
						parameter = ((Block)(object)property).ebgo();
					}
				}
				return;
			}
			Branch branch = parameter as Branch;
			if (branch == null)
			{
				break;
			}
			hasExpressions = true;
			parameter = branch.dzbq();
		}
	}

	private static void AnalyzeParameters(IDocumentContext2 function, StructureState state, out bool hasArguments)
	{
		hasArguments = false;
		state.IsSimple = true;
		Handle<Node3> parameters = function.__n4ccfe7e55ce3aff51f6fe0a1();
		int num = parameters.__n9d7342f3e0a87adfed5bdc0e();
		System.Collections.Generic.List<SymbolKey> list = new System.Collections.Generic.List<SymbolKey>(num);
		for (int i = 0; i < num; i++)
		{
			Node3 parameter = parameters[i];
			IdentifierNode identifier = parameter as IdentifierNode;
			if (identifier != null)
			{
				state.HasDuplicates |= list.Contains((SymbolKey)identifier.brih());
				hasArguments |= identifier.brih() == StringTable2.GetString2(2121419885);
				list.Add((SymbolKey)identifier.brih());
				// LeadingCount counts identifiers before the first pattern; (a, b, {c}, d) gives
				// Names a, b, c, d and LeadingCount 2, while literal-kind parameters are skipped
				// entirely.
				if (state.IsSimple)
				{
					state.LeadingCount++;
				}
			}
			else if (parameter.__n731c5122cc5a9406caf57605() != NodeKind3.Literal)
			{
				state.IsSimple = false;
				// The rest flag lands in IsFlagged and the expressions flag in IsUnordered.
				CollectNames(parameter, list, checkDuplicates: true, ref state.IsFlagged, ref state.IsUnordered, ref state.HasDuplicates, ref hasArguments);
			}
		}
		state.Names = list.ToArray();
	}

	/// <summary>
	/// Holds the per-function analysis that BuildState produces and GetOrCreateState caches on the
	/// node.
	/// </summary>
	internal sealed class StructureState
	{
		public bool IsFlagged;

		public int LeadingCount;

		public SymbolKey[] Names;

		public bool HasDuplicates;

		public bool IsSimple;

		/// <summary>
		/// Set when any parameter is a Block, ListNode2, GroupNode2 or Branch node; BuildState
		/// branches on it.
		/// </summary>
		public bool IsUnordered;

		/// <summary>
		/// When true, KnownNames also contains ccx.asvg.
		/// </summary>
		public bool NeedsFallback;

		public System.Collections.Generic.List<SymbolKey> VariableNames;

		public System.Collections.Generic.LinkedList<StructureNode> Children;

		public System.Collections.Generic.HashSet<SymbolKey> KnownNames;

		public System.Collections.Generic.List<EntryInfo> Entries;

		/// <summary>
		/// Names of declarations kept in Children, also read when choosing initial values.
		/// </summary>
		public readonly System.Collections.Generic.HashSet<SymbolKey> SeenNames = new System.Collections.Generic.HashSet<SymbolKey>();

		public DetailInfo[] Details = new DetailInfo[0];

		internal struct DetailInfo
		{
			public bool IsConst;

			public System.Collections.Generic.List<string> Identifiers;
		}

		internal struct EntryInfo
		{
			public SymbolKey Name;

			/// <summary>
			/// Null for every entry built when IsUnordered is false.
			/// </summary>
			public ScriptValue InitialValue;
		}
	}
}
