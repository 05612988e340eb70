/// <summary>
/// Action whose Accept sets the context's line width to 1, flushes the context, then resets its
/// blend, in that order. ParseArgument ignores its text and returns 0.
/// </summary>
internal sealed class ResetAction : NumberFormatterBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.DecodeString(1580565802);
	}

	public override int ParseArgument(string text)
	{
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.SetLineWidth(1);
		context.Flush();
		
		context.GetBlend().Reset();
	}

	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.DecodeString(1580565802);
	}
}
