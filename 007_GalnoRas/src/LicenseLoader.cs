/*
 * Forwards a license, given by name or by stream, to LicenseProvider and rejects null input with
 * ArgumentNullException. GetLicenseStatus only reports the GlobalSettings counter.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class LicenseLoader
{
	public LicenseLoader()
	{
	}

	public void SetLicense(string licenseName, string parameter)
	{
		// Assembly.GetCallingAssembly names the assembly that called SetLicense, so routing this
		// call through another method changes which assembly is passed.
		if (licenseName != null)
		{
			(new LicenseProvider()).SetLicense(licenseName, Assembly.GetCallingAssembly(), parameter);
			return;
		}
		else
		{
			throw new ArgumentNullException("licenseName");
		}
	}

	public void SetLicenseFromStream(Stream stream, string parameter)
	{
		if (stream != null)
		{
			(new LicenseProvider()).SetLicense(stream, parameter);
			return;
		}
		else
		{
			throw new ArgumentNullException("stream");
		}
	}

	public static int GetLicenseStatus()
	{
		return GlobalSettings.GetCounter();
	}
}
