/// <summary>
/// Looks up per-kind integers in four static tables, each indexed by the numeric value of a
/// BrushRef, so a kind whose value is past a table's end throws IndexOutOfRangeException. Two
/// mappers turn an int code into a kind: MapToKindA takes 0, 1, 2 to Text, Script, ScriptScript,
/// MapToKindB takes 1, 2, 3 to ScriptScript, Text, Script, and both return Default for anything
/// else.
/// </summary>
internal sealed class CodeTables
{
	private static int[] shifts;

	private static int[] lengths;

	private static int[] offsets;

	private static int[] distances;

	public static int GetShift(BrushRef kind)
	{
		int[] ret = shifts;
		BrushRef index = kind;
		return ret[(int)index];
	}

	public static int GetLength(BrushRef kind)
	{
		int[] ret = lengths;
		BrushRef index = kind;
		return ret[(int)index];
	}

	public static int GetOffset(BrushRef kind)
	{
		int[] ret = offsets;
		BrushRef index = kind;
		return ret[(int)index];
	}

	public static int GetDistance(BrushRef kind)
	{
		int[] ret = distances;
		BrushRef index = kind;
		return ret[(int)index];
	}

	public static BrushRef MapToKindA(int value)
	{
		int val = value;
		switch (val)
		{
		default:
			return BrushRef.Default;
		case 0:
			return BrushRef.Text;
		case 1:
			return BrushRef.Script;
		case 2:
			return BrushRef.ScriptScript;
		}
	}

	public static BrushRef MapToKindB(int value)
	{
		int val = value;
		switch (val)
		{
		default:
			return BrushRef.Default;
		case 1:
			return BrushRef.ScriptScript;
		case 2:
			return BrushRef.Text;
		case 3:
			return BrushRef.Script;
		}
	}
}
