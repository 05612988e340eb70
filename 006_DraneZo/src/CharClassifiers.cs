/// <summary>
/// Tests characters for digits and for a decimal point or closing parenthesis, using instance
/// methods on one shared CharPredicates object, with static Func&lt;char, bool&gt; fields of the
/// matching shape beside them.
/// </summary>
internal sealed class CharClassifiers : ycu {
	[global::System.Serializable]
	private sealed class CharPredicates
	{
		public static readonly global::CharClassifiers.CharPredicates Instance = new global::CharClassifiers.CharPredicates();

		public static global::System.Func<char, bool> DigitTest;

		public static global::System.Func<char, bool> DigitOrDotTest;

		public static global::System.Func<char, bool> CloseTest;

		internal bool IsDigitChar(char value)
		{
			// The range is inclusive, so '0' and '9' pass and only ASCII digits count.
			if (value >= '0' && value <= '9')
			{
				return true;
			}
			return false;
		}

		internal bool IsDigitCharAlt(char value)
		{
			if (value >= '0' && value <= '9')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only for '.' or ')', and false for digits too.
		/// </summary>
		internal bool IsDecimalPointOrCloseParen(char value)
		{
			if (value == '.')
			{
				return true;
			}
			return value == ')';
		}
	}
}
