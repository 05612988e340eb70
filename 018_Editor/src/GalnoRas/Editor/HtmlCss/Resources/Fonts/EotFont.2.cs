using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
	/// <summary>
	/// Описывает EOT-шрифт.
	/// </summary>
	/// <seealso cref="GalnoRas.Editor.HtmlCss.Resources.IResourceAsset" />
	public sealed class EotFont : FontResourceBase
	{
		/// <summary>
		/// Размер заголовка EOT-шрифта.
		/// </summary>
		public const int RequiredHeaderSize = 82;

		/// <summary>
		/// Initializes a new instance of the <see cref="EotFont" /> class.
		/// </summary>
		/// <param name="name">The name of resource.</param>
		/// <param name="contentInBase64">The content of resource, encoded in Base64.</param>
		/// <exception cref="ArgumentException">
		/// <paramref name="name"/> was <c>null</c> or empty string.
		/// -or-
		/// <paramref name="contentInBase64"/> was <c>null</c> or empty string.
		/// </exception>
		public EotFont(string name, string contentInBase64)
		{
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException("Null or empty string.", nameof(name));
			}

			if (StringHelpers.IsBlank(contentInBase64))
			{
				throw new ArgumentException("Null or empty string.");
			}

			this._binaryContent = new MemoryStream();
			// The base64 content is decoded into a stream that this instance owns.
			Base64Images.WriteBase64(contentInBase64, this._binaryContent, true);

			var reader = new PeekableReader(this._binaryContent, RequiredHeaderSize);

			// The header check reads bytes up to offset 81, so the peeked prefix must hold all 82
			// bytes.
			if (!ValidateHeader(reader.PeekPrefix(RequiredHeaderSize)))
			{
				// The stream created here is disposed before throwing, since nothing else holds
				// it.
				this._binaryContent.Dispose();
				throw new InvalidFontFormatException("Invalid EOT header.");
			}

			this._name = Path.GetFileNameWithoutExtension(name);
			this._base64TextContent = contentInBase64;
			this._binaryContent.Position = 0;
			this._streamOrigPosition = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EotFont" /> class.
		/// </summary>
		/// <param name="name">The name of resource.</param>
		/// <param name="binaryContent">The content of the resource (file).</param>
		/// <exception cref="ArgumentException">
		/// <paramref name="name"/> was <c>null</c> or empty string.
		/// -or-
		/// <paramref name="binaryContent"/> is <c>null</c>.
		/// </exception>
		public EotFont(string name, Stream binaryContent)
		{
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException("Null or empty string.", nameof(name));
			}

			StreamValidator.ValidateReadable(binaryContent, true);

			this._streamOrigPosition = binaryContent.Position;

			var reader = new PeekableReader(binaryContent, RequiredHeaderSize);

			var header = reader.PeekPrefix(RequiredHeaderSize);
			// The stream is rewound before validation, so the caller's stream position is left
			// unchanged.
			binaryContent.Position = _streamOrigPosition;

			if (!ValidateHeader(header))
			{
				throw new InvalidFontFormatException("Invalid EOT header.");
			}

			this._name = Path.GetFileNameWithoutExtension(name);
			this._binaryContent = binaryContent;
		}


		private static readonly FontType _fontType = FontType.Eot;

		/// <summary>
		/// Indicates whether supplied stream contains a valid EOT header.
		/// </summary>
		/// <param name="binaryContent">Stream representing file contents.</param>
		/// <returns>
		///   <c>true</c> if specified stream contains a valid EOT header; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentException">
		///	 <paramref name="binaryContent" /> is <c>null</c>.
		/// </exception>
		public static bool IsValid(Stream binaryContent)
		{
			StreamValidator.ValidateReadable(binaryContent, true);

			long origPosition = binaryContent.Position;
			
			var reader = new PeekableReader(binaryContent, RequiredHeaderSize);

			byte[] requiredHeader = reader.PeekPrefix(RequiredHeaderSize);
			
			binaryContent.Position = origPosition;

			return ValidateHeader(requiredHeader);
		}

		/// <summary>
		/// Indicates whether supplied conent contains a valid EOT header.
		/// </summary>
		/// <param name="contentInBase64">Base64-encoded file content.</param>
		/// <returns>
		///   <c>true</c> if specified content contains a valid EOT header; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentException">
		/// <paramref name="contentInBase64"/> was <c>null</c> or empty string.
		/// </exception>
		public static bool IsValid(string contentInBase64)
		{
			if (string.IsNullOrEmpty(contentInBase64))
			{
				throw new ArgumentException("Null or empty string.");
			}

			// The whole payload is decoded; indexing goes up to 81, so a payload shorter than 82
			// bytes is not valid.
			byte[] requiredHeader = Convert.FromBase64String(contentInBase64);

			return requiredHeader.Length >= RequiredHeaderSize && ValidateHeader(requiredHeader);
		}

		private static bool ValidateHeader(byte[] requiredHeader)
		{
			// Eot file version:
			// 0x00010000 for version 1
			// 0x00020001 for version 2.1
			// 0x00020002 for version 2.2
			var listOfValidEotVersions = new List<uint>(3);
			listOfValidEotVersions.Add(0x00010000);
			listOfValidEotVersions.Add(0x00020001);
			listOfValidEotVersions.Add(0x00020002);

			// https://www.w3.org/Submission/EOT/#seceotheader
			// https://docs.microsoft.com/en-us/typography/opentype/otspec180/ttch01
			// https://www.microsoft.com/typography/OTSPEC/otff.htm

			// bytes 8-11
			// EOT version.
			uint versionValue = BitConverter.ToUInt32(requiredHeader, 8);
			// Only EOT versions 1, 2.1 and 2.2 are accepted.
			if (!listOfValidEotVersions.Contains(versionValue))
			{
				return false;
			}

			// bytes 34-35
			// Magic number.
			if (requiredHeader[34] != 0x4c
			    || requiredHeader[35] != 0x50)
			{
				return false;
			}

			// bytes 64-81
			// Reserved fields and padding, always zero (0).
			if (requiredHeader[64] != 0
			    || requiredHeader[65] != 0
			    || requiredHeader[66] != 0
			    || requiredHeader[67] != 0
			    || requiredHeader[68] != 0
			    || requiredHeader[69] != 0
			    || requiredHeader[70] != 0
			    || requiredHeader[71] != 0
			    || requiredHeader[72] != 0
			    || requiredHeader[73] != 0
			    || requiredHeader[74] != 0
			    || requiredHeader[75] != 0
			    || requiredHeader[76] != 0
			    || requiredHeader[77] != 0
			    || requiredHeader[78] != 0
			    || requiredHeader[79] != 0
			    || requiredHeader[80] != 0
			    || requiredHeader[81] != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the type of the font.
		/// </summary>
		/// <value>
		/// The type of the font.
		/// </value>
		public override FontType Type => _fontType;
	}
}
