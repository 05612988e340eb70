/*
 * Provides one shared, stateless element that reports not hidden, not reserved and zero weight,
 * and whose Visit does nothing. GetInstance always returns that same static instance.
 */
using System.Runtime.CompilerServices;

internal sealed class EmptySingleton : LayoutElement, IFlagReader
{
	private static readonly EmptySingleton instance = new EmptySingleton();

	public static EmptySingleton GetInstance()
	{
		return EmptySingleton.instance;
	}

	[SpecialName]
	public bool IsHidden()
	{
		return false;
	}

	[SpecialName]
	public bool IsReserved()
	{
		return false;
	}

	public float GetWeight()
	{
		return 0f;
	}

	public override void Visit(mdh visitor)
	{
	}
}
