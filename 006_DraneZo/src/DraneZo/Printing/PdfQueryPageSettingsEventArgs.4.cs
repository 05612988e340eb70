/*
 * Cancellable event data through which handlers can read or replace page settings. The setter
 * swaps null for a new PageSettings, but the constructor stores its argument without that check.
 */
using System.ComponentModel;

namespace DraneZo.Printing;

public class PdfQueryPageSettingsEventArgs : CancelEventArgs
{
	private PageSettings pageSettings;

	public PageSettings PageSettings
	{
		get
		{
			return pageSettings;
		}
		set
		{
			if (value == null)
			{
				value = new PageSettings();
			}
			pageSettings = value;
		}
	}

	public PdfQueryPageSettingsEventArgs(PageSettings pageSettings)
	{
		this.pageSettings = pageSettings;
	}
}
