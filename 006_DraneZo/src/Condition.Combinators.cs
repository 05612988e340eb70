/// <summary>
/// A condition that can be evaluated for a value.
/// </summary>
/// <typeparam name="T0">The type of the value.</typeparam>
internal abstract partial class Condition<T0>
{
	private sealed class NotCondition<T1> : Condition<T1>
	{
		private readonly Condition<T1> inner;

		public override bool Evaluate(T1 obj)
		{
			// The inner result is negated, and the text form wraps the inner condition in
			// parentheses.
			return !this.inner.Evaluate(obj);
		}

		/// <summary>
		/// Converts the condition to its string representation.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringResources.GetString(-1076166072));
			stringBuilder.Append(inner);
			stringBuilder.Append(')');
			return stringBuilder.ToString();
		}
	}

	private sealed class AndCondition<T1> : Condition<T1>
	{
		private readonly Condition<T1> first;
		private readonly Condition<T1> second;

		/// <summary>
		/// Initializes a new instance of the <see cref="AndCondition{T1}"/> class.
		/// </summary>
		internal AndCondition(Condition<T1> a, Condition<T1> b)
		{
			first = a;
			second = b;
		}

		public override bool Evaluate(T1 a)
		{
			// The second condition is evaluated only when the first one returns false.
			if (first.Evaluate(a))
			{
				return true;
			}
			return second.Evaluate(a);
		}

		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(first);
			stringBuilder.Append(StringResources.GetString(-1076166031));
			stringBuilder.Append(second);
			return stringBuilder.ToString();
		}
	}

	private sealed class OrCondition<T1> : Condition<T1>
	{
		private readonly Condition<T1> first;
		private readonly Condition<T1> second;

		/// <summary>
		/// Initializes a new instance of the <see cref="OrCondition{T1}"/> class.
		/// </summary>
		public OrCondition(Condition<T1> a, Condition<T1> b)
		{
			first = a;
			second = b;
		}

		public override bool Evaluate(T1 a)
		{
			// The second condition is evaluated only when the first one returns true.
			if (!first.Evaluate(a))
			{
				return false;
			}
			return second.Evaluate(a);
		}

		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(first);
			stringBuilder.Append(StringResources.GetString(-1076166075));
			stringBuilder.Append(second);
			return stringBuilder.ToString();
		}
	}
}
