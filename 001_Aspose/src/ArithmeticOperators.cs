/// <summary>
/// Maps each IEasingFunctions member to one arithmetic operator on its two operands, division
/// included, where a zero right operand gives infinity or NaN instead of throwing.
/// </summary>
internal sealed class ArithmeticOperators : IEasingFunctions
	{
		// Fields
		internal static readonly ArithmeticOperators Instance = new ArithmeticOperators();

		// Constructors
		public ArithmeticOperators()
		{
		}

		// Methods
		public double Linear(double left, double right)
		{
			return left + right;
		}

		public double EaseIn(double left, double right)
		{
			return left - right;
		}

		public double EaseOut(double left, double right)
		{
			return left * right;
		}

		public double EaseInOut(double left, double right)
		{
			return left / right;
		}
	}
