using System;

[Serializable]
internal sealed class DefaultTypesCommand : ThreadScopedHandlers
{
	private bool initialized = false;

	public DefaultTypesCommand()
	{
		if (!initialized)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// Gets the command name.
	/// </summary>
	/// <returns>command name.</returns>
	public override string GetCommandName()
	{
		return StringTable5.Lookup(-844778006);
	}

	/// <summary>
	/// Declares a single IntegerValue argument for this command.
	/// </summary>
	private void InitializeArgumentTypes()
	{
		this.coxn = new Type[] { typeof(IntegerValue) };
	}

	/// <summary>
	/// Performs the command.
	/// </summary>
	/// <param name="stack">evaluation stack.</param>
	/// <returns>always true.</returns>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		IntegerValue count = stack.PeekAsIntValue();
		// A negative count reports an error and pushes nothing; zero is accepted. The method
		// returns true in both cases.
		if (count.GetInt() < 0)
			DocumentItem.ReportError(stack, new DisplayNameProvider());
		else
			stack.Push(new ArrayNode(count.GetInt(), stack.IsBusy()));
		return true;
	}
}
