namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
	using System;
	using System.Diagnostics;
	using System.IO;

	/// <summary>
	/// Wraps information about textual format (Xml/Css).
	/// </summary>
	[DebuggerDisplay("{FormalName}")]
	public struct TextType : IEquatable<TextType>, IResourceType
	{
		private static readonly TextType undefined = new TextType(0);
		private static readonly TextType css = new TextType(1);
		private static readonly TextType xml = new TextType(2);

		private readonly byte typeId;

		private TextType(byte typeNumber)
		{
			this.typeId = typeNumber;
		}

		/// <summary>
		/// Undefined.
		/// </summary>
		public static TextType Undefined => undefined;
		/// <summary>
		/// Css format.
		/// </summary>
		public static TextType Css => css;
		/// <summary>
		/// Xml format.
		/// </summary>
		public static TextType Xml => xml;

		/// <inheritdoc/>
		public string FormalName
		{
			get
			{
				switch (this.typeId)
				{
					// Undefined yields the same placeholder text from all three properties, not an
					// empty string.
					case 0:
						return LogMessages.Undefined;
					case 1:
						return nameof(Css);
					case 2:
						return nameof(Xml);
					// Reachable only through an id outside 0 to 2, which the private constructor
					// keeps out.
					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <inheritdoc/>
		public string FileExtension
		{
			get
			{
				switch (this.typeId)
				{
					case 0:
						return LogMessages.Undefined;
					case 1:
						return ".css";
					case 2:
						return ".xml";
					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <inheritdoc/>
		public string MimeCode
		{
			get
			{
				switch (this.typeId)
				{
					case 0:
						return LogMessages.Undefined;
					case 1:
						return "text/css";
					case 2:
						return "text/xml";
					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Indicates whether the current <see cref="TextType"/> is equal to another <see cref="TextType"/>.
		/// </summary>
		/// <param name="other">A <see cref="TextType"/> to compare with this <see cref="TextType"/>.</param>
		/// <returns><strong>true</strong> if the current <see cref="TextType"/> is equal to the other parameter; otherwise, <strong>false</strong>.</returns>
		public bool Equals(TextType other) => this.typeId == other.typeId;

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is TextType && Equals((TextType)obj);
		}

		/// <summary>
		/// Determines whether the later specified <see cref="TextType"/> refers to the same <see cref="TextType">type of text file</see> as the initial <see cref="TextType"/>.
		/// </summary>
		/// <param name="first">The first <see cref="TextType"/> to compare.</param>
		/// <param name="second">The second <see cref="TextType"/> to compare.</param>
		/// <returns><strong>true</strong> if the <see cref="TextType"/> structures refer to the same <see cref="TextType"/>; otherwise, <strong>false</strong>.</returns>
		public static bool operator ==(TextType first, TextType second) => first.typeId == second.typeId;

		/// <summary>
		/// Determines whther the later specified <see cref="TextType"/> does not refer to the same <see cref="TextType"/> as the initial <see cref="TextType"/>.
		/// </summary>
		/// <param name="first">The first <see cref="TextType"/> to compare.</param>
		/// <param name="second">The second <see cref="TextType"/> to compare.</param>
		/// <returns><strong>true</strong> if the <see cref="TextType"/> structures refer to different <see cref="TextType">type of text file</see>; otherwise, <strong>false</strong>.</returns>
		public static bool operator !=(TextType first, TextType second) => first.typeId != second.typeId;

		/// <inheritdoc/>
		public override int GetHashCode() => this.typeId.GetHashCode();

		/// <summary>
		/// Detects <see cref="TextType"/> according to the specified file extension.
		/// </summary>
		/// <param name="filename">Filename with known extension.</param>
		/// <returns>Type parsed from filename. Otherwise, <see cref="Undefined"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="filename"/> cannot be a null reference.</exception>
		public static TextType ParseFromFilenameWithExtension(string filename)
		{
			if (filename == null)
			{
				throw new ArgumentNullException(nameof(filename));
			}
			// A name with no extension is treated as a bare extension, so "css" and "a.css" both
			// parse to Css.
			string fileExt = Path.GetExtension(filename);
			if (fileExt == String.Empty)
			{
				fileExt = filename;
			}

			// Leading dots and surrounding spaces are removed and case is ignored, so " .CSS" also
			// parses to Css.
			fileExt = fileExt.TrimStart('.').ToLowerInvariant().Trim();
			if (fileExt.Equals(Css.FileExtension.TrimStart('.')))
			{
				return css;
			}
			if (fileExt.Equals(Xml.FileExtension.TrimStart('.')))
			{
				return xml;
			}

			return Undefined;
		}
	}
}
