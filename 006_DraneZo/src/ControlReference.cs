/// <summary>
/// A keyword cell element that carries either an integer argument or an AssignmentSource argument,
/// depending on the constructor used; equality adds both arguments to the base comparison.
/// </summary>
internal class ControlReference : CellValue2
{
	private int argumentValue;

	private AssignmentSource argumentData;

	protected ControlReference(ElementKind4 kind, TokenKind3 token, int value)
		: base(kind, token)
	{
		argumentValue = value;
	}

	internal ControlReference(TokenKind3 token, int value)
		: base(ElementKind4.KEYWORD, token)
	{
		argumentValue = value;
	}

	internal ControlReference(TokenKind3 token, AssignmentSource data)
		: base(ElementKind4.KEYWORD, token)
	{
		argumentData = data;
	}

	internal ControlReference(TokenKind3 token, byte flags, int value)
		: base(ElementKind4.KEYWORD, token, flags)
	{
		argumentValue = value;
	}

	/// <summary>
	/// Shared placeholder element with an unknown token, zero flags and argument -1.
	/// </summary>
	internal static readonly ControlReference Empty = new ControlReference(TokenKind3.Unknown, 0, -1);

	internal int GetArgumentValue()
	{
		return argumentValue;
	}

	internal void SetArgumentValue(int value)
	{
		argumentValue = value;
	}

	internal AssignmentSource GetArgumentData()
	{
		return argumentData;
	}

	internal void SetArgumentData(AssignmentSource data)
	{
		argumentData = data;
	}

	/// <summary>
	/// Resetting has nothing to clear here.
	/// </summary>
	internal override void OnReset()
	{
	}

	/// <summary>
	/// True only when the base check passes, other is a ControlReference, the integer arguments
	/// match and the data arguments compare equal with ==.
	/// </summary>
	internal override bool IsEqualTo(CellValue2 other, bool deep = true)
	{
		if (!base.IsEqualTo(other, deep))
		{
			return false;
		}
		if (other is ControlReference reference)
		{
			if (argumentValue == reference.argumentValue)
			{
				return argumentData == reference.argumentData;
			}
			return false;
		}
		return false;
	}
}
