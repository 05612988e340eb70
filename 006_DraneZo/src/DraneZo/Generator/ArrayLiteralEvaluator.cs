/*
 * Evaluates a chained expression by evaluating its inner callee, then its children as argument
 * values, and asks the context to build an ArrayObject from the callee's value and those
 * arguments. The child expressions are wrapped once, on the first evaluation, and reused after
 * that. If any child is a spread element, the arguments go through a separate evaluation path.
 */
using System;

namespace DraneZo.Generator
{
	internal sealed class ArrayLiteralEvaluator : ExpressionBase
	{
		private ExpressionBase callee;

		private bool hasSpread;

		private bool initialized;

		private ExpressionBase[] arguments = Array.Empty<ExpressionBase>();

		public ArrayLiteralEvaluator(ChainedExpression expression)
			: base(expression)
		{
		}

		/// <summary>
		/// Wraps the inner node as the callee and each child as an argument, and sets hasSpread if
		/// any child is a spread element. With no children, arguments stays the empty array.
		/// </summary>
		private void Initialize()
		{
			ChainedExpression expression = (ChainedExpression)gsjn;
			callee = ExpressionBase.gsjs(expression.GetInner());
			if (expression.GetChildren().Count <= 0)
			{
				return;
			}
			arguments = new ExpressionBase[expression.GetChildren().Count];
			for (int i = 0; i < arguments.Length; i++)
			{
				ListBackedPropertyHost child = expression.GetChildren()[i];
				arguments[i] = ExpressionBase.gsjs(child);
				hasSpread |= child.__n686925330d459d290ed31a95() == NodeKind5.SpreadElement;
			}
		}

		protected override object EvaluateArrayLiteral(EvaluationContext2 evaluationContext)
		{
			if (!initialized)
			{
				Initialize();
				initialized = true;
			}
			Context6 context = evaluationContext.efcm;
			ScriptValue2 target = callee.__nae9f593968630850d909212d(evaluationContext);
			ScriptValue2[] values;
			// Three cases: no arguments, at least one spread element, or a fixed count that fills
			// a values array of exactly arguments.Length.
			if (arguments.Length == 0)
			{
				values = Array.Empty<ScriptValue2>();
			}
			else if (hasSpread)
			{
				values = ExpressionBase.gska(evaluationContext, arguments);
			}
			else
			{
				values = context.fitb.ctpx(arguments.Length);
				ExpressionBase.gsjz(evaluationContext, arguments, values);
			}
			evaluationContext.efcs(gsjn);
			if (!target.__n713b77182c619127495af260())
			{
				ThrowHelper2.ThrowNotAllowed(context.fiuc(), callee.gsjq() + StringDecoder2.GetString(1579495482));
			}
			ArrayObject result = context.fivz(target, values, target, callee);
			// ctpy receives the values array on every path, including the shared empty array and
			// the one returned by gska.
			context.fitb.ctpy(values);
			return result;
		}
	}
}
