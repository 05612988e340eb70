/*
 * Returns the calling thread's current culture, read again on every call.
 */
using System.Globalization;
using System.Threading;

internal sealed class CultureHelper2
{
	public CultureHelper2()
	{
	}

	internal static CultureInfo CurrentCulture()
	{
		return Thread.CurrentThread.CurrentCulture;
	}
}
