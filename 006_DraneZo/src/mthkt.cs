using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal sealed partial class StatisticsContext : RenderContextBase {
	/// <summary>
	/// The six tables map an integer key to how many times it occurred. They start empty and are
	/// only filled by CollectStatistics.
	/// </summary>
	internal StatisticsContext(PageDocument document, ModelSource modelSource) : base(document) {
		typeCounts = new System.Collections.Generic.Dictionary<int, int>();
		resultTypeCounts = new System.Collections.Generic.Dictionary<int, int>();
		methodCounts = new System.Collections.Generic.Dictionary<int, int>();
		fieldCounts = new System.Collections.Generic.Dictionary<int, int>();
		parameterCounts = new System.Collections.Generic.Dictionary<int, int>();
		localCounts = new System.Collections.Generic.Dictionary<int, int>();
		symbols = new SymbolTable();
		source = modelSource;
	}

	internal SymbolTable GetSymbolTable() {
		return symbols;
	}

	internal override void Initialize() {
		// The session must exist before ProcessPages, which calls session.axug for each item.
		// Store settings are applied only after all pages have been processed.
		session = new AnalysisSession(dlnw.GetCursor(), symbols);
		ProcessPages();
		dlnw.ApplyStoreSettings(symbols);
	}

	internal override void Cleanup() {
		// The session is finished before the statistics are printed, so printing comes last in
		// cleanup.
		session.axuk();
		StateManager.avee(symbols, false);
		ThreadState.axxn(symbols, false);
		PrintStatistics();
	}

	internal override void OnReset() {
	}

	internal override void Shutdown() {
		dlnw.GetCursor().cuya();
	}

	internal override void BeginAssembly(AssemblyNode assembly) {
		session.axub(assembly);
		// A new writer is created for each assembly, bound to the current session. Every later
		// Visit and End call writes through it.
		writer = new MetricWriter(session);
		writer.btaz(assembly);
	}

	internal override void EndAssembly(AssemblyNode assembly) {
		session.axui(assembly);
		// Runs after session.axui, so it uses the session state as it stands once the assembly is
		// closed.
		assembly.egbg(dlnw.GetCursor(), symbols, session.axum());
		writer.btba(assembly);
	}

	internal override bool BeginModule(LocalizedLayoutItem module) {
		writer.btbb(module);
		return true;
	}

	internal override void EndModule(LocalizedLayoutItem module) {
		writer.btbc(module);
	}

	internal override void VisitClass(EdgeModeShape node) {
		RegisterSymbol(node.fhzj());
		writer.btbd(node);
	}

	internal override void EndClass(EdgeModeShape node) {
		writer.btbe(node);
	}

	internal override bool VisitMethod(StrokeStyledShape method) {
		// Statistics are gathered before the method's symbols are registered and before the writer
		// is called.
		CollectStatistics(method);
		RegisterSymbol(method.evpq());
		RegisterSymbol(method.evpu());
		RegisterSymbol(method.fhzj());
		writer.btbf(method);
		return true;
	}

	internal override void EndMethod(StrokeStyledShape method) {
		writer.btbg(method);
	}

	internal override void VisitField(FieldNode field) {
		// The field's own value is registered first, then its related symbols, and the write comes
		// last.
		RegisterField(field);
		RegisterSymbol(field.bhmu());
		RegisterSymbol(field.fhzj());
		writer.btbh(field);
	}

	internal override void EndField(FieldNode field) {
		writer.btbi(field);
	}

	internal override void VisitProperty(PathGeometry property) {
		writer.btbj(property);
	}

	internal override void EndProperty(PathGeometry property) {
		writer.btbk(property);
	}

	internal override bool VisitParameter(ShapeElement parameter) {
		// When the writer reports the flag as set, the parameter is not written and false is
		// returned to the caller.
		bool result = !writer.btcq(StringTable.bsud(408546017));
		if (result) {
			writer.btbl(parameter);
		}
		return result;
	}

	internal override void EndParameter(ShapeElement parameter) {
		writer.btbm(parameter);
	}

	internal override void VisitLocal(ArcSegment local) {
		writer.btbn(local);
	}

	internal override void VisitEvent(ClipNode node) {
		writer.btbo(node);
	}

	internal override void VisitSnapshot(PartSnapshot snapshot) {
		writer.btbp(snapshot);
	}

	internal override void VisitConstant(ConstantNode constant) {
		writer.btbq(constant);
	}

	internal override void VisitAttribute(AttributeNode attribute) {
		writer.btbt(attribute, string.Empty);
	}

	internal override void VisitTypeReference(TypeReferenceNode reference) {
		writer.btbu(reference);
	}

	internal override void VisitLocalDeclaration(ResourcePart part) {
		writer.btbv(part);
	}

	internal override void VisitStatement(StatementNode statement) {
		writer.btbw(statement);
	}

	internal override void EndStatement(StatementNode statement) {
		writer.btbx(statement);
	}

	internal override void VisitGroup(GroupNode group) {
		writer.btbz(group);
		// The same string is passed to the opening and the closing call, so the two calls bracket
		// the children visited between them.
		writer.btcd(group, StringTable.bsud(408548143));
		foreach (BrushSegment item in group.eqqs()) {
			item.Accept(this);
		}
		writer.btce(group, StringTable.bsud(408548143));
		writer.btca(group);
	}

	internal override void VisitBlock(BlockNode block) {
		writer.btcb(block);
		// Same bracketing as in VisitGroup, using a different string.
		writer.btcd(block, StringTable.bsud(408470001));
		foreach (BrushSegment item in block.eqqs()) {
			item.Accept(this);
		}
		writer.btce(block, StringTable.bsud(408470001));
		writer.btcc(block);
	}

	internal override void VisitAnnotation(BrushSegment annotation) {
		writer.btch(annotation);
	}

	internal override bool VisitIdentifier(IdentifierNode identifier) {
		return writer.btck(identifier);
	}

	internal override void EndIdentifier(IdentifierNode identifier) {
		writer.btcl(identifier);
	}

	private void ProcessPages() {
		// Starts at 1 and is incremented after each item, so after n items it holds n + 1.
		int processed = 1;
		for (int page = 0; page < dlnw.PageCount(); page++) {
			// Pages and items are selected by 1-based number, while the loop counters are 0-based.
			dlnw.SelectPage(page + 1);
			for (int item = 0; item < dlnw.ItemCount(); item++) {
				dlnw.SelectItem(item + 1);
				aibp().cuyc(CallType.Prepare);
				aibp().cuyc(CallType.Render);
				session.axug();
				processed++;
				ParameterBox parameters = aibp();
				object[] arguments = new object[] { parameters };
				// Stops the current page's item loop only when the reflected call returns false
				// and at least four items have been processed (processed reaches 5 after the
				// fourth). The break leaves only the inner loop, so the next page still starts.
				if (!(bool)Reflector.dzsg().abyr(Reflector.dzsi(), "hV[,De(E=+", arguments) && processed > 4) {
					break;
				}
			}
		}
		session.axuj();
		aibp().cuww();
		// Collecting, waiting for finalizers, then collecting again also reclaims objects that
		// became unreachable only once their finalizers ran.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
	}

	private void RegisterField(FieldNode field) {
		session.__nd860b07832e7815530a50d1e(field.bhmw());
		// The field keeps the derived value, and the session then registers what the field
		// returns.
		field.bhnb(field.bhmw().dfqm());
		session.axuh(field.bhna());
	}

	/// <summary>
	/// A null symbol is ignored. The checks run in order and the first match returns. A
	/// TypeReferenceNode is registered only when its target is a NamedTypeNode. Any other symbol
	/// that is not a ParameterListNode is skipped.
	/// </summary>
	private void RegisterSymbol(SymbolNode symbol) {
		if (symbol == null) {
			return;
		}

		ResourcePart part = symbol as ResourcePart;
		if (part != null) {
			session.__n62f961e989257f136199464a(part.GetContent());
			// Stores the derived path on the part before registering it, so the path is saved on
			// the part as well as registered.
			part.SetSourcePath(part.GetContent().dfqm());
			session.axuh(part.GetSourcePath());
			return;
		}

		TypeReferenceNode reference = symbol as TypeReferenceNode;
		if (reference != null && reference.bchg() is NamedTypeNode) {
			session.__naae2138f008dca0da6957324(((NamedTypeNode)reference.bchg()).bdzk());
			session.axuh(((NamedTypeNode)reference.bchg()).bdzj());
			return;
		}

		ParameterListNode parameterList = symbol as ParameterListNode;
		if (parameterList == null) {
			return;
		}
		// Only list items whose fill is a NamedTypeNode are registered, and the others are skipped
		// silently.
		foreach (BrushSegment item in parameterList.eqqs()) {
			if (item.GetFill() is NamedTypeNode) {
				session.__naae2138f008dca0da6957324(((NamedTypeNode)item.GetFill()).bdzk());
				session.axuh(((NamedTypeNode)item.GetFill()).bdzj());
			}
		}
	}

	private void CollectStatistics(StrokeStyledShape method) {
		// Statistics are collected only when the parameter flag is set. PrintStatistics checks the
		// same flag, so the tables are either filled and printed, or not touched at all.
		if (!aibp().cuwk()) {
			return;
		}

		int key;
		int count;

		// Each table is a histogram that maps a key to how many times it was seen. The first hit
		// adds the key with 1 and later hits increment it.
		if (method.evps() != null) {
			key = method.evps().fjdc();
			if (!typeCounts.TryGetValue(key, out count)) {
				typeCounts.Add(key, 1);
			} else {
				typeCounts[key] = count + 1;
			}

			foreach (ShapeElement figure in method.evps().GetFigures()) {
				key = figure.fjdc();
				if (!methodCounts.TryGetValue(key, out count)) {
					methodCounts.Add(key, 1);
				} else {
					methodCounts[key] = count + 1;
				}

				foreach (ChildNode child in figure.GetChildren()) {
					if (child is ArcSegment) {
						continue;
					}
					// Every child that is not an ArcSegment is cast to ScopeNode, so any other
					// child type throws InvalidCastException here. The key is the size of the
					// child's scope list, so the table counts how many children share each size.
					// For example, two children with 3 entries each give parameterCounts[3] = 2.
					key = ((ScopeNode)child).dvak().Count;
					if (!parameterCounts.TryGetValue(key, out count)) {
						parameterCounts.Add(key, 1);
					} else {
						parameterCounts[key] = count + 1;
					}
				}
			}
		}

		if (method.fhzf() != null) {
			key = method.fhzf().fjdc();
			if (!resultTypeCounts.TryGetValue(key, out count)) {
				resultTypeCounts.Add(key, 1);
			} else {
				resultTypeCounts[key] = count + 1;
			}

			foreach (ShapeElement figure in method.fhzf().GetFigures()) {
				key = figure.fjdc();
				if (!fieldCounts.TryGetValue(key, out count)) {
					fieldCounts.Add(key, 1);
				} else {
					fieldCounts[key] = count + 1;
				}

				foreach (ChildNode child in figure.GetChildren()) {
					if (!(child is ArcSegment)) {
						// This uses the same scope-size key as the parameter table, but it is
						// counted into localCounts.
						key = ((ScopeNode)child).dvak().Count;
						if (!localCounts.TryGetValue(key, out count)) {
							localCounts.Add(key, 1);
						} else {
							localCounts[key] = count + 1;
						}
					}
				}
			}
		}
	}

	private void PrintStatistics() {
		if (!aibp().cuwk()) {
			return;
		}

		// Each table is printed only when it is non-empty. Its total is the sum of its counts, and
		// total is reset before the next table. For example, {2:3, 5:1} prints a total of 4.
		int total = 0;
		if (typeCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471357));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in typeCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471377) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}

		total = 0;
		if (methodCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471408));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in methodCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471446) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}

		total = 0;
		if (parameterCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471460));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in parameterCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471492) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}

		total = 0;
		if (resultTypeCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471508));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in resultTypeCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471377) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}

		total = 0;
		if (fieldCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471528));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in fieldCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471446) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}

		total = 0;
		if (localCounts.Count > 0) {
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408470542));
			foreach (System.Collections.Generic.KeyValuePair<int, int> entry in localCounts) {
				FillRuleParser.fjbq(entry.Key.ToString() + StringTable.bsud(408471492) + entry.Value.ToString());
				total += entry.Value;
			}
			FillRuleParser.fjbq(StringTable.bsud(408471312));
			FillRuleParser.fjbq(StringTable.bsud(408471406) + total.ToString());
			FillRuleParser.fjbq(StringTable.bsud(408471312));
		}
	}
}

internal sealed partial class JevTypeBinding : BindingBase {
	/// <summary>
	/// Caches the managed type once per AppDomain, and ManagedType returns it.
	/// </summary>
	static JevTypeBinding() {
		jevType = typeof(JevType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(408624265), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112044), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return jevType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}
}

internal sealed partial class AxkTypeBinding : ReflectedBindingBase {
	static AxkTypeBinding() {
		axkType = typeof(AxkType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(407836352), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408911627), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return axkType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}

	protected override Value InvokeProperty(string name, Value target, Value[] args) {
		// Getter names return straight away. Setter names fall through to the base call at the
		// end. An unknown name throws ScriptException.
		AxkType item = (AxkType) target.__nc316b9dca16a16665d58fe67();
		if (name == StringTable.bsud(407836368)) {
			// A missing value is returned as dtay() rather than a number.
			System.Nullable<int> value = item.anjs();
			if (value.HasValue) {
				value = item.anjs();
				return dtbe(value.Value);
			}
			return dtay();
		}
		if (name == StringTable.bsud(407836396)) {
			// The argument is cast directly to int, so the setter stores a value and never null.
			item.anjt(new System.Nullable<int>((int) args[0].__n902c74c67ad24f682daa1a5e()));
		} else if (name == StringTable.bsud(407836408)) {
			return dtbc(item.anju());
		} else if (name == StringTable.bsud(407836426)) {
			item.anjv(args[0].ToString());
		} else if (name == StringTable.bsud(407836444)) {
			return dtbc(item.anjw());
		} else if (name == StringTable.bsud(407836458)) {
			item.anjx(args[0].ToString());
		} else if (name == StringTable.bsud(408384451)) {
			System.Nullable<int> value = item.anjs();
			if (value.HasValue) {
				value = item.anjs();
				// The value is formatted with InvariantCulture, so the text stays the same
				// whatever the current culture.
				return dtbc(value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			return dtay();
		} else if (name == StringTable.bsud(408384467)) {
			// Parses with InvariantCulture and NumberStyles.Any. Text that is not a number throws
			// FormatException, and a value outside the int range throws OverflowException.
			item.anjt(new System.Nullable<int>(int.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
		} else {
			throw new ScriptException(StringTable.bsud(407836472));
		}
		return base.InvokeProperty(name, target, args);
	}
}

internal sealed partial class NmTypeBinding : BindingBase {
	static NmTypeBinding() {
		nmType = typeof(NmType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return nmType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}
}

internal sealed partial class EezTypeBinding : ReflectedBindingBase {
	static EezTypeBinding() {
		eezType = typeof(EezType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(407836352), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408911627), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return eezType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}

	protected override Value InvokeProperty(string name, Value target, Value[] args) {
		// Same dispatch as AxkTypeBinding, but every accessor here takes and returns a string.
		EezType item = (EezType) target.__nc316b9dca16a16665d58fe67();
		if (name == StringTable.bsud(407836368)) {
			return dtbc(item.blmr());
		}
		if (name == StringTable.bsud(407836396)) {
			item.blms(args[0].ToString());
		} else if (name == StringTable.bsud(407836408)) {
			return dtbc(item.blmt());
		} else if (name == StringTable.bsud(407836426)) {
			item.blmu(args[0].ToString());
		} else if (name == StringTable.bsud(407836444)) {
			return dtbc(item.blmv());
		} else if (name == StringTable.bsud(407836458)) {
			item.blmw(args[0].ToString());
		} else if (name == StringTable.bsud(408384451)) {
			// This name reads and writes the same blmr/blms pair as the first name.
			return dtbc(item.blmr());
		} else if (name == StringTable.bsud(408384467)) {
			item.blms(args[0].ToString());
		} else {
			throw new ScriptException(StringTable.bsud(407836472));
		}
		return base.InvokeProperty(name, target, args);
	}
}

internal sealed partial class YlmTypeBinding : BindingBase {
	static YlmTypeBinding() {
		ylmType = typeof(YlmType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return ylmType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}
}

internal sealed partial class CptTypeBinding : BindingBase {
	static CptTypeBinding() {
		cptType = typeof(CptType);
	}

	public override void RegisterMembers() {
		dlsq(StringTable.bsud(408123551), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408231815), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ManagedType() {
		return cptType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type UnderlyingType() {
		return ObjectType2.bqaa;
	}
}
