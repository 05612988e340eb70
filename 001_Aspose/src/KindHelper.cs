/// <summary>
/// Maps a short kind code to display text: 1 and 2 each get their own name and any other value a
/// shared default. KindLabel wraps the number in two fixed strings after the name, and IsKnownKind
/// accepts only 1 and 2.
/// </summary>
internal abstract class KindHelper
{
	protected KindHelper()
	{
	}

	public static string KindName(short kind)
	{
		return kind switch
		{
			1 => StringTable.GetString(-301652486), 
			2 => StringTable.GetString(-301652505), 
			_ => StringTable.GetString(-301438206), 
		};
	}

	public static string KindLabel(short kind)
	{
		return KindName(kind) + StringTable.GetString(-301355190) + kind + StringTable.GetString(-301355198);
	}

	public static bool IsKnownKind(short kind)
	{
		if (kind >= 1)
		{
			return kind <= 2;
		}
		return false;
	}
}
