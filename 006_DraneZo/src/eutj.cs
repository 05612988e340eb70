/*
 * Holds several independent pieces of a document and script engine. A tree-builder rule routes
 * each token by kind and either handles it, hands it to another rule or reports a parse error. A
 * unary-expression node evaluates prefix operators, folds a minus applied to a literal into a
 * constant when the tree is built, and evaluates typeof separately. A parser factory reads nested
 * elements from an AttributeReader into composite nodes through three replaceable sub-factories.
 * The rest are a holder for parser collaborators, a name-to-code table with a default entry, and a
 * decoder that picks a record reader by each item's child count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Matches returns true when the token was handled here and false after a parse error; for two
/// start-tag names it returns whatever the delegated rule returns.
/// </summary>
internal sealed class InitialMode : RuleBase {
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder) {
		// Only character tokens for which bdsf() is true are handled here; other character tokens
		// fall through to the final else and are reported through IsAllowed.
		if (token.bdqk() == DomTokenKind.Character && ((HtmlToken.CharacterToken) token).bdsf()) {
			builder.InsertComment((HtmlToken.CharacterToken) token);
		}
		else if (token.bdqk() == DomTokenKind.Comment) {
			builder.InsertCharacter((HtmlToken.CommentToken) token);
		}
		else {
			// A doctype is reported and rejected without changing the insertion mode.
			if (token.bdqk() == DomTokenKind.Doctype) {
				builder.RaiseParseError(this);
				return false;
			}
			if (token.bdqk() == DomTokenKind.StartTag) {
				HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken) token;
				// These two start-tag names go to other rules with the same token and builder, so
				// the mode switch, if any, happens there.
				if (startTag.bdrm(builder.nameTable).Equals(Config2.ActionKeys.aixe)) {
					return RuleBase.RuleInstance07.Matches(startTag, builder);
				}
				if (startTag.bdrm(builder.nameTable).Equals(Config2.ActionKeys.ActionKey110)) {
					return RuleBase.RuleInstance04.Matches(startTag, builder);
				}
				// Any other start tag is an error in this mode.
				return IsAllowed(token, builder);
			}
			else if (token.bdqk() == DomTokenKind.EndTag && ((HtmlToken.EndTagToken2) token).bdrm(builder.nameTable).Equals(Config2.ActionKeys.aixe)) {
				// Only the end tag matching aixe switches the mode to RuleInstance23; other end
				// tags reach the last else and are reported.
				builder.SetInsertionMode(RuleBase.RuleInstance23);
			}
			else if (token.bdqk() == DomTokenKind.EOF) {
				// End of input resets the builder and still counts as handled.
				builder.Reset();
			}
			else {
				return IsAllowed(token, builder);
			}
		}
		return true;
	}
	/// <summary>
	/// Fallback for tokens this rule does not accept: the error is always raised with this rule as
	/// its source and false is returned.
	/// </summary>
	public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder) {
		builder.RaiseParseError(this);
		return false;
	}
}

/// <summary>
/// The operand is converted once in the constructor through gsjs and reused on every evaluation.
/// </summary>
internal sealed class UnaryExpression : ExpressionBase {
	private readonly ExpressionBase operand;
	private readonly UnaryOperator operatorKind;
	private UnaryExpression(UnaryExpression2 expression) : base(expression) {
		operand = ExpressionBase.gsjs(expression.Operand());
		operatorKind = expression.Operator();
	}
	/// <summary>
	/// typeof gets its own node, so an unresolvable name can be answered without reading its value.
	/// A minus before a literal becomes a constant, and every other operator gets a general node.
	/// </summary>
	internal static ExpressionBase Create(UnaryExpression2 expression) {
		if (expression.Operator() == UnaryOperator.TypeOf) {
			return new UnaryExpression.TypeOfExpression(expression);
		}
		ExpressionBase result = CreateNegativeLiteral(expression);
		if (result == null) {
			result = new UnaryExpression(expression);
		}
		return result;
	}
	/// <summary>
	/// Returns null unless the operator is Minus, the operand is a Directive and its literal
	/// parses. For "-5" the literal 5 is negated here once, giving a holder that carries -5.
	/// </summary>
	internal static ExpressionBase CreateNegativeLiteral(UnaryExpression2 expression) {
		if (expression.Operator() == UnaryOperator.Minus && expression.Operand() is Directive directive) {
			ScriptValue2 literal = LiteralExpression.ParseLiteral(directive);
			if (literal != null) {
				ScriptValue2 negated = Negate(literal);
				return new OwnerValueHolder(expression, negated);
			}
		}
		return null;
	}
	public override ScriptValue2 Evaluate(EvaluationContext2 context) {
		// efcs(gsjn) runs only on this path; EvaluateObject goes straight to the shared operator
		// code.
		context.efcs(gsjn);
		return EvaluateOperator(context);
	}
	protected override object EvaluateObject(EvaluationContext2 context) {
		return EvaluateOperator(context);
	}
	private ScriptValue2 EvaluateOperator(EvaluationContext2 context) {
		Reference reference;
		Context6 scope = context.efcm;
		ScriptValue2 number, key;
		ArrayObject target;
		ScriptValue2 plusValue, minusValue, notValue, logicalValue;
		object resolved;
		// Each value-producing case evaluates the operand first and, when context.efcn is set,
		// tries TryOverload with an operator name. TryOverload as shown reports no overload, so
		// the default conversion always follows.
		switch (operatorKind) {
		case UnaryOperator.Plus:
			plusValue = operand.Evaluate(context);
			if (context.efcn) {
				ScriptValue2 overloaded;
				if (TryOverload(context, plusValue, StringDecoder2.GetString(1579499833), out overloaded)) {
					return overloaded;
				}
			}
			return (ScriptValue2) Checks.gaop(plusValue);
		case UnaryOperator.Minus:
			minusValue = operand.Evaluate(context);
			if (context.efcn) {
				ScriptValue2 overloaded;
				if (TryOverload(context, minusValue, StringDecoder2.GetString(1579499978), out overloaded)) {
					return overloaded;
				}
			}
			return Negate(minusValue);
		case UnaryOperator.BitwiseNot:
			notValue = operand.Evaluate(context);
			if (context.efcn) {
				ScriptValue2 overloaded;
				if (TryOverload(context, notValue, StringDecoder2.GetString(1579499987), out overloaded)) {
					return overloaded;
				}
			}
			// gaoo converts the operand; when exai holds, the complement is taken on the gaox
			// integer, otherwise on the BigInteger. Either way ~5 gives -6.
			number = Checks.gaoo(notValue);
			if (BigNumberHelper.exai(number)) {
				return CachedNumber.Create(~Checks.gaox(number));
			}
			return BigIntValues.dkke(~BigNumberHelper.exax(number));
		case UnaryOperator.LogicalNot:
			logicalValue = operand.Evaluate(context);
			if (context.efcn) {
				ScriptValue2 overloaded;
				if (TryOverload(context, logicalValue, StringDecoder2.GetString(1579500027), out overloaded)) {
					return overloaded;
				}
			}
			// gaon decides which of the two cached booleans is returned: coog when it is true,
			// cooh otherwise.
			if (Checks.gaon(logicalValue)) {
				return CachedBoolean.coog;
			}
			return CachedBoolean.cooh;
		case UnaryOperator.Delete:
			// Delete works on the unresolved form from gsjo, so a non-reference operand yields
			// cooh without touching any binding.
			resolved = operand.gsjo(context);
			if (resolved is not Reference) {
				return CachedBoolean.cooh;
			}
			reference = (Reference) resolved;
			// An undefined reference throws when bound; otherwise efpc is called on it and cooh is
			// returned.
			if (reference.IsUndefined()) {
				if (reference.IsBound()) {
					ThrowHelper2.ThrowError(scope.fiuc(), StringDecoder2.GetString(1579556561));
				}
				scope.fisz.efpc(reference);
				return CachedBoolean.cooh;
			}
			key = reference.GetKey();
			// A property reference with a fallback throws; otherwise the target is converted by
			// gapw and the key is removed through the target's own delete method.
			if (reference.IsObjectLike()) {
				if (reference.HasFallback()) {
					ThrowHelper2.ThrowForNode(scope.fiuc(), reference);
				}
				target = Checks.gapw(scope.fiuc(), reference.GetTarget());
				bool deleted = target.__n155dbc7e984e94610add201b(key);
				// A failed deletion throws when the reference is bound, or when a ThreadScope is
				// active and bcet is false on the property lookup for the key. Otherwise execution
				// continues and reports the failure.
				if (!deleted) {
					if (reference.IsBound()) {
						ThrowHelper2.ThrowNotAllowed(scope.fiuc(), string.Format(StringDecoder2.GetString(1579499911), key, target));
					}
					if (ThreadScope.IsActive() && !BigNumberHelper.exar(reference.GetTarget()).__ncc3c5445c9127686522c6719(key).bcet()) {
						ThrowHelper2.ThrowNotAllowed(scope.fiuc(), string.Format(StringDecoder2.GetString(1579499911), key, target));
					}
				}
				// efpc runs on the reference whatever the outcome; the result is coog when nothing
				// was deleted and cooh when the delete succeeded.
				scope.fisz.efpc(reference);
				if (!deleted) {
					return CachedBoolean.coog;
				}
				return CachedBoolean.cooh;
			}
			// Any remaining reference is treated as a name in a DataValueBase holder; a bound one
			// throws before the holder is touched.
			if (reference.IsBound()) {
				ThrowHelper2.ThrowError(scope.fiuc(), (string) null);
			}
			DataValueBase holder = (DataValueBase) reference.GetTarget();
			ScriptValue2 name = key;
			scope.fisz.efpc(reference);
			// The key's string form is cast to CachedString for the holder, and the same mapping
			// applies: false gives coog, true gives cooh.
			if (!holder.__n881deed62f8f5a87d2b6a452((CachedString) name.ToString())) {
				return CachedBoolean.coog;
			}
			return CachedBoolean.cooh;
		case UnaryOperator.Void:
			// The operand runs only for its side effects, and the shared dpwy value is returned.
			operand.Evaluate(context);
			return ScriptValue2.dpwy;
		}
		// Reached only for an operator kind not handled above; the null return follows only if
		// ThrowArgument returns.
		ThrowHelper2.ThrowArgument((string) null);
		return null;
	}
	/// <summary>
	/// Fast integer path: 0 is excluded so it takes the double path, where 0 * -1d gives -0.
	/// int.MinValue is excluded because its negation overflows int, so the double path gives
	/// 2147483648. For 7 the result is -7.
	/// </summary>
	internal static ScriptValue2 Negate(ScriptValue2 value) {
		if (BigNumberHelper.exak(value)) {
			int integer = BigNumberHelper.exaw(value);
			if (0 != integer && integer != int.MinValue) {
				return CachedNumber.Create(integer * -1);
			}
		}
		value = Checks.gaoo(value);
		if (BigNumberHelper.exai(value)) {
			double number = ((CachedNumber) value).Value;
			// NaN maps to the shared NaN instance instead of a new number.
			if (!double.IsNaN(number)) {
				return CachedNumber.Create(number * -1d);
			}
			return CachedNumber.NaN;
		}
		// A value that is not a Number after conversion is taken as a BigInt and negated as a
		// BigInteger.
		return BigIntValues.dkke(System.Numerics.BigInteger.Negate(BigNumberHelper.exax(value)));
	}
	/// <summary>
	/// Calls the value's method for its effect, then always sets result to null and returns false,
	/// so every caller falls back to its built-in conversion.
	/// </summary>
	internal static bool TryOverload(EvaluationContext2 context, ScriptValue2 value, string operatorName, out ScriptValue2 result) {
		value.__ndfbeef559bddcc1ea6dd1dad();
		result = null;
		return false;
	}
	private struct NameTypePair {
		private string name;
		private Type dataType;
		public NameTypePair(string name, Type dataType) {
			// Assigning default first makes every field definitely assigned, as the language
			// requires before the struct constructor calls instance methods.
			this = default(UnaryExpression.NameTypePair);
			SetName(name);
			SetDataType(dataType);
		}
		public string GetName() {
			return name;
		}
		private void SetName(string value) {
			name = value;
		}
		public Type GetDataType() {
			return dataType;
		}
		private void SetDataType(Type value) {
			dataType = value;
		}
		/// <summary>
		/// Lets the pair be taken apart with tuple syntax, as in var (n, t) = pair.
		/// </summary>
		public void Deconstruct(out string name, out Type dataType) {
			name = GetName();
			dataType = GetDataType();
		}
	}
	private sealed class TypeOfExpression : ExpressionBase {
		private readonly ExpressionBase operand;
		public TypeOfExpression(UnaryExpression2 expression) : base(expression) {
			operand = ExpressionBase.gsjs(expression.Operand());
		}
		public override ScriptValue2 Evaluate(EvaluationContext2 context) {
			context.efcs(gsjn);
			return (ScriptValue2) EvaluateObject(context);
		}
		protected override object EvaluateObject(EvaluationContext2 context) {
			Context6 scope = context.efcm;
			// The operand is resolved, not evaluated, so an undefined reference returns
			// WellKnownText02 after efpc, without any value read. Other references are read
			// through five(reference, true).
			object resolved = operand.gsjo(context);
			Reference reference = resolved as Reference;
			ScriptValue2 value;
			if (reference == null) {
				value = (ScriptValue2) resolved;
			}
			else {
				if (reference.IsUndefined()) {
					scope.fisz.efpc(reference);
					return InternedText.WellKnownText02;
				}
				value = scope.five(reference, true);
			}
			return TypeName(value);
		}
		/// <summary>
		/// The ewzz and exam checks come before the type switch. WellKnownText02 is also the answer
		/// for undefined references, and WellKnownText03 is shared with values whose
		/// __n9a9ec4f8bcd8b428b375046a() is false.
		/// </summary>
		private static InternedText TypeName(ScriptValue2 value) {
			if (BigNumberHelper.ewzz(value)) {
				return InternedText.WellKnownText02;
			}
			if (BigNumberHelper.exam(value)) {
				return InternedText.WellKnownText03;
			}
			JsValueType type = value.dpxh();
			switch (type) {
			case JsValueType.Boolean:
				return InternedText.WellKnownText05;
			case JsValueType.String:
				return InternedText.WellKnownText06;
			case JsValueType.Number:
				return InternedText.WellKnownText07;
			case JsValueType.BigInt:
				return InternedText.WellKnownText08;
			case JsValueType.Symbol:
				return InternedText.WellKnownText09;
			default:
				if (value.__n9a9ec4f8bcd8b428b375046a()) {
					return InternedText.WellKnownText04;
				}
				return InternedText.WellKnownText03;
			}
		}
	}
}

/// <summary>
/// Each getter creates its default factory on first use unless a setter supplied one; setting null
/// makes the next get create a fresh default. The reader field is shared state set by the Parse
/// methods, and all Read helpers read from it, so a Parse call must come first.
/// </summary>
internal sealed class ParserFactory {
	private IXmlNodeFactory declarationFactory;
	private AttributeReader reader;
	private IElementResolver nodeFactory;
	private IFactory attributeFactory;
	public IXmlNodeFactory GetDeclarationFactory() {
		if (declarationFactory == null) {
			declarationFactory = new ElementDeserializer();
		}
		return declarationFactory;
	}
	public void SetDeclarationFactory(IXmlNodeFactory value) {
		declarationFactory = value;
	}
	public IElementResolver GetNodeFactory() {
		if (nodeFactory == null) {
			nodeFactory = new RuleParser();
		}
		return nodeFactory;
	}
	public void SetNodeFactory(IElementResolver value) {
		nodeFactory = value;
	}
	public IFactory GetAttributeFactory() {
		if (attributeFactory == null) {
			attributeFactory = new StyleReader();
		}
		return attributeFactory;
	}
	public void SetAttributeFactory(IFactory value) {
		attributeFactory = value;
	}
	/// <summary>
	/// Returns null without reading anything unless the current element name matches; on a match
	/// the reader is stored and the element's children are read into a new cww.
	/// </summary>
	internal cww ParseCww(AttributeReader source) {
		if (source.djqg() != StringDecoder2.GetString(1580862566)) {
			return null;
		}
		reader = source;
		cww result = new cww();
		ReadChildren(result);
		return result;
	}
	/// <summary>
	/// The same element name starts nested groups in ReadChildren, so groups nest to any depth,
	/// each as its own ContextHolder8.
	/// </summary>
	internal ContextHolder8 ParseNxe(AttributeReader source) {
		if (source.djqg() != StringDecoder2.GetString(1580862579)) {
			return null;
		}
		reader = source;
		ContextHolder8 result = new ContextHolder8();
		ReadChildren(result);
		return result;
	}
	private void ReadChildren(CompositeNode2 node) {
		// The parent name is captured before the loop because djqg then reports each child's name,
		// and djpp is asked about the parent on each pass.
		string parentName = reader.djqg();
		while (reader.djpp(parentName)) {
			string name = reader.djqg();
			// Children are routed by name: the attribute block, two names resolved into processors
			// by the node factory, and nested groups. Anything else is skipped with djpr.
			if (name == StringDecoder2.GetString(1580862471)) {
				ReadAttributes(node);
			}
			else if (name == StringDecoder2.GetString(1580862485) || name == StringDecoder2.GetString(1580862508)) {
				ReadNode(node);
			}
			else if (name == StringDecoder2.GetString(1580862579)) {
				ReadGroup(node);
			}
			else {
				reader.djpr();
			}
		}
	}
	private void ReadGroup(CompositeNode2 node) {
		ContextHolder8 group = new ContextHolder8();
		ReadChildren(group);
		node.AddChild(group);
	}
	private void ReadNode(CompositeNode2 node) {
		WrappingProcessor child = GetNodeFactory().Resolve(reader);
		node.AddChild(child);
	}
	private void ReadAttributes(CompositeNode2 node) {
		// One child name supplies the node's settings through the attribute factory. Six other
		// names each produce an owner through the declaration factory, and unknown children are
		// skipped.
		while (reader.djpp(StringDecoder2.GetString(1580862471))) {
			string name = reader.djqg();
			if (name == StringDecoder2.GetString(1580274906)) {
				node.SetSettings(GetAttributeFactory().ReadFull(reader));
			}
			else if (name == StringDecoder2.GetString(1580274837)
				|| name == StringDecoder2.GetString(1580863462)
				|| name == StringDecoder2.GetString(1580863384)
				|| name == StringDecoder2.GetString(1580863479)
				|| name == StringDecoder2.GetString(1580863365)
				|| name == StringDecoder2.GetString(1580863401)) {
				node.SetOwner(GetDeclarationFactory().CreateNode(reader));
			}
			else {
				reader.djpr();
			}
		}
	}
}

/// <summary>
/// Setters for sink, template and navigator also append a fixed name to tagNames on each call, so
/// tagNames records the order these were set, including repeats. isFragment starts false.
/// </summary>
internal sealed class ParserServices {
	private ComponentState2 sink;
	private ItemContainer2 template;
	private Connector navigator;
	internal System.Collections.Generic.List<string> tagNames = new System.Collections.Generic.List<string>();
	private PostTable document;
	private EntryTable7 tokenizer;
	private FontHeadTable window;
	private RecordHeader4 form;
	private ValueTableSection stack;
	private GlyphTable4 scope;
	private FontHeaderTable formatter;
	private SlotTable3 encoder;
	private EntryTable2 errorHandler;
	private FormContext namespaces;
	private Os2Table2 resolver;
	private ResourceCatalog options;
	private bool isFragment;
	public ParserServices() : base() {
	}
	internal PostTable GetDocument() {
		return document;
	}
	internal void SetDocument(PostTable value) {
		document = value;
	}
	internal EntryTable7 GetTokenizer() {
		return tokenizer;
	}
	internal void SetTokenizer(EntryTable7 value) {
		tokenizer = value;
	}
	internal ComponentState2 GetSink() {
		return sink;
	}
	internal void SetSink(ComponentState2 value) {
		sink = value;
		tagNames.Add(StringDecoder2.GetString(1580594421));
	}
	internal ItemContainer2 GetTemplate() {
		return template;
	}
	internal void SetTemplate(ItemContainer2 value) {
		template = value;
		tagNames.Add(StringDecoder2.GetString(1580594318));
	}
	internal Connector GetNavigator() {
		return navigator;
	}
	internal void SetNavigator(Connector value) {
		navigator = value;
		tagNames.Add(StringDecoder2.GetString(1580594400));
	}
	internal FontHeadTable GetWindow() {
		return window;
	}
	internal void SetWindow(FontHeadTable value) {
		window = value;
	}
	internal RecordHeader4 GetForm() {
		return form;
	}
	internal void SetForm(RecordHeader4 value) {
		form = value;
	}
	internal ValueTableSection GetStack() {
		return stack;
	}
	internal void SetStack(ValueTableSection value) {
		stack = value;
	}
	internal GlyphTable4 GetScope() {
		return scope;
	}
	internal void SetScope(GlyphTable4 value) {
		scope = value;
	}
	internal FontHeaderTable GetFormatter() {
		return formatter;
	}
	internal void SetFormatter(FontHeaderTable value) {
		formatter = value;
	}
	internal SlotTable3 GetEncoder() {
		return encoder;
	}
	internal void SetEncoder(SlotTable3 value) {
		encoder = value;
	}
	internal EntryTable2 GetErrorHandler() {
		return errorHandler;
	}
	internal void SetErrorHandler(EntryTable2 value) {
		errorHandler = value;
	}
	internal FormContext GetNamespaces() {
		return namespaces;
	}
	internal void SetNamespaces(FormContext value) {
		namespaces = value;
	}
	internal Os2Table2 GetResolver() {
		return resolver;
	}
	internal void SetResolver(Os2Table2 value) {
		resolver = value;
	}
	internal ResourceCatalog GetOptions() {
		return options;
	}
	internal void SetOptions(ResourceCatalog value) {
		options = value;
	}
	internal bool IsFragment() {
		return isFragment;
	}
	internal void SetIsFragment(bool value) {
		isFragment = value;
	}
}

internal abstract class NamedCodeTable : NotifyingCache<ushort> {
	protected abstract System.Collections.Generic.Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424();
	/// <summary>
	/// A null name is replaced by the default name, and an unknown name gets the default's code. If
	/// the default itself is not a key, the dictionary indexer throws KeyNotFoundException.
	/// </summary>
	internal override ushort LookupCode(string name) {
		if (name == null) {
			name = GetDefaultValue();
		}
		if (!__nfadff5bf2873f82e5cdd3424().ContainsKey(name)) {
			return __nfadff5bf2873f82e5cdd3424()[GetDefaultValue()];
		}
		return __nfadff5bf2873f82e5cdd3424()[name];
	}
	/// <summary>
	/// Scans for the first entry whose code equals GetTypedValue(); with duplicate codes the
	/// dictionary's enumeration order decides the name. The state is passed on only when no entry
	/// matches.
	/// </summary>
	protected override string ReverseLookup(TextState2 state) {
		foreach (System.Collections.Generic.KeyValuePair<string, ushort> entry in __nfadff5bf2873f82e5cdd3424()) {
			if (entry.Value != GetTypedValue()) {
				continue;
			}
			return entry.Key;
		}
		return base.ReverseLookup(state);
	}
}

internal sealed class ListDecoder : SourceResolver<System.Collections.Generic.List<PathSeg>> {
	public override ValueHolder25<System.Collections.Generic.List<PathSeg>> CreateBuilder(DocumentSession2 session) {
		return new wd(session);
	}
	public override System.Collections.Generic.List<PathSeg> Resolve(DocumentSession2 session, GrammarParser2 parser) {
		RecordReaderBase2 recordReader;
		// Without a legacy record, the builder's initial value is returned unchanged.
		WrapperNode2 record = parser.GetLegacyRecord();
		wd builder = (wd) CreateBuilder(session);
		if (record == null) {
			return builder.GetValue();
		}
		NodeResolver resolver = NodeResolver.Create(record);
		recordReader = null;
		// Each item's child count picks a new reader. Counts 24 and 17 reuse the previous reader
		// after ClearValues and a resolver Reset, or stop if none exists yet. So counts 4 then 17
		// read twice with the same ProviderFactory2.
		do {
			switch (resolver.__n53a3df958be80e7decce572c().ChildCount()) {
			case 4:
				recordReader = new ProviderFactory2();
				break;
			case 35:
				recordReader = new qfm();
				break;
			case 34:
				recordReader = new PointFactory2();
				break;
			case 28:
				recordReader = new ArrayPointConverter();
				break;
			case 27:
				recordReader = new PointValue2();
				break;
			case 20:
				recordReader = new Vector1Provider();
				break;
			case 19:
				recordReader = new FloatTypeCreator();
				break;
			case 61:
				recordReader = new NodeFactory10();
				break;
			case 60:
				recordReader = new ArrayItemCreator();
				break;
			case 8:
				recordReader = new MatrixBuilder();
				break;
			case 7:
				recordReader = new MatrixFactory();
				break;
			case 55:
				recordReader = new Vector4Provider();
				break;
			case 54:
				recordReader = new TransformMatrix3();
				break;
			case 44:
				recordReader = new RectProvider();
				break;
			case 43:
				recordReader = new BoundingBoxProvider();
				break;
			case 57:
				recordReader = new PointBuilder();
				break;
			case 56:
				recordReader = new PointFactory();
				break;
			case 12:
				recordReader = new SvgMatrixFactory();
				break;
			case 11:
				recordReader = new ShapeParameterSource();
				break;
			case 24:
			case 17:
				if (recordReader == null) {
					return builder.GetValue();
				}
				recordReader.ClearValues();
				resolver.Reset();
				break;
			default:
				// An unknown child count ends decoding, and the items collected so far are
				// returned.
				return builder.GetValue();
			}
			// A reader returning false also stops the loop; otherwise it continues while the
			// resolver's advance method returns true.
			if (!recordReader.ReadRecord(resolver, builder)) {
				return builder.GetValue();
			}
		} while (resolver.__n9a7ea0a680829a5faff69b27());
		// Every exit returns builder.GetValue(), so decoding that stops early still yields the
		// partial list.
		return builder.GetValue();
	}
}
