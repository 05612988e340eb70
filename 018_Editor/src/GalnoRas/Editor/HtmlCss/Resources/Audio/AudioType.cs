/*
 * A one-byte value that stands for an audio format: 0 is undefined and 1 is MP3. The name, file
 * extension and MIME properties each switch on that byte. Equality and hashing compare only the
 * byte. The private constructor is called only for the two static instances, so default(AudioType)
 * also holds 0 and equals Undefined. ParseFromFilenameWithExtension maps a file name, or a bare
 * extension, to one of those two instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GalnoRas.Editor.HtmlCss.Resources.Audio
{
	[DebuggerDisplay("{FormalName}")]
	public struct AudioType : IEquatable<AudioType>, IResourceType
	{
		/// <summary>
		/// Holds 0 or 1 for every value this type creates; the property switches depend on that
		/// range.
		/// </summary>
		private readonly byte _value;

		private AudioType(byte value)
		{
			_value = value;
		}

		private static readonly AudioType _undefined = new AudioType(0);
		private static readonly AudioType _mp3 = new AudioType(1);

		public string FormalName
		{
			get
			{
				switch (_value)
				{
					case 0:
						return "Undefined";

					case 1:
						return "MP3";

					default:
						// Reached only for a byte other than 0 or 1, which the shown constructors
						// never produce.
						throw new InvalidEnumArgumentException();
				}
			}
		}

		public string FileExtension
		{
			get
			{
				switch (_value)
				{
					case 0:
						return "undefined";

					case 1:
						return "mp3";

					default:
						throw new InvalidEnumArgumentException();
				}
			}
		}

		public string MimeCode
		{
			get
			{
				switch (_value)
				{
					case 0:
						return "undefined";

					case 1:
						return "audio/mpeg";

					default:
						throw new InvalidEnumArgumentException();
				}
			}
		}

		private static bool EqualsInternal(AudioType first, AudioType second)
		{
			return first._value == second._value;
		}

		public bool Equals(AudioType other)
		{
			return EqualsInternal(this, other);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is AudioType && EqualsInternal(this, (AudioType) obj);
		}

		public static bool operator ==(AudioType first, AudioType second)
		{
			return EqualsInternal(first, second);
		}

		public static bool operator !=(AudioType first, AudioType second)
		{
			return !EqualsInternal(first, second);
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public static AudioType Undefined => _undefined;

		public static AudioType Mp3 => _mp3;


		public static AudioType ParseFromFilenameWithExtension(string filename)
		{
			if (filename == null)
			{
				// A null name throws, while any unknown or empty extension falls through to
				// Undefined.
				throw new ArgumentNullException("filename");
			}

			string extension = System.IO.Path.GetExtension(filename);
			// Path.GetExtension returns an empty string when there is no dot, so a bare "MP3" is
			// used as the extension itself; "song.MP3" gives ".MP3" and then "mp3".
			if (extension == string.Empty)
			{
				extension = filename;
			}

			extension = extension.TrimStart('.').ToLowerInvariant().Trim();

			// The comparison ignores case, so only "mp3" selects Mp3.
			if (string.Equals(extension, Mp3.FileExtension, StringComparison.OrdinalIgnoreCase))
			{
				return Mp3;
			}
			else
			{
				return Undefined;
			}
		}
	}
}
