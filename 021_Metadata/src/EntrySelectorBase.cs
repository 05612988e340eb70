/*
 * Base for selectors that test an archive entry by name or by entry, with an enabled flag that
 * starts false; Trace calls drop out unless SelectorTrace is defined.
 */
using System.Diagnostics;

internal abstract class EntrySelectorBase
{
	internal abstract bool IsMatchName(string p0);

	internal abstract bool IsMatchEntry(ArchiveEntry p0);

	internal virtual bool IsEnabled()
	{
		return this.enabled;
	}

	internal virtual void IsEnabled(bool a)
	{
		this.enabled = a;
	}

	[Conditional("SelectorTrace")]
	protected static void Trace(string a, params object[] b)
	{
	}

	private bool enabled;
}
