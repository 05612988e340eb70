/// <summary>
/// Maps state 0 and state 1 to fixed names and any other value to a third name; IsValidState
/// accepts only 0 and 1.
/// </summary>
internal abstract class SwitchStateHelper
{
	public static string GetStateName(short state)
	{
		switch (state)
		{
			case 0:
				return StringTable.xjd(-301647216);
			case 1:
				return StringTable.xjd(-301647107);
			default:
				return StringTable.xjd(-301438206);
		}
	}

	public static string GetStateLabel(short state)
	{
		return GetStateName(state) + StringTable.xjd(-301355190) + state.ToString() + StringTable.xjd(-301355198);
	}

	public static bool IsValidState(short state)
	{
		return state >= 0 && state <= 1;
	}
}
