internal static class CssCharacters
{
	internal static bool IsValidEscape(char first, char second)
	{
		if (first != '\\')
		{
			return false;
		}
		if (CharClassifier.IsNewlineOrFormFeed(second) || second == '\uffff')
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Looks ahead up to three characters; a leading '-' defers the decision to the next one or
	/// two.
	/// </summary>
	internal static bool IsEscapeOrIdentStart(char first, char second, char third)
	{
		if (first == '-')
		{
			return CharClassifier.IsNameStart(second) || second == '-' || CssCharacters.IsValidEscape(second, third);
		}
		if (CharClassifier.IsNameStart(first))
		{
			return true;
		}
		if (CssCharacters.IsValidEscape(first, second))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sign then digit or sign then '.digit' starts a number; "+.5" passes, "+." does not.
	/// </summary>
	internal static bool IsNumericStart(char first, char second, char third)
	{
		if (first == '+' || first == '-')
		{
			return CharClassifier.IsDigit(second) || (second == '.' && CharClassifier.IsDigit(third));
		}
		if (first == '.')
		{
			return CharClassifier.IsDigit(second);
		}
		return CharClassifier.IsDigit(first);
	}
}
