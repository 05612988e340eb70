/*
 * Evaluates a sequence node by running its child expressions in order and returning the last
 * result, or ScriptValue2.dpwy when there are none. The child evaluators are built once, on the
 * first Evaluate.
 */
namespace DraneZo.Implicit
{
	internal sealed class CompositeEvaluator : ExpressionBase
	{
		private ExpressionBase[] evaluators = new ExpressionBase[0];

		private bool initialized;

		public CompositeEvaluator(SequenceExpressionNode node)
			: base(node)
		{
		}

		private void BuildEvaluators()
		{
			ReadOnlyArray<ListBackedPropertyHost> expressions = ((SequenceExpressionNode)gsjn).GetExpressions();
			ExpressionBase[] array = new ExpressionBase[expressions.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = ExpressionBase.gsjs(expressions[i]);
			}
			evaluators = array;
		}

		protected override object Evaluate(EvaluationContext2 context)
		{
			if (!initialized)
			{
				BuildEvaluators();
				initialized = true;
			}
			ScriptValue2 val = ScriptValue2.dpwy;
			ExpressionBase[] array = evaluators;
			foreach (ExpressionBase evaluator in array)
			{
				// Every child runs, but only the last value is kept.
				val = evaluator.__nae9f593968630850d909212d(context);
			}
			return val;
		}
	}
}
