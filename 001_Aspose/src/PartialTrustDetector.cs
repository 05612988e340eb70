/*
 * Decides once, in the static constructor, whether the assembly holding Context2 runs partially
 * trusted, and caches the answer for IsPartiallyTrusted. Runtimes below major version 4 give
 * false, and so does any exception.
 */
using System;
using System.Reflection;
using System.Security;

internal static class PartialTrustDetector
{
	private static readonly bool isPartiallyTrusted;

	static PartialTrustDetector()
	{
		isPartiallyTrusted = DetectPartialTrust();
	}

	private static bool DetectPartialTrust()
	{
		try
		{
			if (Environment.Version.Major < 4)
			{
				return false;
			}
			Assembly assembly = typeof(Context2).Assembly;
			Assembly assembly2 = typeof(SecurityCriticalAttribute).Assembly;
			bool result = false;
			object[] customAttributes = assembly.GetCustomAttributes(inherit: false);
			// True needs AllowPartiallyTrustedCallersAttribute on the assembly. An attribute from
			// the SecurityCriticalAttribute assembly, of the table-named type, whose table-named
			// property is not 2 returns false at once.
			foreach (object obj in customAttributes)
			{
				if (obj is AllowPartiallyTrustedCallersAttribute)
				{
					result = true;
					continue;
				}
				Type type = obj.GetType();
				if (type.Assembly == assembly2 && StringTable.xjd(-301358439).Equals(type.FullName, StringComparison.Ordinal) && (byte)type.GetProperty(StringTable.xjd(-301358348)).GetValue(obj, null) != 2)
				{
					return false;
				}
			}
			return result;
		}
		catch
		{
			return false;
		}
	}

	public static bool IsPartiallyTrusted()
	{
		return isPartiallyTrusted;
	}
}
