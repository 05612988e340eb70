/*
 * Scores a scope by parsing three stored expressions against it and passing the three numbers, in
 * x, y, z order, to the interpolator's ScaleAndDivide2.
 */
using System;

internal sealed class ExpressionFormula : IScorer
{
		private readonly IInterpolator interpolator;

		private readonly string xExpression;

		private readonly string yExpression;

		private readonly string zExpression;

		public ExpressionFormula(string[] arguments, IInterpolator interpolator)
		{
			// Only positions 1 to 3 are read, so at least four entries are needed; with fewer, it
			// throws before any field is set.
			if (arguments.Length < 4)
			{
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844392882), StringTable5.Lookup(-844393053));
			}
			this.xExpression = arguments[1];
			this.yExpression = arguments[2];
			this.zExpression = arguments[3];
			this.interpolator = interpolator;
		}

		public double Score(EvalScope scope)
		{
			double x = NumberParser2.ParseNumber(this.GetXExpression(), scope);
			double y = NumberParser2.ParseNumber(this.GetYExpression(), scope);
			double z = NumberParser2.ParseNumber(this.GetZExpression(), scope);
			return this.interpolator.ScaleAndDivide2(x, y, z);
		}

		public string GetXExpression()
		{
			return this.xExpression;
		}

		public string GetYExpression()
		{
			return this.yExpression;
		}

		public string GetZExpression()
		{
			return this.zExpression;
		}
}
