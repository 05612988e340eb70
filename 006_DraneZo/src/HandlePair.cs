/*
 * Holds two BlockValue handles read from a parse context. Create calls the private constructor,
 * which fills both handles from context entries 313 and 314.
 */
#nullable enable

internal sealed class HandlePair
{
	private BlockValue firstHandle;

	private BlockValue secondHandle;

	private HandlePair(ParseContext context)
	{
		SetFirstHandle(context.GetEntry(313).ToBlockValue());
		SetSecondHandle(context.GetEntry(314).ToBlockValue());
	}

	internal BlockValue GetFirstHandle()
	{
		HandlePair pair = this;
		
		BlockValue result = pair.firstHandle;
		return result;
	}

	/// <summary>
	/// The setters stay internal, so callers inside the assembly can replace either handle after
	/// construction.
	/// </summary>
	internal void SetFirstHandle(BlockValue value)
	{
		firstHandle = value;
	}

	internal BlockValue GetSecondHandle()
	{
		HandlePair pair = this;
		
		BlockValue result = pair.secondHandle;
		return result;
	}

	internal void SetSecondHandle(BlockValue value)
	{
		secondHandle = value;
	}

	public static HandlePair Create(ParseContext context)
	{
		ParseContext source = context;
		
		HandlePair result = new HandlePair(source);
		return result;
	}
}
