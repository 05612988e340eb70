/*
 * Abstract expression node whose nested DefaultEvaluator gives fixed answers to the branch hooks:
 * vmethod_3 always returns true, vmethod_5 does nothing, and the two integer hooks pass the work
 * to the object returned by method_2, with vmethod_2 forwarding the context.
 */
using ns45;

namespace Evaluation
{
	internal abstract class Evaluator : ExpressionNode
	{
		public abstract class DefaultEvaluator : ExpressionNode.ExpressionBranch
		{
			protected override void vmethod_5()
			{
			}


			internal override int vmethod_4()
			{
				return method_2().method_1();
			}

			internal override bool vmethod_3()
			{
				return true;
			}

			internal override int vmethod_2(ExpressionContext context)
			{
				return method_2().method_20(context);
			}
		}
	}
}
