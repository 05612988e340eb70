/*
 * Holds load settings with plain getters and setters; buffer size defaults to 2000 and validation
 * to true.
 */
using System.Globalization;

internal sealed class LoadOptions2
{
	private ICharScanner provider;

	private CultureInfo culture;

	private int bufferSize = 2000;

	private bool validateOnLoad = true;

	public int GetBufferSize()
	{
		return bufferSize;
	}

	public void SetBufferSize(int num)
	{
		bufferSize = num;
	}

	public ICharScanner GetProvider()
	{
		return provider;
	}

	public void SetProvider(ICharScanner tuVar)
	{
		provider = tuVar;
	}

	public CultureInfo GetCulture()
	{
		// An unset culture becomes the current culture on its first read and stays fixed until
		// SetCulture is called; setting null brings the fallback back.
		if (culture == null)
		{
			culture = CultureInfo.CurrentCulture;
		}
		return culture;
	}

	public void SetCulture(CultureInfo cultureInfo)
	{
		culture = cultureInfo;
	}

	public bool GetValidateOnLoad()
	{
		return validateOnLoad;
	}

	public void SetValidateOnLoad(bool flag)
	{
		validateOnLoad = flag;
	}
}
