/*
 * Extension helpers over syntax nodes. They turn a node into a script value: literals become text,
 * identifiers become their name, and a set of expression kinds is fully evaluated when the
 * caller's readiness flag allows it. They also sort nodes into function-like, nested, boundary and
 * writable kinds, and gather identifier names from nested patterns. For import and export
 * statements they build entry lists and add module sources to a set. The smaller classes after the
 * helpers measure glyphs, pass text through unchanged, bind a module scope, and parse lines that
 * start with '>' and are indented by at most three columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class SyntaxHelpers
{
	/// <summary>
	/// Hands the locator's cache node and its IsReady flag to EvaluateWithFallback, so the flag
	/// decides whether full expression evaluation may run.
	/// </summary>
	public static ScriptValue EvaluateReference<T>(this T a, EvaluationContext2 b) where T : IServiceLocator
	{
		return EvaluateWithFallback(a.GetCache(), b, a.IsReady());
	}

	/// <summary>
	/// Runs ResolveBinding with the same flag. A non-null result is passed through
	/// ValueConverter.crgd. A null result sends an error to ErrorReporter.bvph, made of a table
	/// string followed by the node kind, and returns Undefined.
	/// </summary>
	public static ScriptValue EvaluateWithFallback(this Node2 a, EvaluationContext2 b, bool c)
	{
		ScriptValue value = ResolveBinding<Node2>(a, b, c);
		if (value != (ScriptValue)null)
		{
			return ValueConverter.crgd(value);
		}
		string message = StringTable2.GetString2(2121111066);
		NodeKind3 kind = a.__n731c5122cc5a9406caf57605();
		ErrorReporter.bvph(message + kind.ToString());
		return ScriptValue.Undefined;
	}

	/// <summary>
	/// Works like EvaluateReference but returns the raw ResolveBinding result, with no crgd
	/// conversion and no error reporting.
	/// </summary>
	internal static ScriptValue ResolveReference<T>(this T a, EvaluationContext2 b) where T : IServiceLocator
	{
		return ResolveBinding<Node2>(a.GetCache(), b, a.IsReady());
	}

	/// <summary>
	/// Checks run in a fixed order. A literal is handled whatever c is: a null literal gives atra,
	/// and any other literal gives its FormatLiteral text. An identifier yields its brih() name
	/// only when c is false. When c is true, every node, identifiers included, goes to
	/// EvaluateExpression.
	/// </summary>
	internal static ScriptValue ResolveBinding<T>(this T a, EvaluationContext2 b, bool c) where T : Node2
	{
		LiteralToken literal = (object)a as LiteralToken;
		IdentifierNode identifier = (object)a as IdentifierNode;
		if (literal != null)
		{
			return (literal.GetKind() == TokenType2.NullLiteral) ? ScriptValue.atra : (ScriptValue)FormatLiteral(literal);
		}
		if (!c && identifier != null)
		{
			return (ScriptValue)identifier.brih();
		}
		if (c)
		{
			return EvaluateExpression<T>(a, b);
		}
		return ScriptValue.Undefined;
	}

	/// <summary>
	/// Only the twelve kinds listed below are handed to NodeEvaluator with the context's fvmo.
	/// Every other kind gives Undefined.
	/// </summary>
	private static ScriptValue EvaluateExpression<T>(T a, EvaluationContext2 b) where T : Node2
	{
		switch (a.__n731c5122cc5a9406caf57605())
		{
		case NodeKind3.AssignmentExpression:
		case NodeKind3.BinaryExpression:
		case NodeKind3.CallExpression:
		case NodeKind3.ConditionalExpression:
		case NodeKind3.FunctionExpression:
		case NodeKind3.Identifier:
		case NodeKind3.LogicalExpression:
		case NodeKind3.MemberExpression:
		case NodeKind3.UnaryExpression:
		case NodeKind3.UpdateExpression:
		case NodeKind3.YieldExpression:
		case NodeKind3.ArrowFunctionExpression:
		{
			EvalContext2 context = b.fvmo;
			return NodeEvaluator.Create((Node2)a).Evaluate(context);
		}
		default:
			return ScriptValue.Undefined;
		}
	}

	/// <summary>
	/// True for FunctionExpression, ArrowFunctionExpression, ArrowParameterPlaceHolder and
	/// ClassExpression, and false for every other kind.
	/// </summary>
	internal static bool IsFunctionLike<T>(this T a) where T : Node3
	{
		NodeKind3 kind = a.__n731c5122cc5a9406caf57605();
		if (kind != NodeKind3.FunctionExpression)
		{
			if (kind != NodeKind3.ArrowFunctionExpression && kind != NodeKind3.ArrowParameterPlaceHolder)
			{
				return kind == NodeKind3.ClassExpression;
			}
		}
		return true;
	}

	/// <summary>
	/// True only for an ArrayNode whose frkr() is Const. Any other node type gives false.
	/// </summary>
	internal static bool IsConstVariable(this xhg a)
	{
		ArrayNode node = (object)a as ArrayNode;
		if (node != null)
		{
			return node.frkr() == DeclarationKind.Const;
		}
		return false;
	}

	/// <summary>
	/// A function-like node counts only if it is an IDocumentContext2 with a non-null GetPage(), or
	/// a ClassExpressionNode with a non-null GetImages().
	/// </summary>
	internal static bool IsNestedFunctionScope<T>(this T a) where T : Node3
	{
		if (!IsFunctionLike<T>(a))
		{
			return false;
		}
		IDocumentContext2 document = (object)a as IDocumentContext2;
		IdentifierNode name = (document != null) ? document.GetPage() : null;
		if (name != null)
		{
			return true;
		}
		if (((object)a as ClassExpressionNode)?.GetImages() != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Within the function-like kinds, this is the exact complement of IsNestedFunctionScope. A
	/// node that is not function-like is false for both.
	/// </summary>
	internal static bool IsBoundaryNode<T>(this T a) where T : Node3
	{
		if (!IsFunctionLike<T>(a))
		{
			return false;
		}
		if (IsNestedFunctionScope<T>(a))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True when the node is a NameReference whose bzmk() holds, or an mwz whose dmbg() holds. Both
	/// flags are computed before they are combined.
	/// </summary>
	internal static bool IsWritableTarget<T>(this T a) where T : Node2
	{
		NameReference reference = (object)a as NameReference;
		mwz member = (object)a as mwz;
		bool isReference = reference != null && reference.bzmk();
		bool isMember = member != null && member.dmbg();
		if (isReference | isMember)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A double goes through ValueConverter.crgc. A string is returned as it is. Any other value
	/// uses Convert.ToString with a null provider, so the current culture applies.
	/// </summary>
	internal static string FormatLiteral(LiteralToken a)
	{
		object obj = a.GetValue();
		if (obj is double)
		{
			double num = (double)obj;
			return ValueConverter.crgc(num);
		}
		return a.GetValue() as string ?? Convert.ToString(a.GetValue(), (IFormatProvider)null);
	}

	/// <summary>
	/// Recurses into the clrm() of each frkq() item, so the names of all elements land in b in
	/// order.
	/// </summary>
	internal static void CollectIdentifiers(this ArrayNode a, List<string> b)
	{
		Handle<ils> items = a.frkq();
		for (int i = 0; i < items.__n9d7342f3e0a87adfed5bdc0e(); i++)
		{
			CollectIdentifiers(items[i].clrm(), b);
		}
	}

	/// <summary>
	/// Appends names to b in the order the nodes are visited and keeps duplicates. A null node or a
	/// Literal at entry adds nothing.
	/// </summary>
	internal static void CollectIdentifiers(this Node3 a, List<string> b)
	{
		if (a == null || a.__n731c5122cc5a9406caf57605() == NodeKind3.Literal)
		{
			return;
		}
		IdentifierNode identifier = (object)a as IdentifierNode;
		if (identifier != null)
		{
			b.Add(identifier.brih());
			return;
		}
		ArrayNode array = (object)a as ArrayNode;
		if (array != null)
		{
			CollectIdentifiers(array, b);
			return;
		}
		// Block and Branch wrappers are stripped inside this loop, through ebgo() and dzbq(),
		// instead of by recursion. Lists and groups recurse on each child. Any other type leaves
		// the loop.
		while (true)
		{
			IdentifierNode current = (object)a as IdentifierNode;
			if (current != null)
			{
				b.Add(current.brih());
				return;
			}
			Block block = (object)a as Block;
			if (block != null)
			{
				a = block.ebgo();
				continue;
			}
			ListNode2 list = (object)a as ListNode2;
			if (list != null)
			{
				Handle<Node3> elements = list.clzt();
				for (int i = 0; i < elements.__n9d7342f3e0a87adfed5bdc0e(); i++)
				{
					CollectIdentifiers(elements[i], b);
				}
				return;
			}
			GroupNode2 group = (object)a as GroupNode2;
			if (group != null)
			{
				Handle<Node3> properties = group.fmry();
				for (int j = 0; j < properties.__n9d7342f3e0a87adfed5bdc0e(); j++)
				{
					Node3 property = properties[j];
					Entry entry = (object)property as Entry;
					if (entry != null)
					{
						CollectIdentifiers(entry.axql(), b);
					}
					else
					{
						// Every group property that is not an Entry must be a Block, or this cast
						// throws.
						CollectIdentifiers((Block)property, b);
					}
				}
				return;
			}
			Branch branch = (object)a as Branch;
			if (branch == null)
			{
				break;
			}
			a = branch.dzbq();
		}
		// A node that matched nothing in the loop adds a name only when it is an ElementWrapper
		// whose inner node gives a non-null brih().
		ElementWrapper wrapper = (object)a as ElementWrapper;
		if (wrapper != null)
		{
			string text = wrapper.__nf153242872dd4e6312112d26()?.brih();
			if (text != null)
			{
				b.Add(text);
			}
		}
	}

	/// <summary>
	/// An identifier sets its name as a key in d, treated as a SettingsStore, with flag false and
	/// value c. A ValueNode2 is handed to ExpressionEvaluator with flag true. Any other node does
	/// nothing.
	/// </summary>
	internal static void EmitBinding(this Node3 a, EvalContext2 b, ScriptValue c, Binding3 d)
	{
		IdentifierNode identifier = (object)a as IdentifierNode;
		if (identifier != null)
		{
			((SettingsStore)(object)d).SetDefault((SymbolKey)identifier.brih(), false, c);
			return;
		}
		ValueNode2 node = (object)a as ValueNode2;
		if (node != null)
		{
			ExpressionEvaluator.EvaluateNode(b, node, c, d, true);
		}
	}

	/// <summary>
	/// Builds the value and call target for a call. The binding and marker come from the current
	/// frame's aoil and aoin.
	/// </summary>
	internal static ResolvedReference ResolveForCall<T>(this T a, ResultValue2 b, ResultValue2 c) where T : IServiceLocator
	{
		EvaluationContext2 context = b.dorc();
		ScriptValue value = ValueConverter.crgd(EvaluateReference<T>(a, context));
		ServiceHub hub = context.fvnw().ezoz();
		bjj frame = context.fvnv();
		Binding3 binding = frame.aoil;
		Marker marker = frame.aoin;
		ResultValue2 thisValue = c;
		// When no this-value is supplied, the runtime profile's guhq() result takes its place.
		if ((object)c == null)
		{
			thisValue = hub.GetRuntimeProfile().guhq();
		}
		// GetMetrics() must give an IDocumentContext2. When it does not, ErrorReporter.bvpg is
		// called with the evaluation context.
		IDocumentContext2 document = (object)a.GetMetrics() as IDocumentContext2;
		if (document == null)
		{
			ErrorReporter.bvpg(context.fvnw(), (string)null);
		}
		StructureNode structure = new StructureNode(document);
		CallExpression call = hub.GetRuntimeProfile().guht(thisValue, structure, structure.ResolveKind(), binding, marker);
		// dgxt(b) attaches the caller's result to the new call before the pair is returned.
		call.dgxt(b);
		return new ResolvedReference(value, call);
	}

	/// <summary>
	/// Adds the import source to c, where the HashSet drops repeats. Then it adds one apx per
	/// specifier as (source, imported name, local name). ScopeReference and jtg specifiers use
	/// fixed table strings as the imported name. Specifiers of any other type are skipped.
	/// </summary>
	internal static void CollectImportEntries(this qmp a, List<apx> b, HashSet<string> c)
	{
		string text = a.ehgi().GetStringValue();
		Handle<jcq> specifiers = a.ehgh();
		c.Add(text);
		using (Handle<jcq>.SymbolEnumerator enumerator = specifiers.anjr())
		{
			while (enumerator.MoveNext())
			{
				jcq specifier = enumerator.Current;
				ScopeReference scope = (object)specifier as ScopeReference;
				if (scope != null)
				{
					b.Add(new apx(text, StringTable2.GetString2(2122305681), GetNodeName(scope.cpfc())));
					continue;
				}
				kcp named = (object)specifier as kcp;
				if (named != null)
				{
					b.Add(new apx(text, GetNodeName(named.cuzu()), GetNodeName(named.cpfc())));
					continue;
				}
				jtg nameSpace = (object)specifier as jtg;
				if (nameSpace != null)
				{
					b.Add(new apx(text, StringTable2.GetString2(2122305335), GetNodeName(nameSpace.cpfc())));
				}
			}
		}
	}

	/// <summary>
	/// mwf gives named entries with no source. ouc adds its source to c and one entry. mdf without
	/// specifiers takes its names from the declaration. mdf with specifiers adds one entry per
	/// specifier. Any other type adds nothing.
	/// </summary>
	internal static void CollectDeclarations(this swv a, List<axr> b, HashSet<string> c)
	{
		mwf exportAll = (object)a as mwf;
		if (exportAll != null)
		{
			AddNamedDeclarations(true, exportAll.dluj(), b, (string)null);
			return;
		}
		ouc exportNamespace = (object)a as ouc;
		if (exportNamespace != null)
		{
			c.Add(exportNamespace.dyqw().GetStringValue());
			List<axr> list = b;
			Node2 node = exportNamespace.dyqy();
			string text;
			if (node == null)
			{
				text = null;
			}
			else
			{
				text = GetNodeName(node);
			}
			list.Add(new axr(text, exportNamespace.dyqw().GetStringValue(), StringTable2.GetString2(2122305681), null));
			return;
		}
		mdf exportNamed = (object)a as mdf;
		if (exportNamed == null)
		{
			return;
		}
		Handle<wzx> specifiers = exportNamed.dhtj();
		if (specifiers.__n9d7342f3e0a87adfed5bdc0e() == 0)
		{
			AddNamedDeclarations(false, (iwq)exportNamed.dhth(), b, exportNamed.dhtk()?.GetStringValue());
		}
		else
		{
			for (int i = 0; i < specifiers.__n9d7342f3e0a87adfed5bdc0e(); i++)
			{
				wzx specifier = specifiers[i];
				// With a source, the second specifier name fills the third field. Without one, it
				// fills the fourth field, and the source and third field stay null.
				if (exportNamed.dhtk() != null)
				{
					b.Add(new axr(GetNodeName(specifier.fyqp()), exportNamed.dhtk().GetStringValue(), GetNodeName(specifier.fyqn()), null));
				}
				else
				{
					b.Add(new axr(GetNodeName(specifier.fyqp()), null, null, GetNodeName(specifier.fyqn())));
				}
			}
		}
		// The source of an mdf export is recorded whether or not it had specifiers.
		if (exportNamed.dhtk() != null)
		{
			c.Add(exportNamed.dhtk().GetStringValue());
		}
	}

	/// <summary>
	/// For each exported name it adds (a ? table string : name, d, null, name). For example, names
	/// x and y with a false and d null give (x,null,null,x) and (y,null,null,y). An empty list adds
	/// one fixed entry only when a is true.
	/// </summary>
	private static void AddNamedDeclarations(bool a, iwq b, List<axr> c, string d)
	{
		List<string> list = GetExportNames(b);
		if (list.Count == 0)
		{
			if (a)
			{
				c.Add(new axr(StringTable2.GetString2(2122305335), null, null, StringTable2.GetString2(2121111147)));
			}
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			string item = list[i];
			string text = a ? StringTable2.GetString2(2122305335) : item;
			c.Add(new axr(text, d, null, item));
		}
	}

	/// <summary>
	/// Takes an identifier's non-null brih(), or else a literal's string value. Any other node
	/// gives null.
	/// </summary>
	private static string GetNodeName(this Node2 a)
	{
		IdentifierNode identifier = (object)a as IdentifierNode;
		string name = (identifier != null) ? identifier.brih() : null;
		if (name == null)
		{
			LiteralToken literal = (object)a as LiteralToken;
			if (literal == null)
			{
				return null;
			}
			name = literal.GetStringValue();
		}
		return name;
	}

	/// <summary>
	/// Wraps the error context in a new mzc, returned as a ResourceStore.
	/// </summary>
	internal static ResourceStore WrapNode(ErrorContext a)
	{
		return new mzc(a);
	}

	/// <summary>
	/// Read-only pair returned by ResolveForCall. Deconstruct lets callers unpack it with tuple
	/// syntax.
	/// </summary>
	internal struct ResolvedReference
	{
		private readonly ScriptValue value;

		private readonly CallExpression target;

		public ResolvedReference(ScriptValue a, CallExpression b)
		{
			value = a;
			target = b;
		}

		public ScriptValue Value()
		{
			return value;
		}

		public CallExpression Target()
		{
			return target;
		}

		public void Deconstruct(out ScriptValue a, out CallExpression b)
		{
			a = Value();
			b = Target();
		}
	}
}

internal sealed class GlyphMetricsProvider : abcx
{
	/// <summary>
	/// Returns 250.0 when the atr list is null. Otherwise it reads the value from the first
	/// element's base URI.
	/// </summary>
	protected override double MeasureWidth()
	{
		atr source = (object)gwiy as atr;
		if (source.__n3d46a4b1cd3bf86ad054cffb() == null)
		{
			return 250.0;
		}
		return source.__n3d46a4b1cd3bf86ad054cffb()[0].GetBaseUri().__n4c1912e5b7ede2c4b735fc37();
	}

	/// <summary>
	/// Lookup is delegated to tnk.ffdw with the same atr source.
	/// </summary>
	protected override LookupKey GetGlyph(char a)
	{
		atr source = (object)gwiy as atr;
		return tnk.ffdw(source, a);
	}
}

/// <summary>
/// Base rules that never skip and return text unchanged. host is kept for subclasses that override
/// these methods.
/// </summary>
internal class DefaultRuleSet : IStringNormalizer
{
	protected readonly ITextRun host;

	public DefaultRuleSet(ITextRun a)
	{
		host = a;
	}

	public virtual bool ShouldSkip()
	{
		return false;
	}

	public virtual string Normalize(string a)
	{
		return a;
	}
}

/// <summary>
/// Holds one vcq scope, created with the object, that is both its only dependency and what Bind
/// passes on.
/// </summary>
internal sealed class ModuleDeclaration : IResourceArrays
{
	private vcq scope = new vcq();

	public vcq GetScope()
	{
		return scope;
	}

	/// <summary>
	/// Returns a new empty array on each call.
	/// </summary>
	public ChildNode[] GetExports()
	{
		return new ChildNode[0];
	}

	public ContentEntry[] GetDependencies()
	{
		List<ContentEntry> list = new List<ContentEntry>();
		list.Add(new ContentEntry(StringTable2.GetString2(2122296645), (IResourceArrays)scope));
		return list.ToArray();
	}

	/// <summary>
	/// The ctej and ctek calls bracket the scope's fnwt binding, so the scope binds while this
	/// module's entry is pushed.
	/// </summary>
	public void Bind(DocumentContext a, jux b)
	{
		b.ctej(new ContentEntry(StringTable2.GetString2(2122294122), (IResourceArrays)this));
		scope.fnwt(a, b);
		b.ctek();
	}
}

internal sealed class InlineTagParser : ItemEntry
{
	/// <summary>
	/// Fails when the width of the leading whitespace plus actions.dzbk() is over 3, or when the
	/// next character is not '&gt;'. For example, width 2 with dzbk() of 1 gives 3, which still
	/// matches. The stream is disposed by the using block.
	/// </summary>
	public override bool IsMatch(IOutlineProvider a)
	{
		using (CharStream stream = a.GetDestinations().dbus(false))
		{
			CharSequence spaces = SequenceFilter.eghn(stream, new Func<char, bool>(CharClassifier2.ekhi));
			int indent = Builder.bhcv(stream.dbun().ewhi(spaces));
			oxo actions = a.GetActions();
			if (indent + actions.dzbk() > 3)
			{
				return false;
			}
			if (stream.dbuq() != '>')
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Unlike ParseWithPrefix, this always builds a new container from dfdw() and hands it to
	/// GetItem. A tab after the marker yields an extra of 2 through dzbi, and a space yields 0.
	/// </summary>
	public override oxo Parse(IOutlineProvider a)
	{
		CharStream stream = a.GetDestinations().dbus();
		SourceLocation location = stream.dbun();
		CharSequence spaces = SequenceFilter.eghn(stream, new Func<char, bool>(CharClassifier2.ekhi));
		qrt tag = a.GetNamedItems().dfcy(location, SequenceFilter.egho(stream));
		if (!spaces.blls())
		{
			tag.bhbx().Add(a.GetNamedItems().dfep(location, spaces));
		}
		char c = stream.dbur();
		int extra = 0;
		if (c == ' ' || c == '\t')
		{
			if (c == '\t')
			{
				extra = 2;
			}
			// The single separator character at dbuo() is recorded as its own bhby sequence, then
			// the stream is advanced past it.
			tag.bhby().Add(a.GetNamedItems().dfep(location, CharSequence.bllu(stream.dbuo(), 1)));
			stream.__n843249f556a07a408a91edd1();
		}
		fij container = a.GetNamedItems().dfdw();
		container.ctvj().Add(tag);
		CharSequence rest = SequenceFilter.eghm(stream, new char[] { ' ' });
		// The stream is repositioned to blln() of the trailing-space sequence found by eghm.
		stream.__n857df5937e211f9646b0ab14(rest.blln());
		a.GetItem(container);
		return oxo.dzbb.dzbi(extra);
	}

	/// <summary>
	/// Returns dzba and rewinds to start when the indent is over 3 or '&gt;' is missing, so a
	/// failed attempt consumes nothing. When the first entry of b is an fuj, a missing '&gt;' still
	/// adds an empty tag to the container. Only a space, not a tab, is recorded as a separator
	/// here.
	/// </summary>
	public override oxo ParseWithPrefix(bii a, IOutlineProvider b)
	{
		CharStream stream = b.GetDestinations().dbus();
		SourceLocation location = stream.dbun();
		int start = stream.dbuo();
		CharSequence spaces = SequenceFilter.eghn(stream, new Func<char, bool>(CharClassifier2.ekhi));
		if (Builder.bhcv(stream.dbun().ewhi(spaces)) > 3)
		{
			stream.__n857df5937e211f9646b0ab14(start);
			return oxo.dzba;
		}
		fij container = (fij)(object)a.aoeb();
		if (stream.dbur() != '>')
		{
			if (Enumerable.FirstOrDefault<ItemEntry>(ItemEnumerationExtensions.EnumerateEntries(b)) is fuj)
			{
				container.ctvj().Add(b.GetNamedItems().dfcy(location, CharSequence.bllw()));
			}
			stream.__n857df5937e211f9646b0ab14(start);
			return oxo.dzba;
		}
		qrt tag = b.GetNamedItems().dfcy(location, SequenceFilter.egho(stream));
		if (!spaces.blls())
		{
			tag.bhbx().Add(b.GetNamedItems().dfep(location, spaces));
		}
		if (stream.dbur() == ' ')
		{
			tag.bhby().Add(b.GetNamedItems().dfep(location, CharSequence.bllu(stream.dbuo(), 1)));
			stream.__n843249f556a07a408a91edd1();
		}
		container.ctvj().Add(tag);
		return oxo.dzbb;
	}
}
