using System;

/// <summary>
/// Takes no operands and always pushes the constant true.
/// </summary>
[Serializable]
internal sealed class BoolCommand : ItemCatalog2
{
	/// <summary>
	/// Gets the command name.
	/// </summary>
	/// <returns>command name.</returns>
	public override string GetCommandName()
	{
		return StringTable5.Lookup(-844711448);
	}

	/// <summary>
	/// Performs the command.
	/// </summary>
	/// <param name="stack">evaluation stack.</param>
	/// <returns>always true.</returns>
	public override bool Apply(EvalStack stack)
	{
		stack.Push(true);
		return true;
	}
}
