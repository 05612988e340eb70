/*
 * PartialTrustChecker decides once, in its static constructor, whether LicenseClient's assembly
 * allows partially trusted callers. Runtimes below version 4 yield false. Otherwise the assembly
 * needs AllowPartiallyTrustedCallersAttribute. It also yields false when a matching attribute type
 * from SecurityCriticalAttribute's assembly reports a rule set other than Level2. Any exception
 * also yields false.
 */
using System;
using System.Reflection;
using System.Security;

internal static class PartialTrustChecker
{
	static PartialTrustChecker()
	{
		PartialTrustChecker.partialTrustAllowed = PartialTrustChecker.Detect();
	}

	private static bool Detect()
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
				Assembly assembly = typeof(LicenseClient).Assembly;
				Assembly assembly2 = typeof(SecurityCriticalAttribute).Assembly;
				bool flag = false;
				foreach (object obj in assembly.GetCustomAttributes(false))
				{
					if (obj is AllowPartiallyTrustedCallersAttribute)
					{
						flag = true;
					}
					else
					{
						Type type = obj.GetType();
						// The attribute is matched by its defining assembly and ordinal full-name
						// comparison, and its rule-set property is read through reflection.
						if (type.Assembly == assembly2 && StringTable.GetTagName(-510266867).Equals(type.FullName, StringComparison.Ordinal) && (SecurityRuleSet)type.GetProperty(StringTable.GetTagName(-510266888)).GetValue(obj, null) != SecurityRuleSet.Level2)
						{
							return false;
						}
					}
				}
				result = flag;
			}
		}
		catch
		{
			result = false;
		}
		return result;
	}

	public static bool IsPartialTrustAllowed()
	{
		return PartialTrustChecker.partialTrustAllowed;
	}

	private static readonly bool partialTrustAllowed;
}
