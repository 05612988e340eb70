/*
 * Builds three header names once, when the type is first used, by formatting one decoded pattern
 * string with the shared Prefix and a different suffix for each: Copy, Move and File.
 */
using System.Xml.Serialization;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
	public static class HttpHeaders
	{
		public const string Prefix = "Galnoras";

		public static string FileCopy = string.Format(StringResolver.DecodeString(-573984114), Prefix, "Copy");
		public static string FileMove = string.Format(StringResolver.DecodeString(-573984114), Prefix, "Move");
		public static string SystemFile = string.Format(StringResolver.DecodeString(-573984114), Prefix, "File");
	}
}
