/*
 * Converts between six ImageFormatType values and their names. ToKindName and TryParseKind use the
 * same string-table entry for each format, so a name produced by one parses back to the same value
 * in the other. TryParseKindIgnoreCase lowers its input and checks a different set of entries; its
 * JPEG, PNG and TIFF entries are the ones AddMediaPart uses as file extensions.
 */
using System;

internal static class DataKinds
{
		public static string ToKindName(ImageFormatType kind)
		{
			switch (kind)
			{
			case ImageFormatType.Jpeg:
				return StringTable5.Lookup(-844911660);
			case ImageFormatType.Png:
				return StringTable5.Lookup(-844911655);
			case ImageFormatType.Bmp:
				return StringTable5.Lookup(-844911822);
			case ImageFormatType.Gif:
				return StringTable5.Lookup(-844911816);
			case ImageFormatType.Tiff:
				return StringTable5.Lookup(-844911686);
			case ImageFormatType.Emf:
				return StringTable5.Lookup(-844911628);
			// Any other value, including an undefined integer cast to the enum, throws instead of
			// returning a name.
			default:
				throw new ArgumentException(StringTable5.Lookup(-845015779));
			}
		}

		public static bool TryParseKind(string name, out ImageFormatType kind)
		{
			if (name == StringTable5.Lookup(-844911660))
			{
				kind = ImageFormatType.Jpeg;
				return true;
			}
			if (name == StringTable5.Lookup(-844911655))
			{
				kind = ImageFormatType.Png;
				return true;
			}
			if (name == StringTable5.Lookup(-844911822))
			{
				kind = ImageFormatType.Bmp;
				return true;
			}
			if (name == StringTable5.Lookup(-844911816))
			{
				kind = ImageFormatType.Gif;
				return true;
			}
			if (name == StringTable5.Lookup(-844911686))
			{
				kind = ImageFormatType.Tiff;
				return true;
			}
			if (name == StringTable5.Lookup(-844911628))
			{
				kind = ImageFormatType.Emf;
				return true;
			}
			// No match leaves kind at the enum default and returns false; the == comparisons are
			// case-sensitive, so a name that differs only in case does not match.
			kind = default(ImageFormatType);
			return false;
		}

		public static bool TryParseKindIgnoreCase(string name, out ImageFormatType kind)
		{
			// ToLower uses the current culture, and a null name throws here instead of returning
			// false.
			string lowered = name.ToLower();
			if (!(lowered == StringTable5.Lookup(-844749129)))
			{
				if (!(lowered == StringTable5.Lookup(-844749156)))
				{
					if (!(lowered == StringTable5.Lookup(-844748990)))
					{
						if (!(lowered == StringTable5.Lookup(-844749124)))
						{
							if (!(lowered == StringTable5.Lookup(-844749150)))
							{
								if (!(lowered == StringTable5.Lookup(-844909554)))
								{
									kind = default(ImageFormatType);
									return false;
								}
								kind = ImageFormatType.Emf;
								return true;
							}
							kind = ImageFormatType.Tiff;
							return true;
						}
						kind = ImageFormatType.Gif;
						return true;
					}
					kind = ImageFormatType.Bmp;
					return true;
				}
				kind = ImageFormatType.Png;
				return true;
			}
			kind = ImageFormatType.Jpeg;
			return true;
		}
}
