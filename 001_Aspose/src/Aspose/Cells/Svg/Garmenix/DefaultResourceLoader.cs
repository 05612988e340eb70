/*
 * Resolves an SVG resource URI to bytes: base64 data URIs are decoded in place, and any other URI
 * is opened as a stream and copied out.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Svg.Garmenix
{
	/// <summary>
	/// 加载Svg资源
	/// </summary>
	internal class DefaultResourceLoader : ISvgResourceLoadingCallback
	{
		/// <summary>
		/// 加载Svg资源
		/// </summary>
		[JavaThrows(false)]
		static byte[] Load(string uriString)
		{
			System.IO.Stream inStream;

			if (uriString.TrimStart(new char[] { ' ', '\t' }).StartsWith("data:"))
			{

				// Data URIs lacking a base64 marker fail here and fall through to the stream path.
				Regex regex = new Regex("data:(?<mime>.*);\\s*(?<any>.*);*\\s*base64\\s*,\\s*(?<data>.*)", RegexOptions.IgnoreCase);

				Match match = regex.Match(uriString);



				if (match.Success)
				{
					return Convert.FromBase64String(match.Groups["data"].Value);
				}
			}




			inStream = PalStreamUtil.OpenStream(uriString);

			if (inStream == null)
			{
				return new byte[0];
			}
			return PalStreamUtil.CopyStreamToByteArray(inStream, true);


		}

		public ResourceLoadingResult ResourceLoading(object sender, ResourceLoadingEventArgs e)
		{
			// A null or empty URI yields null data, whereas a URI that opens no stream yields an
			// empty array.
			if (e.Uri == null || e.Uri.Length == 0)
			{
				return new ResourceLoadingResult(null);
			}

				return new ResourceLoadingResult(Load(e.Uri));


		}


	}
}
