/*
 * Binds names from parameter lists and destructuring patterns into the inherited entries map of a
 * PatternBinder, alongside small literal, event, parsing, pixel-sampling and drawing-operator
 * types. BindItems and BindParameters are the entry points. BindElement sends plain identifiers to
 * BindName, and sends object, array, rest, combined and assignment patterns to their own binders,
 * which recurse back into BindElement with a per-position value array. Array patterns fill that
 * array either from an existing set or by running ElementCollector over an iterator. A three-value
 * state, set in the constructor and by SetPending, decides whether GetPrevious returns the pending
 * value or throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

internal sealed partial class PatternBinder : KeyedRegistry2
{
	/// <summary>
	/// Validated is chosen by the constructor when the binding's esxq holds a ResourceOperator2,
	/// NeedsValidation otherwise; SetPending moves to External.
	/// </summary>
	protected enum BindingState
	{
		Validated = 0,
		External = 1,
		NeedsValidation = 2
	}

	internal readonly BindingResult2 binding;

	private ScriptValue2? pendingValue;

	private BindingState state;

	internal override bool IsEmpty()
	{
		// Both External and NeedsValidation count as empty here.
		return state != BindingState.Validated;
	}

	internal override bool IsReadOnly()
	{
		if (state == BindingState.Validated)
		{
			return false;
		}
		// Outside Validated, the answer depends only on the binding's esxs value.
		return !BigNumberHelper.ewzz(binding.esxs);
	}

	public PatternBinder(Context6 context, BindingResult2 data, ScriptValue2 getter)
		: base(context, false)
	{
		binding = data;
		SetChild(getter);
		// The property pattern is false when esxq is null, so a missing esxq also leads to
		// NeedsValidation.
		if (data.esxq is { ezjo: ResourceOperator2 })
		{
			state = BindingState.Validated;
		}
		else
		{
			state = BindingState.NeedsValidation;
		}
	}

	public ScriptValue2? SetPending(ScriptValue2 setter)
	{
		// A second call while already External throws instead of replacing the stored value.
		if (state != BindingState.External)
		{
			pendingValue = setter;
			state = BindingState.External;
			return setter;
		}
		ThrowHelper2.ThrowNodeError(binding.esxu, StringDecoder2.GetString(1579514141));
		return null;
	}

	internal override ScriptValue2 GetPrevious()
	{
		// In Validated state this returns pendingValue even if SetPending was never called, so it
		// can be null.
		if (state != BindingState.NeedsValidation)
		{
			return pendingValue;
		}
		ReportUninitialized();
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ReportUninitialized()
	{
		string message = StringDecoder2.GetString(1579514169);
		// The message is swapped only when the child is a prepared ScriptEvaluator whose esxt
		// equals obp.Call.
		if (GetChild() is ScriptEvaluator { isPrepared: not false } evaluator && evaluator.esxt == obp.Call)
		{
			message = StringDecoder2.GetString(1579514320);
		}
		// The attribute on this method keeps the throwing path from being inlined into
		// GetPrevious.
		ThrowHelper2.ThrowNodeError(Scope.fiub().fhlo, message);
	}

	public ScriptValue2 ResolveValue()
	{
		ScriptValue2 esxs = binding.esxs;
		ScriptValue2 result;
		// The non-ewzz branch treats esxs as an ArrayObject and maps a null answer to dpwz; the
		// other branch always yields dpwy.
		if (!BigNumberHelper.ewzz(esxs))
		{
			result = ((ArrayObject)esxs).__n5135e80fb35da42facf26ff2();
			if (result is null)
			{
				return ScriptValue2.dpwz;
			}
		}
		else
		{
			result = ScriptValue2.dpwy;
		}
		return result;
	}

	/// <summary>
	/// Names already in entries are kept as they are unless the map started out empty with
	/// assumeAssigned false, in which case every name is written.
	/// </summary>
	internal void BindParameters(CachedString[] parameters, bool assumeAssigned, ScriptValue2?[] defaults)
	{
		if (parameters.Length == 0)
		{
			return;
		}
		ScriptValue2? fallback = (assumeAssigned ? ScriptValue2.dpwy : null);
		// Worked out once before the loop, so names added by this call do not change the mode;
		// with assumeAssigned true a repeated parameter name keeps its first entry.
		bool flag = !assumeAssigned && (entries == null || entries.GetCount() == 0);
		for (uint num2 = 0u; num2 < parameters.Length; num2++)
		{
			CachedString name = parameters[num2];
			if (!flag && entries != null && entries.ContainsKey(name))
			{
				continue;
			}
			ScriptValue2? defaultValue = fallback;
			if (defaults != null)
			{
				// A non-null defaults array overrides the fallback: for parameters a, b, c and two
				// defaults, c gets dpwy.
				defaultValue = ((num2 < defaults.Length) ? defaults[num2] : ScriptValue2.dpwy);
			}
			if (entries == null)
			{
				entries = new TieredMap<TextState3>();
			}
			entries[name] = new TextState3(defaultValue, false, true, false);
		}
	}

	internal void BindItems(EvaluationContext2 context, IStateHost arguments, ScriptValue2?[] arrGetters)
	{
		// Computed once before binding, so entries written by earlier items do not switch later
		// items to the checking path.
		bool ignoreExisting = entries == null || entries.GetCount() == 0;
		ReadOnlyArray<ElementBase> items = arguments.GetItems();
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			BindElement(context, items[i], arrGetters, i, ignoreExisting);
		}
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void BindElement(EvaluationContext2 context, ElementBase arg, ScriptValue2?[] arrGetters, int argInd, bool ignoreExisting)
	{
		if (arg is IdentifierExpression2 identifier)
		{
			// Each item takes the value at its own index in arrGetters.
			ScriptValue2? defaultValue = MfnArrayExtensions.ElementAt(arrGetters, argInd);
			BindName((CachedString)identifier.GetIdentifierName(), defaultValue, ignoreExisting);
		}
		else
		{
			BindPattern(context, arg, arrGetters, argInd, ignoreExisting);
		}
	}

	private void BindPattern(EvaluationContext2 context, ElementBase arg, ScriptValue2?[] arrGetters, int argInd, bool ignoreExisting)
	{
		ScriptValue2 value = MfnArrayExtensions.ElementAt(arrGetters, argInd);
		// A rest element receives the whole array and its index, not a single value.
		if (arg is RestElementWrapper argument)
		{
			BindRestElement(context, argument, arrGetters, argInd, ignoreExisting);
		}
		else if (arg is ArrayPattern slice)
		{
			BindArrayPattern(context, ignoreExisting, value, slice);
		}
		else if (arg is ObjectPatternNode sequence)
		{
			BindObjectPattern(context, ignoreExisting, value, sequence);
		}
		else if (arg is PatternCombiner2 combiner)
		{
			// Combined and assignment patterns both go to aiam with their left and right parts and
			// the value for this position.
			aiam(context, combiner.GetLeftOperand(), combiner.GetRightOperand(), value, ignoreExisting);
		}
		else if (arg is Assignment assignment)
		{
			aiam(context, assignment.bwuy(), assignment.bwva(), value, ignoreExisting);
		}
	}

	private void BindObjectPattern(EvaluationContext2 context, bool ignoreExisting, ScriptValue2 value, ObjectPatternNode sequence)
	{
		// Values for which exab holds are rejected before any property is read.
		if (BigNumberHelper.exab(value))
		{
			ThrowHelper2.ThrowNotAllowed(binding.esxu, StringDecoder2.GetString(1579513923));
		}
		ArrayObject source = Checks.gapw(Scope.fiuc(), value);
		ReadOnlyArray<ElementBase> items = sequence.GetSource();
		// Keys are collected only when the last item is a rest element, since only that case needs
		// the set.
		HashSet<ScriptValue2>? usedKeys = ((items.Count > 0 && items[items.Count - 1] is RestElementWrapper) ? new HashSet<ScriptValue2>() : null);
		// The one-slot array comes from fitb and goes back to it after the loop; each property
		// reuses slot 0.
		ScriptValue2?[] arrGetters = Scope.fitb.ctpx(1);
		using (ReadOnlyArray<ElementBase>.Enumerator2 enumerator = items.GetStructEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ElementBase item = enumerator.Current;
				DataValueBase parent = Scope.fiub().fhll;
				// Every item gets its own registry pushed onto Scope; the finally block pops it,
				// keeping push and pop balanced even when binding throws.
				KeyedRegistry2 registry = BinderFactory.dpkp(Scope, parent, false);
				Scope.fiun(registry, registry, Scope.fiub().fhlo, null);
				try
				{
					if (item is PropertyBinding property)
					{
						ScriptValue2 key = ConverterHelper.gmbr(property, Scope);
						// The string form of each key is recorded so the rest object can be built
						// from the remaining keys.
						usedKeys?.Add((ScriptValue2)key.ToString());
						arrGetters[0] = source.dpxl(key);
						BindElement(context, property.GetInner(), arrGetters, 0, ignoreExisting);
						continue;
					}
					ElementBase inner = ((RestElementWrapper)item).GetInner();
					if (inner is IdentifierExpression2 identifier)
					{
						// The rest object is sized as the source's fkmp count minus the keys
						// already used, or zero minus that count when fkmp is null.
						ArrayObject rest = Scope.fiuc().dasf().glys().bglv((source.fkmp() != null ? source.fkmp().GetCount() : 0) - usedKeys.Count);
						source.fknv(rest, usedKeys);
						BindName((CachedString)identifier.GetIdentifierName(), rest, ignoreExisting);
					}
					else
					{
						// A rest element whose inner part is not an identifier throws here.
						ThrowHelper2.ThrowError(binding.esxu, StringDecoder2.GetString(1579513971));
					}
				}
				finally
				{
					Scope.fiuq();
				}
			}
		}
		Scope.fitb.ctpy(arrGetters);
	}

	private void BindArrayPattern(EvaluationContext2 context, bool ignoreExisting, ScriptValue2 value, ArrayPattern slice)
	{
		ObjectSet target;
		// Values for which exam holds are rejected before iteration is attempted.
		if (BigNumberHelper.exam(value))
		{
			ThrowHelper2.ThrowNotAllowed(binding.esxu, StringDecoder2.GetString(1579513891));
		}
		// An ObjectSet passing the __n31000fb5ad1d51fec10f6652 check is read directly; every other
		// value must yield an iterator or the call throws.
		if (!(value is ObjectSet objectSet) || !(target = objectSet).__n31000fb5ad1d51fec10f6652())
		{
			if (!value.__nec8cca54e5924d72303328d9(binding.esxu, out var iterator, EvalFlags.Iterator, null))
			{
				ThrowHelper2.ThrowNotAllowed(context.efcm.fiuc(), StringDecoder2.GetString(1579514076));
			}
			target = Scope.fiuc().dasf().glyy().bzlt(0uL, null);
			int num = slice.GetItems().Count;
			if (num > 0 && slice.GetItems()[num - 1] != null && slice.GetItems()[num - 1].__n686925330d459d290ed31a95() == NodeKind5.RestElement)
			{
				// A trailing rest element lifts the limit so the iterator is drained; otherwise
				// only as many values as pattern items are pulled, e.g. three for a three-item
				// pattern.
				num = int.MaxValue;
			}
			ElementCollector collector = new ElementCollector(Scope, target, iterator, num);
			collector.Execute();
		}
		// Items are bound by position against the collected array, so the i-th pattern item gets
		// the i-th value.
		ScriptValue2?[] field = target.grwp();
		for (int i = 0; i < slice.GetItems().Count; i++)
		{
			BindElement(context, slice.GetItems()[i], field, i, ignoreExisting);
		}
	}

	private void BindRestElement(EvaluationContext2 context, RestElementWrapper argument, ScriptValue2?[] arrGetters, int argInd, bool ignoreExisting)
	{
		// The rest array holds every value from argInd on: with five values and argInd 2 it holds
		// three; the count is clamped to zero when argInd is past the end.
		int num = arrGetters.Length - (argInd + 1) + 1;
		int num2 = ((num > 0) ? num : 0);
		ScriptValue2?[] array = new ScriptValue2[num2];
		uint num3 = 0u;
		for (int num4 = argInd; num4 < arrGetters.Length; num4++)
		{
			array[num3++] = arrGetters[num4];
		}
		ObjectSet rest = new ObjectSet(Scope, array);
		ElementBase inner = argument.GetInner();
		if (inner is IdentifierExpression2 identifier)
		{
			BindName((CachedString)identifier.GetIdentifierName(), rest, ignoreExisting);
			return;
		}
		if (inner is DeclarationSource declaration)
		{
			// A nested pattern under the rest is bound against a one-element array holding the
			// rest set.
			BindElement(context, declaration, new ScriptValue2[1] { rest }, 0, ignoreExisting);
			return;
		}
		ThrowHelper2.ThrowError(binding.esxu, StringDecoder2.GetString(1579514083));
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void BindName(CachedString par, ScriptValue2? defaultGetter, bool ignoreExisting)
	{
		// Here any earlier entry with the same name is overwritten without a check.
		if (ignoreExisting)
		{
			if (entries == null)
			{
				entries = new TieredMap<TextState3>();
			}
			entries[par] = new TextState3(defaultGetter, false, true, false);
		}
		else
		{
			BindExistingName(par, defaultGetter);
		}
	}

	private void BindExistingName(CachedString par, ScriptValue2? defaultGetter)
	{
		if (entries == null)
		{
			entries = new TieredMap<TextState3>();
		}
		if (!entries.TryGetValue(par, out var existing))
		{
			entries[par] = new TextState3(defaultGetter, false, true, false);
		}
		else if (existing.IsVertical)
		{
			entries[par] = existing.WithFont(defaultGetter);
		}
		else
		{
			ThrowHelper2.ThrowNotAllowed(binding.esxu, StringDecoder2.GetString(1579514027));
		}
	}

	/// <summary>
	/// Copies iterator items into the target set by index until the limit is reached.
	/// </summary>
	private sealed class ElementCollector : StreamWorker
	{
		private readonly ObjectSet target;

		private readonly int limit;

		private long count;

		public ElementCollector(Context6 context, ObjectSet target, ResolvedSymbol iterator, int limit)
			: base(context, iterator, 0)
		{
			this.target = target;
			this.limit = limit;
		}

		protected override void ProcessItem(ScriptValue2[] args, ScriptValue2 item)
		{
			// The item is stored at the current count before the count is advanced, so indices run
			// 0, 1, 2 and so on.
			target.grvz((uint)count, item, false);
			count++;
		}

		protected override bool HasNext()
		{
			return count < limit;
		}

		protected override void OnCompleted()
		{
			// With no items collected, neither grwb nor ReportError is called.
			if (count > 0)
			{
				target.grwb((uint)count);
				ReportError(ResultKind2.Normal);
			}
		}
	}
}
[Serializable]
internal sealed class NumericLiteral : mcg
{
	private double value;

	public NumericLiteral(double value, ScriptValue ast)
		: base(ast)
	{
		this.value = value;
	}

	/// <summary>
	/// The int value is widened to double, so both constructors store the same field type.
	/// </summary>
	public NumericLiteral(int value, ScriptValue ast)
		: base(ast)
	{
		this.value = value;
	}

	public override object GetBoxedValue()
	{
		return value;
	}

	/// <summary>
	/// Zero and NaN are rejected; since -0.0 equals 0.0 it is rejected too, while infinities pass.
	/// </summary>
	public static bool IsDefinedNumber(double value)
	{
		if (value != 0.0)
		{
			return !double.IsNaN(value);
		}
		return false;
	}

	public override bool IsUsable()
	{
		return IsDefinedNumber(value);
	}

	public override double GetNumber()
	{
		return value;
	}

	public override string ToString()
	{
		// Invariant culture keeps the decimal point fixed, e.g. 1.5 prints as 1.5 under any
		// current culture.
		return value.ToString(CultureInfo.InvariantCulture);
	}

	public override object GetObjectValue()
	{
		return value;
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580387614);
	}

	public override string GetNodeType()
	{
		return StringDecoder2.GetString(1580383480);
	}
}
internal sealed partial class NodeClone : ConfigItem
{
	internal override XmlSourceNode Clone()
	{
		// The copy is built only from GetText, so other state on this node is not carried over.
		return new NodeClone(GetText());
	}
}
internal sealed partial class ValueKinds2 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class ValueKind : EnumBase
	{
		public static ValueKind First = new ValueKind(StringDecoder2.GetString(1581226900));

		public static ValueKind Second = new ValueKind(StringDecoder2.GetString(1581236253));

		public static ValueKind Third = new ValueKind(StringDecoder2.GetString(1581236265));

		public static ValueKind Fourth = new ValueKind(StringDecoder2.GetString(1581236276));
	}
}
[Serializable]
internal sealed class TraversalEventArgs : EventArgs
{
	private Stack<string>? path;

	private ElementBase5? scope;

	private VariableScope? current;

	private VariableScope? previous;

	public Stack<string>? GetPath()
	{
		return path;
	}

	public void SetPath(Stack<string>? value)
	{
		path = value;
	}

	public ElementBase5? GetScope()
	{
		return scope;
	}

	public void SetScope(ElementBase5? value)
	{
		scope = value;
	}

	public VariableScope? GetCurrent()
	{
		return current;
	}

	public void SetCurrent(VariableScope? value)
	{
		current = value;
	}

	public VariableScope? GetPrevious()
	{
		return previous;
	}

	public void SetPrevious(VariableScope? value)
	{
		previous = value;
	}
}
internal sealed class DisposableQueue : IVisitorSink, IDisposable
{
	private Queue<FlowContainer>? queue = new Queue<FlowContainer>();

	public Queue<FlowContainer>? GetQueue()
	{
		return queue;
	}

	public void __n8434553e4cedd6c23429b2a2(IElementVisitor3 visitor)
	{
		visitor.DrainQueue(this);
	}

	public void Dispose()
	{
		// A second Dispose returns here, and GetQueue returns null from then on.
		if (queue == null)
		{
			return;
		}
		// Every queued item is disposed before the queue is cleared.
		foreach (FlowContainer item in queue)
		{
			((IDisposable)item).Dispose();
		}
		queue.Clear();
		queue = null;
	}
}
internal sealed class NameResolver4 : LocalizedParser
{
	public override bool CanParse(string text)
	{
		// Parse relies on this check: it dereferences the found entry without testing it for null.
		return FunctionTokenParser.FindEntry(text, false) != null;
	}

	public override ParseResult? Parse(string text)
	{
		FunctionTokenParser.FunctionEntry entry = FunctionTokenParser.FindEntry(text, false);
		System.Collections.Generic.List<ParseResult> list = LayoutUtils.GetChildrenOrSelf(Context.__na1c973718814e21c3ec99319(entry.GetLabel()));
		if (!Source.__nb764e16f18369f220e1be9e8())
		{
			Context.__n67206bf16080d96ac3d76d42(list);
		}
		// Only the text after the entry's key, trimmed by TrimAfterMarker, is handed on.
		__n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(text.Substring(entry.GetKey().Length)));
		ParseResult deferred = null;
		if (list.Count == 0)
		{
			return null;
		}
		// When either context flag is set, the results are grouped and added to the context's
		// collection, and the method returns null.
		if (Context.__n74ef283e775b4655a4fe4aef() || Context.__n983b5229357656f700594fe6())
		{
			ParseResult result = ShapeOps.MakeGroup(Context, list.ToArray());
			Context.__nd1f6d890bc1cddfa42c1ca1d().Add(result);
			return deferred;
		}
		return SharedState.GetInstance().GetProvider().__ncb72f4f1a6b4b3731fb84a88(list.ToArray());
	}

	internal override void __n4deed728285d7e8fddd012cd(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers)
	{
		foreach (FunctionTokenParser.FunctionEntry d in FunctionTokenParser.Entries)
		{
			// Keys already registered keep their first parser; this one fills only the gaps.
			if (!parsers.ContainsKey(d.GetKey()))
			{
				parsers.Add(d.GetKey(), this);
			}
		}
	}
}
internal sealed class ColorSampler : IGlyphMetrics2
{
	public int GetFlags()
	{
		return 1;
	}

	public void ComputeBounds(int x, int y, int left, int top, int right, int bottom, int unused, int[] pixels, out float channel0, out float channel1, out float channel2, out float channel3)
	{
		// Coordinates are clamped into the rectangle: with left 10 and right 14, x 15 becomes 13.
		if (x < left)
		{
			x = left;
		}
		else if (x >= right)
		{
			x = right - 1;
		}
		if (y < top)
		{
			y = top;
		}
		else if (y >= bottom)
		{
			y = bottom - 1;
		}
		// Pixels are read row by row with width right minus left: x 13, y 21, top 20 gives index 3
		// + 1 * 4 = 7.
		int num = pixels[x - left + (y - top) * (right - left)];
		// Channels are taken from the highest byte down and scaled to the range 0 to 1.
		channel0 = (float)(num >> 24 & 0xFF) / 255f;
		channel1 = (float)(num >> 16 & 0xFF) / 255f;
		channel2 = (float)(num >> 8 & 0xFF) / 255f;
		channel3 = (float)(num & 0xFF) / 255f;
	}

	public void ComputeBounds(int x, int y, int left, int top, int right, int bottom, int unused, int[] pixels, out int channel0, out int channel1, out int channel2, out int channel3)
	{
		if (x < left)
		{
			x = left;
		}
		else if (x >= right)
		{
			x = right - 1;
		}
		if (y < top)
		{
			y = top;
		}
		else if (y >= bottom)
		{
			y = bottom - 1;
		}
		int num = pixels[x - left + (y - top) * (right - left)];
		// Same clamping and indexing as the float overload, but channels stay as 0 to 255
		// integers.
		channel0 = num >> 24 & 0xFF;
		channel1 = num >> 16 & 0xFF;
		channel2 = num >> 8 & 0xFF;
		channel3 = num & 0xFF;
	}
}
internal abstract class XObjectOperatorBase : PageResourceBase, IDocumentNode4, IContentOperator, IMaskable, ICollectionItem, INodeContainer
{
	protected DraneZo.XForm? form;

	protected DraneZo.XImage? image;

	private DraneZo.Operators.Do drawOperator;

	private IItemCollection2? record;

	public abstract IChannelState? GetStyle();

	public XObjectOperatorBase(DraneZo.Operators.Do oDo, INodeContainer parent)
		: base(parent)
	{
		drawOperator = oDo;
		record = null;
		form = null;
		image = null;
		ResolveXObject();
	}

	protected void ResolveXObject()
	{
		int? num = null;
		// Without a resource set from the context chain, form, image and record stay null.
		DraneZo.Resources resources = base.GetContext()?.__neaafc5df057556ffec284ef4()?.__n0b152bd8813a0cfc16cef856();
		if (resources == null)
		{
			return;
		}
		string name = drawOperator.Name;
		// Forms are looked up before images, so a name found in both resolves to the form.
		if (resources.Forms.hmtt(name))
		{
			form = resources.Forms[name];
			INamedValueMap map = form.hmso.__na9da9eac0c02df734c1add76();
			if (map != null)
			{
				if (map.ContainsKey(StringDecoder2.GetString(1580231747)) && map[StringDecoder2.GetString(1580231747)].__ne7d36a9d434bd3a06a1f76d9() != null)
				{
					num = map[StringDecoder2.GetString(1580231747)].__ne7d36a9d434bd3a06a1f76d9().__n7796159589c0445f16baeadc();
				}
				// The second key is consulted only when the first gave no number.
				if (!num.HasValue && map.ContainsKey(StringDecoder2.GetString(1581216574)) && map[StringDecoder2.GetString(1581216574)].__ne7d36a9d434bd3a06a1f76d9() != null)
				{
					num = map[StringDecoder2.GetString(1581216574)].__ne7d36a9d434bd3a06a1f76d9().__n7796159589c0445f16baeadc();
				}
			}
			if (num.HasValue && GetSection() != null && GetSection().__neecb3b50060d3491e629ff6b()[num.Value] != null)
			{
				record = GetSection().__neecb3b50060d3491e629ff6b()[num.Value];
			}
			// Each operator in the form's contents is processed through the base class.
			foreach (DraneZo.Operator current in form.Contents.hjlz())
			{
				base.ProcessOperator(current);
			}
		}
		else if (resources.Images.hmxm(name))
		{
			image = resources.Images[name];
			INamedValueMap map2 = image.hmvb().__na9da9eac0c02df734c1add76();
			// Images consult only the second key.
			if (map2 != null && map2.ContainsKey(StringDecoder2.GetString(1581216574)) && map2[StringDecoder2.GetString(1581216574)].__ne7d36a9d434bd3a06a1f76d9() != null)
			{
				num = map2[StringDecoder2.GetString(1581216574)].__ne7d36a9d434bd3a06a1f76d9().__n7796159589c0445f16baeadc();
			}
			if (num.HasValue && GetSection() != null && GetSection().__neecb3b50060d3491e629ff6b()[num.Value] != null)
			{
				record = GetSection().__neecb3b50060d3491e629ff6b()[num.Value];
			}
		}
	}

	public virtual INamedValueMap? GetNode()
	{
		if (GetStyle() != null)
		{
			return GetStyle().__na9da9eac0c02df734c1add76();
		}
		return null;
	}

	public virtual DraneZo.Operator? GetOperator()
	{
		return drawOperator;
	}

	public virtual bool IsInline()
	{
		bool result = false;
		// The break leaves only the inner loop, but the result stays true once set.
		foreach (IMaskable item in GetChildren3())
		{
			foreach (IContentOperator child in item.GetChildren())
			{
				if (child.IsInline())
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public virtual bool __n31cefff659bed4095b98d814()
	{
		bool result = false;
		foreach (IMaskable item in GetChildren3())
		{
			foreach (IContentOperator child in item.GetChildren())
			{
				if (child.__n31cefff659bed4095b98d814())
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public virtual bool IsDeprecated()
	{
		bool result = false;
		foreach (IMaskable item in GetChildren3())
		{
			foreach (IContentOperator child in item.GetChildren())
			{
				if (child.IsDeprecated())
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public virtual bool IsClosed()
	{
		// True as soon as any of the three checks reports true for any child.
		if (IsDeprecated())
		{
			return true;
		}
		if (__n31cefff659bed4095b98d814())
		{
			return true;
		}
		return IsInline();
	}

	public virtual string GetSymbol()
	{
		string text = string.Empty;
		foreach (IMaskable item in GetChildren3())
		{
			foreach (IContentOperator current in item.GetChildren())
			{
				text += current.GetSymbol();
			}
		}
		return text;
	}

	public virtual string? GetDescription()
	{
		return StringDecoder2.GetString(1580250535);
	}

	public override IItemCollection2? GetRecord()
	{
		return record;
	}
}
