/*
 * Exposes product and version strings, decoded from StringDecoder on every access.
 */
namespace Aspose.Font
{
	public static class BuildVersionInfo
	{
		public static string Product => StringDecoder.GetString(1905224266);

		public static string Version => StringDecoder.GetString(1905224289);
	}
}
