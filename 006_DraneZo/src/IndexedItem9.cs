/// <summary>
/// Reads a reference number from between a two-character prefix and a trailing character. Accept
/// stores that number as the context's blend alpha, which GridPosition2.ApplyTo later uses when
/// scaling.
/// </summary>
internal sealed class IndexedItem9 : NumberFormatterBase
{
	private int referenceNumber;

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197348);
	}

	public int GetIndex()
	{
		return referenceNumber;
	}

	public void SetIndex(int value)
	{
		referenceNumber = value;
	}

	public override int ParseToken(string token)
	{
		// For a token of length 6 such as "ab123c", this takes 3 characters from index 2, giving
		// "123".
		string s = token.Substring(2, token.Length - 1 - 2);
		referenceNumber = int.Parse(s);
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.GetBlend().SetAlpha(referenceNumber);
	}

	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197374).Replace(StringDecoder2.GetString(1580711850), referenceNumber.ToString());
	}
}
