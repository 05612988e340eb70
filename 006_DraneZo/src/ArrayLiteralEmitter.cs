/*
 * Evaluates array-like literal nodes in a script engine. Prepare builds one evaluator per element
 * and notes whether a spread appears. When every element is a literal, it evaluates them once and
 * caches the values. EvaluateElements serves that cache, a spread-aware evaluation or a buffer
 * filled in place, and BuildArray and CreateArgument pass the result to array construction or to a
 * call on the current frame's callee.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

internal sealed class ArrayLiteralEmitter : Evaluator
{
	private void Prepare(PageContext2 context)
	{
		TemplateNode template = (TemplateNode)this.Node;
		NodeList<AstNode> elements = template.GetElements();
		this.headEvaluator = Evaluator.Create(template.GetHead());
		ArrayLiteralEmitter.ArrayState state = new ArrayLiteralEmitter.ArrayState();
		state.elements = new Evaluator[elements.Count()];
		// Stays true only while every element is a literal; an empty list also counts, which
		// yields a cached empty result.
		bool flag = true;
		for (int i = 0; i < elements.Count(); i++)
		{
			AstNode element = elements[i];
			state.elements[i] = Evaluator.Create(element);
			flag &= (element.GetKind() == NodeKind2.Literal);
			this.hasSpread |= ArrayLiteralEmitter.IsSpread(element);
			// Only direct children of a composite element are checked for spreads, not deeper
			// descendants.
			CompositeNode composite = element as CompositeNode;
			if (composite != null)
			{
				NodeList<AstNode> children = composite.GetChildren();
				for (int j = 0; j < children.Count(); j++)
				{
					this.hasSpread |= ArrayLiteralEmitter.IsSpread(children[j]);
				}
			}
		}
		if (flag)
		{
			this.isConstant = true;
			Value2[] values = new Value2[0];
			if (state.elements.Length > 0)
			{
				values = new Value2[state.elements.Length];
				Evaluator.EvaluateInto(context, state.elements, values);
			}
			state.values = values;
		}
		this.state = state;
	}

	private static bool IsSpread(Expression4 expression)
	{
		if (expression == null)
		{
			return false;
		}
		CompileInput input = expression as CompileInput;
		// A spread is either the node itself or a CompileInput wrapping a SpreadElement; null
		// never counts.
		bool innerSpread = input != null && input.GetExpression().GetKind() == NodeKind2.SpreadElement;
		return expression.GetKind() == NodeKind2.SpreadElement | innerSpread;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void ReportNotIterable(EvalOptions options, object value, ExecutionContext context)
	{
		object obj;
		if (options == null)
		{
			obj = value;
		}
		else
		{
			// The name from options is used when present; a null name falls back to the value.
			obj = (options.GetName() ?? value);
		}
		object obj2 = obj;
		string message = string.Format(StringTable5.Lookup(-843795532), obj2);
		Diagnostics2.ThrowTypeError(context.GetRealm(), message);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void ReportNotFunction(EvalOptions options, object value, ExecutionContext context)
	{
		string message;
		if (options != null)
		{
			message = string.Format(StringTable5.Lookup(-843793336), options.GetName());
		}
		else
		{
			// Without options, a null value adds an empty string, so the message is just the fixed
			// suffix.
			message = ((value != null) ? value.ToString() : null) + StringTable5.Lookup(-844386422);
		}
		Diagnostics2.ThrowTypeError(context.GetRealm(), message);
	}

	private Value2 BuildArray(PageContext2 context, Value2 target, ExecutionContext executionContext, EvalOptions options)
	{
		Value2[] array = this.EvaluateElements(context);
		// An empty element list returns Undefined before the target is cast or the scope is
		// released.
		if (array.Length == 0)
		{
			return Value2.Undefined;
		}
		ArrayValue arrayValue = (ArrayValue)target;
		// Only the first evaluated element is passed to Construct; the last flag is true when the
		// node is not a writable target.
		Value2 first = array[0];
		bool flag = ConfigFlags.IsStrict();
		ConverterContext converter = arrayValue.Converter;
		bool flag2 = !ResolutionHelpers.IsWritableTarget<AstNode>(this.Node);
		Value2 result = arrayValue.Construct(first, converter, flag, flag2);
		executionContext.Scopes.Release(options);
		return result;
	}

	private ArgumentNode CreateArgument(PageContext2 context)
	{
		ExecutionContext executionContext = context.document;
		CallFrame frame = (CallFrame)executionContext.GetFrames().Peek();
		Value2 thisValue = executionContext.GetThis(frame);
		ArgumentNode callee = ArrayLiteralEmitter.GetCallee(frame);
		// The callee must exist and report ShouldSkip; otherwise a TypeError is raised.
		if (callee == null || !callee.ShouldSkip())
		{
			Diagnostics2.ThrowTypeError(executionContext.GetRealm(), StringTable5.Lookup(-843793401));
		}
		// The Raw node selects template-string evaluation; every other node evaluates its
		// elements.
		Value2[] array = object.ReferenceEquals(this.Node, Expression3.Raw) ? this.EvaluateTemplateStrings(context) : this.EvaluateElements(context);
		ArgumentNode argument = ((IMatcher2)callee).Invoke(array, thisValue);
		// The top frame is read again after Invoke, and the argument is attached to that frame and
		// bound to its callee.
		CallFrame currentFrame = (CallFrame)executionContext.GetFrames().Peek();
		currentFrame.SetArgument(argument);
		ActionBase4 action = currentFrame.Callee;
		argument.SetInvocation((Invocation2)action);
		return argument;
	}

	private static ArgumentNode GetCallee(CallFrame frame)
	{
		return frame.Callee.GetTarget();
	}

	private static bool CanInline(TemplateNode template)
	{
		return false;
	}

	private Value2[] EvaluateElements(PageContext2 context)
	{
		ArrayLiteralEmitter.ArrayState state = this.state;
		Value2[] result = new Value2[0];
		// The constant path returns the same cached array on every call.
		if (this.isConstant)
		{
			result = state.values;
		}
		else if (state.elements.Length > 0)
		{
			if (this.hasSpread)
			{
				// Spreads go through EvaluateSpread; otherwise a document buffer with one slot per
				// element is allocated and filled in place.
				result = Evaluator.EvaluateSpread(context, state.elements);
			}
			else
			{
				result = context.document.Buffers.Allocate(state.elements.Length);
				Evaluator.EvaluateInto(context, state.elements, result);
			}
		}
		return result;
	}

	private Value2[] EvaluateTemplateStrings(PageContext2 context)
	{
		// The first element must be a LiteralEvaluator whose expression evaluates to an
		// ElementCollection3; each of its GetLength() slots is copied in index order.
		ElementCollection3 collection = (ElementCollection3)((LiteralEvaluator)this.state.elements[0]).Expression.Evaluate(context);
		uint count = collection.GetLength();
		System.Collections.Generic.List<Value2> list = new System.Collections.Generic.List<Value2>((int)count);
		for (uint i = 0u; i < count; i += 1u)
		{
			Value2 item;
			collection.TryGet(i, out item);
			list.Add(item);
		}
		return list.ToArray();
	}

	private ArrayLiteralEmitter.ArrayState state;

	private bool isConstant;

	private Evaluator headEvaluator;

	private bool hasSpread;

	private bool isPrepared;

	private sealed class ArrayState
	{
		internal Evaluator[] elements = new Evaluator[0];

		internal Value2[] values = new Value2[0];
	}
}
