/// <summary>
/// Holds a static flag that starts false and stays true once Enable is called; GetLabel returns a
/// string-table entry.
/// </summary>
internal sealed class ConfigState
{
	#region Поля.

	private static bool enabled;

	#endregion

	#region Методы.

	public static string GetLabel()
	{
		return StringTable2.GetString2(2121781021);
	}

	internal static void Enable()
	{
		enabled = true;
	}
	internal static bool IsEnabled()
	{
		return enabled;
	}
	#endregion
}
