/*
 * Decides once, at type initialization, whether the assembly holding ArgumentInvoker opts into
 * partial trust. A runtime below version 4 or any exception gives false. Otherwise the result is
 * true only if the assembly carries AllowPartiallyTrustedCallersAttribute and no attribute from
 * the security assembly whose name matches an encoded string has a rule set other than Level2.
 */
using System;
using System.Reflection;
using System.Security;

internal static class TrustChecker
{
	private static readonly bool partialTrust = TrustChecker.DetectPartialTrust();

	private static bool DetectPartialTrust()
	{
		bool result;
		try
		{
			if (global::System.Environment.Version.Major < 4)
			{
				return false;
			}

			Assembly ownAssembly = typeof(ArgumentInvoker).Assembly;
			Assembly securityAssembly = typeof(SecurityCriticalAttribute).Assembly;

			bool allowsPartialTrust = false;

			object[] customAttributes = ownAssembly.GetCustomAttributes(false);
			int i = 0;

			while (i < customAttributes.Length)
			{
				object obj = customAttributes[i];
				if (obj is AllowPartiallyTrustedCallersAttribute)
				{
					allowsPartialTrust = true;
				}
				else
				{
					Type type = obj.GetType();
					if (type.Assembly == securityAssembly
						&& StringDecoder2.GetString(1580705127).Equals(type.FullName, StringComparison.Ordinal)
						&& (SecurityRuleSet)type.GetProperty(StringDecoder2.GetString(1580705050)).GetValue(obj, null) != SecurityRuleSet.Level2)
					{
						return false;
					}
				}

				i++;
			}

			result = allowsPartialTrust;
		}
		catch
		{
			result = false;
		}

		return result;
	}

	public static bool GetPartialTrust()
	{
		return TrustChecker.partialTrust;
	}
}
