/// <summary>
/// Checks whether the text written since a scope began consists only of whitespace,
/// inside an ancestor that carries one of the given flags.
/// </summary>
/// <seealso cref="BoolExpression{T}" />
internal sealed class TrailingWhitespaceRule : BoolExpression<ScopeContext2>
{
	/// <summary>
	/// The flags of which at least one the nearest non-inline ancestor must carry.
	/// </summary>
	private readonly NodeFlags[] allowedFlags;

	/// <summary>
	/// Initializes a new <see cref="TrailingWhitespaceRule"/> instance.
	/// </summary>
	/// <param name="flags">The flags to accept.</param>
	public TrailingWhitespaceRule(params NodeFlags[] flags)
	{
		this.allowedFlags = flags;
	}

	/// <summary>
	/// Evaluates the rule for the specified scope.
	/// </summary>
	/// <param name="scope">The scope to evaluate.</param>
	/// <returns><see langword="true"/> if the ancestor matches and only spaces and line breaks follow the scope start; otherwise, <see langword="false"/>.</returns>
	public override bool Evaluate222(ScopeContext2 scope)
	{
		// Skips inline ancestors.
		while (scope.GetPreviousScope() != null &&
			(scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline)
		{
			scope = scope.GetPreviousScope();
		}

		if (scope.GetPreviousScope() == null)
		{
			return false;
		}

		// Reason: Detects whether the ancestor is listed as a supported type.
		bool bAllowedList = false;
		foreach (NodeFlags mAllowedType in allowedFlags)
		{
			if ((scope.GetPreviousScope().GetResolver().GetFlags() & mAllowedType) == mAllowedType)
			{
				bAllowedList = true;
				break;
			}
		}

		if (!bAllowedList)
		{
			return false;
		}

		// Note: Only spaces and line breaks count as trivial content.
		string sRemainText = scope.GetEnvironment().GetBuffer().ToString(scope.GetStartOffset(), scope.GetEnvironment().GetBuffer().Length - scope.GetStartOffset());
		for (int i = sRemainText.Length - 1; i >= 0; i--)
		{
			if (sRemainText[i] != ' ' && sRemainText[i] != '\n' && sRemainText[i] != '\r')
			{
				return false;
			}
		}

		return true;
	}
}
