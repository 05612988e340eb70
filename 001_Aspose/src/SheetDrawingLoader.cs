/*
 * Holds a sheet's header and footer texts and applies them, with stored page setup options, to a
 * PageSetup. ApplyTo resolves providerKey once from the string table and applies the matching
 * PageSetupOptions from the workbook's style table. It then sets each non-null, non-empty header
 * and footer by its array index. Even-page texts are set, and IsHFDiffOddEven is turned on, only
 * when both odd/even flags are true.
 */
using Aspose.Cells;

internal sealed class SheetDrawingLoader
{
	public SheetDrawingLoader()
	{
	}

	internal void ApplyTo(PageSetup pageSetup, WorkbookContext2 hssfWorkbook)
	{
		if (providerKey == null)
		{
			providerKey = StringTable.xjd(-301383558);
		}
		((PageSetupOptions)hssfWorkbook.styleTable.bfyx[providerKey]).ApplyTo(hssfWorkbook.packageStorage, pageSetup);
		//Create Header/Footer
		if (headerTexts != null)
		{
			for (int i = 0; i < headerTexts.Length; i++)
			{
				if (headerTexts[i] != null && headerTexts[i].Length != 0)
				{
					pageSetup.SetHeader(i, headerTexts[i]);
				}
			}
		}

		if (footerTexts != null)
		{
			for (int i = 0; i < footerTexts.Length; i++)
			{
				if (footerTexts[i] != null && footerTexts[i].Length != 0)
				{
					pageSetup.SetFooter(i, footerTexts[i]);
				}
			}
		}

		// If only one flag is set, the even-page texts are ignored.
		if (oddEvenHeaderEnabled && oddEvenFooterEnabled)
		{
			pageSetup.IsHFDiffOddEven = true;
			if (evenHeaderTexts != null)
			{
				for (int i = 0; i < evenHeaderTexts.Length; i++)
				{
					if (evenHeaderTexts[i] != null && evenHeaderTexts[i].Length != 0)
					{
						pageSetup.SetEvenHeader(i, evenHeaderTexts[i]);
					}
				}
			}
			if (evenFooterTexts != null)
			{
				for (int i = 0; i < evenFooterTexts.Length; i++)
				{
					if (evenFooterTexts[i] != null && evenFooterTexts[i].Length != 0)
					{
						pageSetup.SetEvenFooter(i, evenFooterTexts[i]);
					}
				}
			}
		}
	}

	internal string configName;
	internal string providerKey;
	internal bool oddEvenHeaderEnabled;
	internal bool oddEvenFooterEnabled;
	internal string[] headerTexts;
	internal string[] footerTexts;
	internal string[] evenHeaderTexts;
	internal string[] evenFooterTexts;
}
