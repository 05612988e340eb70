/*
 * Determines once, in the static constructor, whether this assembly allows partially trusted
 * callers, and AllowsPartialTrust returns that cached answer.
 */
using System;
using System.Reflection;
using System.Security;

internal static class PartialTrustDetector
{
	static PartialTrustDetector()
	{
		PartialTrustDetector.allowsPartialTrust = PartialTrustDetector.DetectPartialTrust();
	}

	/// <summary>
	/// Runtimes below major version 4 give false. Otherwise the answer is true only when
	/// AllowPartiallyTrustedCallersAttribute is present and no attribute of the named type from the
	/// security assembly has the named property set to anything other than 2. Any exception gives
	/// false.
	/// </summary>
	private static bool DetectPartialTrust()
	{
		bool result;
		try
		{
			if (Environment.Version.Major < 4)
			{
				result = false;
			}
			else
			{
				Assembly ownAssembly = typeof(EntryTableFactory).Assembly;
				Assembly securityAssembly = typeof(SecurityCriticalAttribute).Assembly;
				bool hasPartialTrustAttribute = false;
				foreach (object obj in ownAssembly.GetCustomAttributes(false))
				{
					if (obj is AllowPartiallyTrustedCallersAttribute)
					{
						hasPartialTrustAttribute = true;
					}
					else
					{
						Type type = obj.GetType();
						if (type.Assembly == securityAssembly && StringTable.GetString2(-231418065).Equals(type.FullName, StringComparison.Ordinal) && (byte)type.GetProperty(StringTable.GetString2(-231418084)).GetValue(obj, null) != 2)
						{
							return false;
						}
					}
				}
				result = hasPartialTrustAttribute;
			}
		}
		catch
		{
			result = false;
		}
		return result;
	}

	public static bool AllowsPartialTrust()
	{
		return PartialTrustDetector.allowsPartialTrust;
	}

	private static readonly bool allowsPartialTrust;
}
