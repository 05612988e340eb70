/// <summary>
/// Captures a cell's border as one style key per edge plus two diagonal flags, so that borders can
/// be built once and compared. Create reads the left, top, right and bottom keys from the cell's
/// border table, optional start and end keys from items returned by cell.Validation, and a diagonal
/// code. That code sets the flags and picks which diagonal key to read. AreEqual compares every key
/// and both flags, and ApplyStyleKey pushes a key's text colour and flags onto a BorderFormat.
/// </summary>
internal sealed class CellBorderSettings
{
	internal int index;
	internal StyleKey leftEdge;
	internal StyleKey topEdge;
	internal StyleKey rightEdge;
	internal StyleKey bottomEdge;
	internal StyleKey diagonalEdge;
	internal StyleKey startEdge;
	internal StyleKey endEdge;
	internal bool hasDiagonalUp;
	internal bool hasDiagonalDown;

	public CellBorderSettings()
	{
	}

	private void ApplyStyleKey(StyleKey key, BorderFormat format)
	{
		// The colour is replaced only when the key has non-empty text, while the flags are applied
		// in every case.
		if (key.text != null && key.text.Length > 0)
		{
			format.Color = NumberFormatter.niz(key.text);
		}
		format.colorSettings.nxe(key.flags);
	}

	internal static CellBorderSettings Create(Cell2 cell)
	{
		CellBorderSettings settings = new CellBorderSettings();
		settings.leftEdge = StyleKey.FromTable(cell, BorderIndex.Left);
		settings.topEdge = StyleKey.FromTable(cell, BorderIndex.Top);
		settings.rightEdge = StyleKey.FromTable(cell, BorderIndex.Right);
		settings.bottomEdge = StyleKey.FromTable(cell, BorderIndex.Bottom);
		if (cell.Validation.nqm() != null)
		{
			settings.startEdge = StyleKey.FromItem(cell.Validation.nqm());
		}
		if (cell.Validation.fed() != null)
		{
			settings.endEdge = StyleKey.FromItem(cell.Validation.fed());
		}
		// Code 1 means up only, 2 down only and 3 both; 0 or any other value leaves both flags
		// false.
		int diagonal = cell.Validation.nqr();
		switch (diagonal)
		{
			case 0:
				settings.hasDiagonalUp = false;
				settings.hasDiagonalDown = false;
				break;
			case 1:
				settings.hasDiagonalUp = true;
				settings.hasDiagonalDown = false;
				break;
			case 2:
				settings.hasDiagonalUp = false;
				settings.hasDiagonalDown = true;
				break;
			case 3:
				settings.hasDiagonalUp = true;
				settings.hasDiagonalDown = true;
				break;
		}
		// Only one diagonal key is kept, and up takes precedence: with code 3 the DiagonalUp entry
		// is read and DiagonalDown is ignored.
		if (settings.hasDiagonalUp)
		{
			settings.diagonalEdge = StyleKey.FromTable(cell, BorderIndex.DiagonalUp);
		}
		else if (settings.hasDiagonalDown)
		{
			settings.diagonalEdge = StyleKey.FromTable(cell, BorderIndex.DiagonalDown);
		}
		return settings;
	}

	internal static bool AreEqual(CellBorderSettings first, CellBorderSettings second)
	{
		// Two nulls count as equal, and a single null makes the result false.
		if (first == null && second == null)
		{
			return true;
		}
		if (first != null && second != null)
		{
			if (!StyleKey.AreEqual(first.rightEdge, second.rightEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.leftEdge, second.leftEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.topEdge, second.topEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.bottomEdge, second.bottomEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.diagonalEdge, second.diagonalEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.startEdge, second.startEdge))
			{
				return false;
			}
			if (!StyleKey.AreEqual(first.endEdge, second.endEdge))
			{
				return false;
			}
			if (first.hasDiagonalUp != second.hasDiagonalUp)
			{
				return false;
			}
			if (first.hasDiagonalDown != second.hasDiagonalDown)
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
