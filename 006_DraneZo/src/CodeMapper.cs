/*
 * Maps a CodeKind to four small integers through parallel lookup tables indexed by the kind's
 * integer value. It also turns a plain or a shifted position back into a CodeKind, giving None for
 * any position not matched.
 */
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;

internal sealed class CodeMapper {
	/// <summary>
	/// All four tables are read at the same index, so a kind whose value is 2 yields 2, 1, 128 and
	/// 0 from the four mappers.
	/// </summary>
	private static int[] primaryValues = new int[4] { 0, 1, 2, 4 };

	private static int[] secondaryValues = new int[4] { 0, 1, 1, 2 };

	private static int[] tertiaryValues = new int[4] { 8, 32, 128, 0 };

	private static int[] quaternaryValues = new int[4] { 1, 1, 0, 2 };

	public static int MapPrimary(CodeKind a) {
		return primaryValues[(int)a];
	}

	public static int MapSecondary(CodeKind a) {
		return secondaryValues[(int)a];
	}

	public static int MapTertiary(CodeKind a) {
		return tertiaryValues[(int)a];
	}

	public static int MapQuaternary(CodeKind a) {
		return quaternaryValues[(int)a];
	}

	public static CodeKind FromIndex(int a) {
		switch (a) {
			case 0:
				return CodeKind.First;
			case 1:
				return CodeKind.Second;
			case 2:
				return CodeKind.Third;
		}

		return CodeKind.None;
	}

	/// <summary>
	/// Positions are shifted by one against FromIndex: 1 gives Third, 2 gives First, 3 gives
	/// Second, and 0 falls through to None.
	/// </summary>
	public static CodeKind FromRotatedIndex(int a) {
		switch (a) {
			case 1:
				return CodeKind.Third;
			case 2:
				return CodeKind.First;
			case 3:
				return CodeKind.Second;
		}

		return CodeKind.None;
	}
}
