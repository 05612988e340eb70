/*
 * Supplies five text values, each rebuilt on every call from three fragments fetched through
 * StringDecoder2, which are joined, base64-decoded and read as UTF-8.
 */
using System;


using System.Globalization;

using System.Resources;

using System.Runtime.CompilerServices;

using System.Text;

internal sealed class Resources2
{
	internal sealed class Base64Strings
	{
		public static string GetPrimaryText()
		{
			// Fragment order matters because the pieces are concatenated before decoding, and some
			// getters share a fragment with others.
			return DecodeParts(new string[3]
			{
				StringDecoder2.GetString(1579558945),
				StringDecoder2.GetString(1579558963),
				StringDecoder2.GetString(1579559129)
			});
		}

		public static string GetSecondaryText()
		{
			return DecodeParts(new string[3]
			{
				StringDecoder2.GetString(1579559144),
				StringDecoder2.GetString(1579559163),
				StringDecoder2.GetString(1579559044)
			});
		}

		public static string GetTertiaryText()
		{
			return DecodeParts(new string[3]
			{
				StringDecoder2.GetString(1579559144),
				StringDecoder2.GetString(1579559059),
				StringDecoder2.GetString(1579559075)
			});
		}

		public static string GetQuaternaryText()
		{
			return DecodeParts(new string[3]
			{
				StringDecoder2.GetString(1579559091),
				StringDecoder2.GetString(1579559747),
				StringDecoder2.GetString(1579559789)
			});
		}

		public static string GetQuinaryText()
		{
			return DecodeParts(new string[3]
			{
				StringDecoder2.GetString(1579558945),
				StringDecoder2.GetString(1579559778),
				StringDecoder2.GetString(1579559688)
			});
		}

		/// <summary>
		/// Joins the fragments before decoding, so only the combined string has to be valid base64;
		/// Convert.FromBase64String throws FormatException if it is not, and nothing is cached, so
		/// each call repeats the decode.
		/// </summary>
		private static string DecodeParts(string[] parts)
		{
			Encoding encoding = Encoding.UTF8;
			return encoding.GetString(Convert.FromBase64String(string.Concat(parts)));
		}
	}

	public static readonly CultureInfo Culture;

	public static readonly int[] Indices;
}
