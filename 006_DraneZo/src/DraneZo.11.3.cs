/// <summary>
/// Groups runs of items that share a key, evaluates expression syntax trees through a family of
/// node evaluators, reads a flag and an integer limit from XML attributes, caches a numeric array
/// from a page source, holds a font map, and converts four-component colors to RGB.
/// GroupingEnumerator buffers each run of consecutive equal-keyed items, so a caller calls
/// MoveNextGroup and then drains that run with TakeBuffered and GetCurrent. NodeEvaluator.Create
/// picks an evaluator for each node kind. Evaluate runs EvaluateWith and then dereferences any
/// Reference result. RasterMarker turns CMYK into RGB either by interpolating in a static grid or
/// by a weighted sum over ink combinations.
/// </summary>
internal sealed class GroupingEnumerator
{
	/// <summary>
	/// Key of the lookahead item left in source.Current, or -1 when no lookahead is pending. That
	/// is the state after Reset and after the source runs out, and only in that state does
	/// MoveNextGroup pull a fresh first item.
	/// </summary>
	private int currentKey;

	private System.Collections.Generic.IEnumerator<Item3> source;

	private Item3 current;

	/// <summary>
	/// Holds the items of the group found by the last MoveNextGroup call; TakeBuffered removes them
	/// in source order.
	/// </summary>
	private System.Collections.Generic.Queue<Item3> buffer = new System.Collections.Generic.Queue<Item3>();

	internal GroupingEnumerator(System.Collections.Generic.IEnumerator<Item3> items)
	{
		source = items;
		// Resetting here puts the enumerator in the -1 state, so the first MoveNextGroup reads the
		// first item itself.
		Reset();
	}

	internal void Reset()
	{
		buffer.Clear();
		source.Reset();
		currentKey = -1;
		current = null;
	}

	/// <summary>
	/// For keys 1,1,2 the first call buffers both key-1 items and leaves the key-2 item as
	/// lookahead. The second call buffers that item, finds the source exhausted and sets the key to
	/// -1. The third call reads nothing and returns false. Any items still buffered from the
	/// previous group are discarded.
	/// </summary>
	internal bool MoveNextGroup()
	{
		current = null;
		buffer.Clear();
		bool hasItem = true;
		if (currentKey == -1)
		{
			hasItem = source.MoveNext();
			if (hasItem)
			{
				currentKey = source.Current.GetGroupKey();
			}
		}
		bool sameGroup;
		do
		{
			if (!hasItem)
			{
				break;
			}
			buffer.Enqueue(source.Current);
			hasItem = source.MoveNext();
			// The loop stops at the first item whose key differs. That item stays in
			// source.Current and becomes the start of the next group.
			sameGroup = hasItem && currentKey == source.Current.GetGroupKey();
		}
		while (sameGroup);
		if (!hasItem)
		{
			currentKey = -1;
		}
		else
		{
			currentKey = source.Current.GetGroupKey();
		}
		// When hasItem is true the buffer already holds at least one item. So this is true exactly
		// when a non-empty group was collected.
		return hasItem || buffer.Count != 0;
	}

	/// <summary>
	/// Moves the next buffered item into current and returns true. On an empty buffer it clears
	/// current and returns false, so a later GetCurrent throws.
	/// </summary>
	internal bool TakeBuffered()
	{
		bool taken;
		if (buffer.Count != 0)
		{
			current = buffer.Dequeue();
			taken = true;
		}
		else
		{
			current = null;
			taken = false;
		}
		return taken;
	}

	/// <summary>
	/// Valid only after TakeBuffered has returned true. After MoveNextGroup or a failed
	/// TakeBuffered, current is null and this throws InvalidOperationException.
	/// </summary>
	internal Item3 GetCurrent()
	{
		if (current != null)
		{
			return current;
		}
		throw new System.InvalidOperationException(StringTable2.GetString2(2122258679));
	}
}
/// <summary>
/// Base for evaluators of expression nodes. A subclass supplies EvaluateCore and may override
/// Prepare. The static helpers below carry the shared arithmetic, comparison and argument logic.
/// </summary>
internal abstract class NodeEvaluator
{
	protected internal readonly Node2 node;

	protected abstract object EvaluateCore(EvalContext2 context);

	/// <summary>
	/// Starts true, so Prepare runs only if a subclass sets this to false. It then runs once, on
	/// the next EvaluateWith.
	/// </summary>
	protected bool prepared = true;

	protected NodeEvaluator(Node2 expression)
	{
		node = expression;
	}

	/// <summary>
	/// EvaluateWith may return a Reference, such as a variable or property binding. That reference
	/// is read through the engine's GetValue; any other result must already be a ScriptValue.
	/// </summary>
	public virtual ScriptValue Evaluate(EvalContext2 context)
	{
		object result = EvaluateWith(context);
		if (!(result is Reference reference))
		{
			return (ScriptValue)result;
		}
		return context.Engine.GetValue(reference, true);
	}

	/// <summary>
	/// Sets the context's current node before any work is done. It runs a pending Prepare first,
	/// then puts back the Store that was in place on entry, because EvaluateCore may replace it.
	/// The Store is restored only on a normal return.
	/// </summary>
	public object EvaluateWith(EvalContext2 context)
	{
		ResourceStore store = context.Store;
		context.SetCurrentNode(node);
		if (!prepared)
		{
			Prepare(context);
			prepared = true;
		}
		object result = EvaluateCore(context);
		context.Store = store;
		return result;
	}

	protected virtual void Prepare(EvalContext2 context)
	{
	}

	internal string GetNodeName()
	{
		return ResolveName(node) ?? StringTable2.GetString2(2121093503);
	}

	/// <summary>
	/// Builds a readable name by walking the node. A literal gives its formatted text and an
	/// identifier gives its name. A member access joins the names of its object and property with a
	/// separator. A call is unwrapped to its callee, so a call to a.b yields the same name as a.b.
	/// Any other node yields null, which GetNodeName replaces with a fixed fallback string.
	/// </summary>
	internal static string ResolveName(Node2 expression)
	{
		while (true)
		{
			if (!(expression is LiteralToken literal))
			{
				if (!(expression is IdentifierNode identifier))
				{
					if (!(expression is NameReference member))
					{
						if (!(expression is CallExpressionNode call))
						{
							break;
						}
						expression = call.GetCallee();
						continue;
					}
					// Each side is resolved recursively. A side with no name contributes null,
					// which string concatenation treats as empty.
					return ResolveName(member.GetObject()) + StringTable2.GetString2(2122308553) + ResolveName(member.GetProperty());
				}
				return identifier.GetName();
			}
			return SyntaxHelpers.FormatLiteral(literal);
		}
		return null;
	}

	/// <summary>
	/// A kind with no case, or a logical operator CreateLogical does not handle, leaves evaluator
	/// null and reaches the error report below.
	/// </summary>
	protected internal static NodeEvaluator Create(Node2 expression)
	{
		NodeEvaluator evaluator = null;
		switch (expression.GetKind())
		{
		case NodeKind3.AssignmentExpression:
			evaluator = CompoundAssignmentNode.Create((BinaryExpressionSource)(object)expression);
			break;
		case NodeKind3.ArrayExpression:
			evaluator = new ArrayEvaluator((ArrayExpressionNode)(object)expression);
			break;
		case NodeKind3.ArrowFunctionExpression:
			evaluator = new ArrowFunctionEvaluator((ArrowFunctionNode)(object)expression);
			break;
		case NodeKind3.BinaryExpression:
			evaluator = BinaryEvaluator.Create((BinaryNode2)(object)expression);
			break;
		case NodeKind3.CallExpression:
			evaluator = new CallEvaluator((CallExpressionNode)(object)expression);
			break;
		case NodeKind3.ConditionalExpression:
			evaluator = new ConditionalEvaluator((ConditionalNode)(object)expression);
			break;
		case NodeKind3.FunctionExpression:
			evaluator = new FunctionEvaluator((FunctionExpressionNode)(object)expression);
			break;
		case NodeKind3.Identifier:
			evaluator = new SymbolReference((IdentifierNode)(object)expression);
			break;
		case NodeKind3.Literal:
			evaluator = ConstantFactory.Create((LiteralToken)(object)expression);
			break;
		case NodeKind3.LogicalExpression:
			evaluator = CreateLogical(expression);
			break;
		case NodeKind3.MemberExpression:
			evaluator = new BindingEvaluator((NameReference)(object)expression);
			break;
		case NodeKind3.NewExpression:
			evaluator = new NewEvaluator((NewExpressionNode)(object)expression);
			break;
		case NodeKind3.ObjectExpression:
			evaluator = new MemberBindingEmitter((TargetContext)(object)expression);
			break;
		case NodeKind3.SequenceExpression:
			evaluator = new SequenceEvaluator((SequenceWrapper)(object)expression);
			break;
		case NodeKind3.ThisExpression:
			evaluator = new DefaultEvaluator((ThisExpressionNode)(object)expression);
			break;
		case NodeKind3.UpdateExpression:
			evaluator = new UpdateEvaluator((UpdateExpressionNode)(object)expression);
			break;
		case NodeKind3.UnaryExpression:
			evaluator = OperatorExpression.Create((ExpressionInfo)(object)expression);
			break;
		case NodeKind3.SpreadElement:
			evaluator = new SpreadEvaluator((ConstantNode)(object)expression);
			break;
		case NodeKind3.Import:
			evaluator = new ImportEvaluator((ImportNode)(object)expression);
			break;
		case NodeKind3.TemplateLiteral:
			evaluator = new TemplateEvaluator((TemplateLiteralNode)(object)expression);
			break;
		case NodeKind3.TaggedTemplateExpression:
			evaluator = new IndexOperator((TaggedTemplateNode)(object)expression);
			break;
		case NodeKind3.ClassExpression:
			evaluator = new ClassEvaluator((ClassExpressionNode)(object)expression);
			break;
		case NodeKind3.Super:
			evaluator = new MethodNode((SuperNode)(object)expression);
			break;
		case NodeKind3.ChainExpression:
			// An optional chain is evaluated by the evaluator for its inner expression. A call
			// goes to CallEvaluator, and anything else is cast to a member node for
			// BindingEvaluator.
			evaluator = ((((ChainExpressionNode)(object)expression).GetExpression().GetKind() != NodeKind3.CallExpression) ? ((NodeEvaluator)new BindingEvaluator((NameReference)(object)((ChainExpressionNode)(object)expression).GetExpression())) : ((NodeEvaluator)new CallEvaluator((CallExpressionNode)(object)((ChainExpressionNode)(object)expression).GetExpression())));
			break;
		case NodeKind3.MetaProperty:
			evaluator = new MetaPropertyEvaluator((MetaPropertyNode)(object)expression);
			break;
		case NodeKind3.AwaitExpression:
			evaluator = new AwaitEvaluator((AwaitNode)(object)expression);
			break;
		}
		if (evaluator == null)
		{
			ErrorReporter.ThrowError(StringTable2.GetString2(2122043257), string.Format(StringTable2.GetString2(2121093487), expression.GetKind()));
		}
		return evaluator;
	}

	/// <summary>
	/// Only the &amp;&amp;, || and ?? operators are mapped here. Any other operator returns null,
	/// so Create reports an error.
	/// </summary>
	private static NodeEvaluator CreateLogical(Node2 expression)
	{
		if (((BinaryNode2)(object)expression).GetOperator() == BinaryOperator.LogicalAnd)
		{
			return new LogicalAndEvaluator((BinaryNode2)(object)expression);
		}
		if (((BinaryNode2)(object)expression).GetOperator() == BinaryOperator.LogicalOr)
		{
			return new LogicalOrEvaluator((BinaryNode2)(object)expression);
		}
		if (((BinaryNode2)(object)expression).GetOperator() == BinaryOperator.NullishCoalescing)
		{
			return new NullishEvaluator((BinaryNode2)(object)expression);
		}
		return null;
	}

	/// <summary>
	/// Picks the cheapest path: an int path when both values are integers, a double path for
	/// numbers, and otherwise BigInt division. The BigInt path first checks the operands, then
	/// raises a RangeError on a zero divisor before dividing.
	/// </summary>
	protected static ScriptValue Divide(EvalContext2 context, ScriptValue left, ScriptValue right)
	{
		ScriptValue result;
		if (BothIntegers(left, right))
		{
			result = DivideIntegers(left, right);
		}
		else if (BinaryEvaluator.AreNumbers(left, right))
		{
			result = DivideNumbers(left, right);
		}
		else
		{
			BinaryEvaluator.CheckBigIntOperands(left, right);
			System.Numerics.BigInteger dividend = ValueConverter.ToBigInteger(left);
			System.Numerics.BigInteger divisor = ValueConverter.ToBigInteger(right);
			if (divisor == 0L)
			{
				ErrorReporter.ThrowRangeError(context.Engine.GetRealm(), StringTable2.GetString2(2121096838));
			}
			// BigInteger division truncates toward zero, so 7n / 2n gives 3n and -7n / 2n gives
			// -3n.
			result = BigIntValue.Create(dividend / divisor);
		}
		return result;
	}

	/// <summary>
	/// Returns an int only when the quotient is exact and representable. For 6 / 3 the result is
	/// the int 2, and 7 / 2 falls through to the double 3.5.
	/// </summary>
	private static ScriptValue DivideIntegers(ScriptValue left, ScriptValue right)
	{
		int dividend = ValueChecks.ToInt32(left);
		int divisor = ValueChecks.ToInt32(right);
		// 0 / 0 is NaN. For any other zero divisor, the sign of the dividend picks +Infinity or
		// -Infinity; a zero dividend was already handled.
		if (dividend == 0 && divisor == 0)
		{
			return NumberValue.NaN;
		}
		if (divisor == 0)
		{
			return ((dividend > 0) ? double.PositiveInfinity : double.NegativeInfinity);
		}
		// Three cases are kept out of the int result. A zero dividend with a negative divisor goes
		// to double division, so 0 / -3 gives -0, which an int cannot hold. int.MinValue / -1
		// would overflow int, so it becomes the double 2147483648. A dividend with a remainder is
		// not exact.
		if ((dividend != 0 || divisor > 0) && (dividend != int.MinValue || divisor != -1) && dividend % divisor == 0)
		{
			return dividend / divisor;
		}
		return (double)dividend / (double)divisor;
	}

	/// <summary>
	/// Missing operands short-circuit to NoValue.Instance before any conversion. The remaining
	/// checks handle NaN, infinities and signed zeros one by one before plain division.
	/// </summary>
	private static ScriptValue DivideNumbers(ScriptValue left, ScriptValue right)
	{
		if (ValueChecks.IsMissing(left) || ValueChecks.IsMissing(right))
		{
			return NoValue.Instance;
		}
		double dividend = ValueConverter.ToNumber(left);
		double divisor = ValueConverter.ToNumber(right);
		if (double.IsNaN(divisor) || double.IsNaN(dividend))
		{
			return NumberValue.NaN;
		}
		if (double.IsInfinity(dividend) && double.IsInfinity(divisor))
		{
			return NumberValue.NaN;
		}
		// Infinity divided by zero keeps the dividend's infinity, but a -0 divisor flips its sign.
		// For example, -Infinity / -0 gives +Infinity.
		if (double.IsInfinity(dividend) && divisor == 0.0)
		{
			if (NumericHelpers.IsNegativeZero(divisor))
			{
				return -dividend;
			}
			return dividend;
		}
		if (dividend == 0.0 && divisor == 0.0)
		{
			return NumberValue.NaN;
		}
		// A zero divisor with a non-zero finite dividend gives an infinity. With +0 the dividend's
		// sign picks the result; with -0 it is reversed, so 5 / -0 gives -Infinity and -5 / -0
		// gives +Infinity.
		if (divisor == 0.0)
		{
			if (NumericHelpers.IsNegativeZero(divisor))
			{
				return ((!(dividend > 0.0)) ? double.PositiveInfinity : double.NegativeInfinity);
			}
			return (dividend > 0.0) ? double.PositiveInfinity : double.NegativeInfinity;
		}
		return dividend / divisor;
	}

	/// <summary>
	/// leftFirst controls which operand is converted first, so any side effects of the conversions
	/// run in that order. Two integers take the int fast path, and every other pair goes through
	/// LessThanGeneral.
	/// </summary>
	protected static ScriptValue LessThan(ScriptValue left, ScriptValue right, bool leftFirst)
	{
		if (left.Kind != right.Kind)
		{
			return LessThanGeneral(left, right, leftFirst);
		}
		if (left.Kind == JsTypeFlags2.Integer)
		{
			return LessThanIntegers(left, right, leftFirst);
		}
		return LessThanGeneral(left, right, leftFirst);
	}

	private static ScriptValue LessThanIntegers(ScriptValue left, ScriptValue right, bool leftFirst)
	{
		int leftValue;
		int rightValue;
		if (leftFirst)
		{
			leftValue = ValueChecks.ToInt32(left);
			rightValue = ValueChecks.ToInt32(right);
		}
		else
		{
			rightValue = ValueChecks.ToInt32(right);
			leftValue = ValueChecks.ToInt32(left);
		}
		return leftValue < rightValue;
	}

	/// <summary>
	/// Converts both operands to primitives with a number hint, in the order leftFirst gives. Two
	/// strings are compared by UTF-16 code units. A BigInt on either side uses exact integer
	/// comparison. Everything else is compared as doubles.
	/// </summary>
	private static ScriptValue LessThanGeneral(ScriptValue left, ScriptValue right, bool leftFirst)
	{
		ScriptValue leftPrimitive;
		ScriptValue rightPrimitive;
		if (leftFirst)
		{
			leftPrimitive = ValueConverter.ToPrimitive(left, JsTypeFlags.Number);
			rightPrimitive = ValueConverter.ToPrimitive(right, JsTypeFlags.Number);
		}
		else
		{
			rightPrimitive = ValueConverter.ToPrimitive(right, JsTypeFlags.Number);
			leftPrimitive = ValueConverter.ToPrimitive(left, JsTypeFlags.Number);
		}
		JsTypeFlags leftType = leftPrimitive.GetValueType();
		JsTypeFlags rightType = rightPrimitive.GetValueType();
		// An undecidable comparison returns ScriptValue.Undefined in the BigInt branches and
		// NoValue.Instance in the number branch, not false.
		if (leftType != JsTypeFlags.String || rightType != JsTypeFlags.String)
		{
			if (leftType == JsTypeFlags.BigInt || rightType == JsTypeFlags.BigInt)
			{
				if (leftType == rightType)
				{
					return (ValueConverter.ToBigInteger(leftPrimitive) < ValueConverter.ToBigInteger(rightPrimitive)) ? true : ((ScriptValue)false);
				}
				double value;
				// With a BigInt on the left and a number on the right, infinities decide at once.
				// Otherwise the number is rounded up, because n < x holds exactly when n <
				// ceil(x). For 2n < 2.5, ceil gives 3 and the result is true.
				if (leftType == JsTypeFlags.BigInt)
				{
					if (!(rightPrimitive is StringValue rightString))
					{
						value = ValueConverter.ToNumber(rightPrimitive);
						if (double.IsNaN(value))
						{
							return ScriptValue.Undefined;
						}
						if (double.IsPositiveInfinity(value))
						{
							return true;
						}
						if (double.IsNegativeInfinity(value))
						{
							return false;
						}
						value = System.Math.Ceiling(value);
						System.Numerics.BigInteger bound = new System.Numerics.BigInteger(value);
						if (ValueConverter.ToBigInteger(leftPrimitive) < bound)
						{
							return true;
						}
						return false;
					}
					System.Numerics.BigInteger parsed;
					// A string against a BigInt is parsed as an integer. Text that does not parse
					// makes the comparison undefined.
					if (!ValueConverter.TryParseBigInteger(rightString.ToString(), out parsed))
					{
						return ScriptValue.Undefined;
					}
					if (ValueConverter.ToBigInteger(leftPrimitive) < parsed)
					{
						return true;
					}
					return false;
				}
				if (!(leftPrimitive is StringValue leftString))
				{
					value = ValueConverter.ToNumber(leftPrimitive);
					if (double.IsNaN(value))
					{
						return ScriptValue.Undefined;
					}
					if (double.IsPositiveInfinity(value))
					{
						return false;
					}
					if (double.IsNegativeInfinity(value))
					{
						return true;
					}
					// With the number on the left, it is rounded down, because x < n holds exactly
					// when floor(x) < n. For 2.5 < 3n the result is true, and for 3.5 < 3n, 3 < 3
					// gives false.
					value = System.Math.Floor(value);
					if (new System.Numerics.BigInteger(value) < ValueConverter.ToBigInteger(rightPrimitive))
					{
						return true;
					}
					return false;
				}
				System.Numerics.BigInteger parsedLeft;
				if (!ValueConverter.TryParseBigInteger(leftString.ToString(), out parsedLeft))
				{
					return ScriptValue.Undefined;
				}
				if (parsedLeft < ValueConverter.ToBigInteger(rightPrimitive))
				{
					return true;
				}
				return false;
			}
			double leftNumber = ValueConverter.ToNumber(leftPrimitive);
			double rightNumber = ValueConverter.ToNumber(rightPrimitive);
			if (double.IsNaN(leftNumber) || double.IsNaN(rightNumber))
			{
				return NoValue.Instance;
			}
			// Equal values, including +0 and -0, give false before the infinity checks run.
			if (leftNumber == rightNumber)
			{
				return false;
			}
			if (double.IsPositiveInfinity(leftNumber))
			{
				return false;
			}
			if (double.IsPositiveInfinity(rightNumber))
			{
				return true;
			}
			if (double.IsNegativeInfinity(rightNumber))
			{
				return false;
			}
			if (double.IsNegativeInfinity(leftNumber))
			{
				return true;
			}
			if (leftNumber < rightNumber)
			{
				return true;
			}
			return false;
		}
		if (string.CompareOrdinal(ValueConverter.ToText(leftPrimitive), ValueConverter.ToText(rightPrimitive)) < 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The results array must be at least as long as evaluators. Evaluation runs left to right, and
	/// each value goes through CloneIfNeeded before it is stored.
	/// </summary>
	protected static void EvaluateAll(EvalContext2 context, NodeEvaluator[] evaluators, ScriptValue[] results)
	{
		for (int i = 0; i < evaluators.Length; i++)
		{
			results[i] = evaluators[i].Evaluate(context).CloneIfNeeded();
		}
	}

	/// <summary>
	/// Flattens spread arguments into one list in source order. A simple array is copied by index,
	/// and indexes where TryGetElement fails are skipped. Any other iterable is drained through
	/// ListSink using its iteration cursor. Plain arguments are evaluated and passed through
	/// CloneIfNeeded.
	/// </summary>
	protected static ScriptValue[] EvaluateArguments(EvalContext2 context, NodeEvaluator[] evaluators)
	{
		System.Collections.Generic.List<ScriptValue> list = new System.Collections.Generic.List<ScriptValue>(evaluators.Length);
		foreach (NodeEvaluator evaluator in evaluators)
		{
			if (evaluator is SpreadEvaluator spread)
			{
				spread.EvaluateSpread(context, out var iterable, out var cursor);
				if (iterable is ArgumentBuilder array && array.IsSimple())
				{
					uint length = array.GetLength();
					for (int j = 0; j < length; j++)
					{
						if (array.TryGetElement((uint)j, out var element))
						{
							list.Add(element);
						}
					}
					continue;
				}
				ListSink sink = new ListSink(context.Engine, list, cursor);
				sink.Iterate();
			}
			else
			{
				list.Add(evaluator.Evaluate(context).CloneIfNeeded());
			}
		}
		return list.ToArray();
	}

	protected static bool BothIntegers(ScriptValue left, ScriptValue right)
	{
		if (left.Kind != right.Kind)
		{
			return false;
		}
		return left.Kind == JsTypeFlags2.Integer;
	}

	/// <summary>
	/// Iteration callback that appends each value the iteration produces to the shared argument
	/// list, ignoring the arguments array.
	/// </summary>
	private sealed class ListSink : Definitions
	{
		private readonly System.Collections.Generic.List<ScriptValue> items;

		public ListSink(EvaluationContext2 engine, System.Collections.Generic.List<ScriptValue> target, SequenceCursor cursor)
			: base(engine, cursor, 0)
		{
			items = target;
		}

		protected override void Emit(ScriptValue[] arguments, ScriptValue value)
		{
			items.Add(value);
		}
	}
}
/// <summary>
/// Holds an enabled flag and an integer limit read from XML attributes. Both keep their defaults,
/// false and 0, when their attribute is missing or does not parse.
/// </summary>
internal sealed class LimitSettings
{
	private bool enabled;

	private int limit;

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal int GetLimit()
	{
		return limit;
	}

	internal void SetLimit(int value)
	{
		limit = value;
	}

	internal static LimitSettings FromXml(System.Xml.XmlNode node)
	{
		LimitSettings settings = new LimitSettings();
		ReadAttributes(node, settings);
		return settings;
	}

	private static void ReadAttributes(System.Xml.XmlNode node, LimitSettings settings)
	{
		System.Collections.IEnumerator enumerator = node.Attributes.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				System.Xml.XmlAttribute xmlAttribute = (System.Xml.XmlAttribute)enumerator.Current;
				// Attribute names are matched ignoring case. If a name appears more than once, the
				// last value that parses wins.
				if (xmlAttribute.LocalName.Equals(StringTable2.GetString2(2121490050), System.StringComparison.OrdinalIgnoreCase))
				{
					if (!bool.TryParse(xmlAttribute.Value, out var flag))
					{
						continue;
					}
					settings.SetEnabled(flag);
				}
				else
				{
					if (!xmlAttribute.LocalName.Equals(StringTable2.GetString2(2121490162), System.StringComparison.OrdinalIgnoreCase) || !int.TryParse(xmlAttribute.Value, out var number))
					{
						continue;
					}
					settings.SetLimit(number);
				}
			}
		}
		finally
		{
			// The enumerator is disposed only if it implements IDisposable.
			System.IDisposable disposable = enumerator as System.IDisposable;
			disposable?.Dispose();
		}
	}
}
/// <summary>
/// Exposes the page source's value list as a lazily built array of doubles.
/// </summary>
internal sealed class NumberArrayProvider : IValueProvider, INumericArray
{
	private IPageImageSource source;

	private double[] values;

	public NumberArrayProvider(IPageImageSource imageSource)
	{
		source = imageSource;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IPageImageSource GetSource()
	{
		return source;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double[] GetValues()
	{
		// Built once, on the first call where the source has values. Later changes to the source
		// are not seen. While the source list is null this returns null and tries again on the
		// next call.
		if (values == null && source.GetValues() != null)
		{
			values = new double[source.GetValues().GetCount()];
			for (int i = 0; i < source.GetValues().GetCount(); i++)
			{
				IDomNode item = source.GetValues()[i];
				// Entries that are not PdfNumber keep their default of 0.0 in the array, so array
				// positions stay aligned with the source list.
				if (item is PdfNumber)
				{
					values[i] = item.GetBaseUri().ToDouble();
				}
			}
		}
		return values;
	}
}
/// <summary>
/// Wraps a font map keyed by string so it can be passed around as a value.
/// </summary>
internal sealed class FontCacheHolder : ValueBase3
{
	internal readonly ResourceDictionary.Map<string, System.Drawing.Font> FontCache;

	public FontCacheHolder(ResourceDictionary.Map<string, System.Drawing.Font> cache)
	{
		FontCache = cache;
	}
}
/// <summary>
/// Four-component color space that reports itself as ICC-based CMYK. Its Convert methods use the
/// static interpolation, while TransformColors runs the profile transform built from the two
/// streams.
/// </summary>
internal sealed class RasterMarker : ColorSpaceBase
{
	private readonly ProfileTransform transform;

	/// <summary>
	/// Grid of byte RGB triples read by ConvertInterpolated, with 8 cyan, 16 magenta, 16 yellow and
	/// 8 black levels. That makes 16384 rows of three columns.
	/// </summary>
	private static byte[,] lookupTable;

	public RasterMarker(System.IO.Stream sourceProfile, System.IO.Stream targetProfile)
	{
		transform = new ProfileTransform(sourceProfile, targetProfile);
	}

	public void TransformColors(double[] input, double[] output)
	{
		ProfileTransform profileTransform = transform;
		double[] source = input;
		double[] target = output;
		profileTransform.Transform(source, target);
	}

	/// <summary>
	/// Uses the grid, not the profile transform, and scales the output to the 0 to 1 range.
	/// </summary>
	public override void Convert(double[] input, double[] output)
	{
		ConvertInterpolated(input, output, normalize: true);
	}

	public override void Convert(ushort[] input, byte[] output)
	{
		throw new System.NotSupportedException();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ColorSpaceFamily Kind()
	{
		return ColorSpaceFamily.IccBased;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ColorSpaceKind Model()
	{
		return ColorSpaceKind.DeviceCMYK;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int NumberOfComponents()
	{
		return 4;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override IAttributeCollection2 DefaultSettings()
	{
		return new DefaultColorAttributes();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override IDomNode Parent()
	{
		return GetDescriptor();
	}

	/// <summary>
	/// Besides the base check, every component must lie in [0, 1]. A single value such as 1.2
	/// rejects the whole color.
	/// </summary>
	protected override bool IsValid(double[] components)
	{
		if (!base.IsValid(components))
		{
			return false;
		}
		double[] array = components;
		foreach (double component in array)
		{
			if (component < 0.0 || component > 1.0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Sums fixed RGB contributions over the ink combinations. Each combination is weighted by the
	/// product of each ink's amount or its complement, and those weights add up to 1 for inputs in
	/// [0, 1]. Inputs are not clamped. With no ink the paper term is 1 and the result is white (1,
	/// 1, 1). The combination of all four inks has no term and so adds nothing.
	/// </summary>
	internal static void ConvertNeugebauer(double[] cmyk, double[] rgb)
	{
		double cyan = cmyk[0];
		double magenta = cmyk[1];
		double yellow = cmyk[2];
		double black = cmyk[3];
		double noCyan = 1.0 - cyan;
		double noMagenta = 1.0 - magenta;
		double noYellow = 1.0 - yellow;
		double noBlack = 1.0 - black;
		double paper = noCyan * noMagenta * noYellow * noBlack;
		double weight = noCyan * noMagenta * noYellow * black;
		double red = paper + 0.1373 * weight;
		double green = paper + 0.1216 * weight;
		double blue = paper + 0.1255 * weight;
		weight = noCyan * noMagenta * yellow * noBlack;
		red += weight;
		green += 0.949 * weight;
		weight = noCyan * noMagenta * yellow * black;
		red += 0.1098 * weight;
		green += 0.102 * weight;
		weight = noCyan * magenta * noYellow * noBlack;
		red += 0.9255 * weight;
		blue += 0.549 * weight;
		weight = noCyan * magenta * noYellow * black;
		red += 0.1412 * weight;
		weight = noCyan * magenta * yellow * noBlack;
		red += 0.9294 * weight;
		green += 0.1098 * weight;
		blue += 0.1412 * weight;
		weight = noCyan * magenta * yellow * black;
		red += 0.1333 * weight;
		weight = cyan * noMagenta * noYellow * noBlack;
		green += 0.6784 * weight;
		blue += 0.9373 * weight;
		weight = cyan * noMagenta * noYellow * black;
		green += 0.0588 * weight;
		blue += 0.1412 * weight;
		weight = cyan * noMagenta * yellow * noBlack;
		green += 0.651 * weight;
		blue += 0.3137 * weight;
		weight = cyan * noMagenta * yellow * black;
		green += 0.0745 * weight;
		weight = cyan * magenta * noYellow * noBlack;
		red += 0.1804 * weight;
		green += 0.1922 * weight;
		blue += 0.5725 * weight;
		weight = cyan * magenta * noYellow * black;
		blue += 0.0078 * weight;
		weight = cyan * magenta * yellow * noBlack;
		red += 0.2118 * weight;
		green += 0.2119 * weight;
		blue += 0.2235 * weight;
		rgb[0] = red;
		rgb[1] = green;
		rgb[2] = blue;
	}

	/// <summary>
	/// Clamps each component to [0, 1], finds its cell in the grid, and blends the 16 corner
	/// entries of that cell by quadrilinear weights. Results are clamped to 0 to 255 and divided by
	/// 255 when normalize is true.
	/// </summary>
	internal static void ConvertInterpolated(double[] cmyk, double[] rgb, bool normalize)
	{
		double cyan = cmyk[0];
		double magenta = cmyk[1];
		double yellow = cmyk[2];
		double black = cmyk[3];
		cyan = ((cyan < 0.0) ? 0.0 : ((cyan > 1.0) ? 1.0 : cyan));
		magenta = ((magenta < 0.0) ? 0.0 : ((magenta > 1.0) ? 1.0 : magenta));
		yellow = ((yellow < 0.0) ? 0.0 : ((yellow > 1.0) ? 1.0 : yellow));
		black = ((black < 0.0) ? 0.0 : ((black > 1.0) ? 1.0 : black));
		// Cyan and black scale to 0 to 7 and magenta and yellow to 0 to 15. For cyan 0.5, 3.5
		// gives index 3 and fraction 0.5. For magenta 0.5, 7.5 gives index 7 and fraction 0.5.
		int cyanIndex = (int)(cyan * 7.0);
		int magentaIndex = (int)(magenta * 15.0);
		int yellowIndex = (int)(yellow * 15.0);
		int blackIndex = (int)(black * 7.0);
		double cyanFraction = cyan * 7.0 - (double)cyanIndex;
		double magentaFraction = magenta * 15.0 - (double)magentaIndex;
		double yellowFraction = yellow * 15.0 - (double)yellowIndex;
		double blackFraction = black * 7.0 - (double)blackIndex;
		// Row strides follow the grid shape: 2048 = 16 × 16 × 8 per cyan step, 128 = 16 × 8 per
		// magenta step, 8 per yellow step and 1 per black step.
		int baseIndex = cyanIndex * 2048 + magentaIndex * 128 + yellowIndex * 8 + blackIndex;
		// At the top level of an axis, such as cyan 1.0 giving index 7 with fraction 0, the next
		// row is the same row. The corner lookup then stays inside the grid and the weights still
		// add up to 1.
		int cyanNext = ((cyanIndex >= 7) ? baseIndex : (baseIndex + 2048));
		int magentaNext = ((magentaIndex >= 15) ? baseIndex : (baseIndex + 128));
		int yellowNext = ((yellowIndex >= 15) ? baseIndex : (baseIndex + 8));
		int blackNext = ((blackIndex >= 7) ? baseIndex : (baseIndex + 1));
		double red = 0.0;
		double green = 0.0;
		double blue = 0.0;
		// Each bit of i chooses the lower or upper neighbour on one axis: bit 1 for cyan, 2 for
		// magenta, 4 for yellow and 8 for black. An upper neighbour takes the fraction as its
		// weight, and a lower one takes 1 minus the fraction.
		for (int i = 0; i < 16; i++)
		{
			int index = baseIndex;
			double cyanWeight;
			double magentaWeight;
			double yellowWeight;
			double blackWeight;
			if ((i & 1) != 0)
			{
				index += cyanNext - baseIndex;
				cyanWeight = cyanFraction;
			}
			else
			{
				cyanWeight = 1.0 - cyanFraction;
			}
			if ((i & 2) != 0)
			{
				index += magentaNext - baseIndex;
				magentaWeight = magentaFraction;
			}
			else
			{
				magentaWeight = 1.0 - magentaFraction;
			}
			if ((i & 4) != 0)
			{
				index += yellowNext - baseIndex;
				yellowWeight = yellowFraction;
			}
			else
			{
				yellowWeight = 1.0 - yellowFraction;
			}
			if ((i & 8) != 0)
			{
				index += blackNext - baseIndex;
				blackWeight = blackFraction;
			}
			else
			{
				blackWeight = 1.0 - blackFraction;
			}
			double weight = cyanWeight * magentaWeight * yellowWeight * blackWeight;
			red += (double)lookupTable[index, 0] * weight;
			green += (double)lookupTable[index, 1] * weight;
			blue += (double)lookupTable[index, 2] * weight;
		}
		if (red < 0.0)
		{
			red = 0.0;
		}
		if (red > 255.0)
		{
			red = 255.0;
		}
		if (green < 0.0)
		{
			green = 0.0;
		}
		if (green > 255.0)
		{
			green = 255.0;
		}
		if (blue < 0.0)
		{
			blue = 0.0;
		}
		if (blue > 255.0)
		{
			blue = 255.0;
		}
		if (normalize)
		{
			rgb[0] = red / 255.0;
			rgb[1] = green / 255.0;
			rgb[2] = blue / 255.0;
			return;
		}
		rgb[0] = red;
		rgb[1] = green;
		rgb[2] = blue;
	}
}
