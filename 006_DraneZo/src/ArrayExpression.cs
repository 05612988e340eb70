/*
 * Evaluates an array literal into a new array value. OnInitialize turns each child node into an
 * evaluator once and notes whether any child is a spread. Evaluate then walks those evaluators
 * with a running write position: it writes plain items, skips holes, and expands spreads either by
 * a bulk copy from an array source or through SpreadElementFiller.
 */
using System;

internal sealed class ArrayExpression : pjo
{
	private sealed class SpreadElementFiller : abaw
	{
		private readonly tfu target;

		internal long Index;

		internal uint Count;

		public SpreadElementFiller(hwe scope, tfu target, nzp iterator, long startIndex)
			: base(scope, iterator, 0)
		{
			this.target = target;
			// Starts one below the first slot because AppendValue increments before writing. For
			// example, startIndex 2 with three produced values writes slots 2, 3 and 4 and leaves
			// Count at 3.
			Index = startIndex - 1;
		}

		protected override void AppendValue(OperandSource[] arguments, OperandSource value)
		{
			Index++;
			Count++;
			target.fdjp((uint)Index, value, false);
		}
	}

	private bool hasSpread;

	private pjo[] elements = new pjo[0];

	public ArrayExpression(mis node)
		: base(node)
	{
		edqk = false;
	}

	protected override void OnInitialize(EvalContext context)
	{
		_ = context.bcox;
		mis obj = (mis)edql;
		elements = new pjo[obj.dirv().__nb8fae1d2a6da3d32fc38451e()];
		for (int i = 0; i < elements.Length; i++)
		{
			Expression expression = obj.dirv()[i];
			if (expression != null)
			{
				pjo element = pjo.edqp(expression);
				elements[i] = element;
				// Any single spread child switches Evaluate to the path where the length is
				// unknown up front.
				hasSpread |= expression.__n76a18a7252b75bf9e339541e() == NodeType.SpreadElement;
			}
		}
		edqk = true;
	}

	protected override object Evaluate(EvalContext context)
	{
		uint index = 0u;
		hwe scope = context.bcox;
		// Without spreads the final length is known up front. With spreads it starts at 0 and is
		// set from the write position at the end.
		tfu result = scope.cjgh().aort().azql().exuy(hasSpread ? 0u : ((uint)elements.Length), null);
		foreach (pjo element in elements)
		{
			if (element == null)
			{
				// Advancing without writing leaves a hole. Trailing holes still count, because the
				// final length comes from index or elements.Length.
				index++;
				continue;
			}
			if (hasSpread && element is utk)
			{
				OperandSource spreadValue;
				nzp iterator;
				((utk)element).flzy(context, out spreadValue, out iterator);
				tfu sourceArray = spreadValue as tfu;
				if (sourceArray != null)
				{
					uint length = sourceArray.fdjk();
					uint newLength = index + length;
					result.fdka(newLength);
					result.fdkg(sourceArray, 0u, index, length);
					index += length;
					result.fdjr(newLength);
					continue;
				}
				SpreadElementFiller filler = new SpreadElementFiller(scope, result, iterator, index);
				filler.gvvx();
				index += filler.Count;
			}
			else
			{
				OperandSource item = element.__n4c1d6aede4ea4afbe74f034e(context);
				uint position = index++;
				result.fdjp(position, item, false);
			}
		}
		if (hasSpread)
		{
			result.fdjr(index);
		}
		return result;
	}
}
