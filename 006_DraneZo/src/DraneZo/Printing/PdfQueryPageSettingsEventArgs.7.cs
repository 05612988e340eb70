/*
 * Holds cancelable event data carrying a page's PageSettings. The setter replaces null with a new
 * PageSettings, but the constructor stores its argument as given, null included.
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
