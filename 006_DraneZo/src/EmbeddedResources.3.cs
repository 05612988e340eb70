/*
 * Returns the full text of three embedded resources of the executing assembly, each named by a
 * StringTable5 lookup; a name with no matching resource yields a null stream, which makes the
 * StreamReader constructor throw.
 */
using System.IO;
using System.Reflection;

internal static class EmbeddedResources
{
	internal static string ReadFirstResource()
	{
		using (StreamReader streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable5.Lookup(-845017420))))
		{
			return streamReader.ReadToEnd();
		}
	}

	internal static string ReadSecondResource()
	{
		using (StreamReader streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable5.Lookup(-845017229))))
		{
			return streamReader.ReadToEnd();
		}
	}

	internal static string ReadThirdResource()
	{
		using (StreamReader streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable5.Lookup(-845017298))))
		{
			return streamReader.ReadToEnd();
		}
	}
}
