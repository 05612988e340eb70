/*
 * Immutable triple of a bool and two ByteBlock values. The constructor rejects a null for either
 * block with ArgumentNullException, so First and Second never return null. The parameters
 * forEncryption, chipherParameters and iv are stored as isPrimary, first and second.
 */
using System;

internal sealed class RulePair
{
	public RulePair(bool forEncryption, ByteBlock chipherParameters, ByteBlock iv)
	{
		bool flag = chipherParameters == null;
		if (flag)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580706884));
		}
		bool flag2 = iv == null;
		if (flag2)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580706906));
		}
		this.isPrimary = forEncryption;
		this.first = chipherParameters;
		this.second = iv;
	}

	public bool IsPrimary()
	{
		RulePair @this = this;
		bool result;
		for (;;)
		{
			result = @this.isPrimary;
			break;
		}
		return result;
	}

	public ByteBlock First()
	{
		RulePair @this = this;
		ByteBlock result;
		for (;;)
		{
			result = @this.first;
			break;
		}
		return result;
	}

	public ByteBlock Second()
	{
		RulePair @this = this;
		ByteBlock result;
		for (;;)
		{
			result = @this.second;
			break;
		}
		return result;
	}

	private readonly bool isPrimary;

	private readonly ByteBlock first;

	private readonly ByteBlock second;
}
