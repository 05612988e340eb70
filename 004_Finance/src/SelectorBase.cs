/*
 * Base for selectors that test either a path or a FileEntry, with an enabled flag that subclasses
 * may override. Trace calls are kept only in builds that define SelectorTrace, as
 * ConditionalAttribute requires.
 */
using System.Diagnostics;

internal abstract class SelectorBase
{
	#region Private Fields

	/// <summary>
	/// False until SetEnabled is called.
	/// </summary>
	private bool mEnabledValue;

	#endregion

	#region Constructor

	protected SelectorBase()
	{
	}

	#endregion

	#region Internal Methods

	internal abstract bool Matches(string path);

	internal abstract bool Matches(FileEntry entry);

	internal virtual bool IsEnabled()
	{
		return mEnabledValue;
	}

	internal virtual void SetEnabled(bool enabled)
	{
		mEnabledValue = enabled;
	}

	[Conditional("SelectorTrace")]
	protected static void Trace(string format, object[] args)
	{
	}

	#endregion
}
