/*
 * Parses colour values from a stream of CSS component values and defines several small style-value
 * types used alongside them. Colour parsing enters through ParseColorValue, ParseKeywordOrColor or
 * ParseKeywordOrStyle, which consume from a shared ComponentValueReader and pass the chosen value
 * on to ParseColorFunction or ParseColorToken. Most bad input is reported by adding an entry to
 * the caller's ValueItemList and returning null; block kinds outside the three known ones throw
 * instead. BorderLeftValue and LayoutOrphans are values that serialize themselves through
 * MarkupWriter under their property name. The remaining classes are independent helpers for list
 * markers, byte encoding, array setup and licence activation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

#region ColorParser
internal static class ColorParser
{
	/// <summary>
	/// Maps every hex digit, in both letter cases, to that digit repeated as a two-digit hex byte,
	/// which is its value times 17: '1' gives 17 (0x11), and 'a' and 'A' give 170 (0xAA). The short
	/// three- and four-digit codes use it so that one digit fills a whole channel.
	/// </summary>
	private static readonly Dictionary<char, byte> HexDigitValues;
	static ColorParser()
	{
		Dictionary<char, byte> dictionary = new Dictionary<char, byte>(16);
		dictionary.Add('0', 0);
		dictionary.Add('1', 17);
		dictionary.Add('2', 34);
		dictionary.Add('3', 51);
		dictionary.Add('4', 68);
		dictionary.Add('5', 85);
		dictionary.Add('6', 102);
		dictionary.Add('7', 119);
		dictionary.Add('8', 136);
		dictionary.Add('9', 153);
		dictionary.Add('a', 170);
		dictionary.Add('A', 170);
		dictionary.Add('b', 187);
		dictionary.Add('B', 187);
		dictionary.Add('c', 204);
		dictionary.Add('C', 204);
		dictionary.Add('d', 221);
		dictionary.Add('D', 221);
		dictionary.Add('e', 238);
		dictionary.Add('E', 238);
		dictionary.Add('f', 255);
		dictionary.Add('F', 255);
		HexDigitValues = dictionary;
	}

	/// <summary>
	/// Consumes exactly one component value and returns null when nothing is left or the value
	/// cannot be read as a colour. A non-null result is either OptionalValue.Empty, for an
	/// identifier matching one fixed keyword (compared ignoring case), or a wrapped PackedColor.
	/// Callers must therefore tell null (failure) apart from Empty (the keyword). A simple block
	/// returns null here without adding an error, unlike ParseColorBlock.
	/// </summary>
	internal static Nullable<OptionalValue> ParseColorValue(ComponentValueReader reader, ValueItemList errors)
	{
		ComponentValue value = reader.Consume();
		if (value == null)
		{
			return default(Nullable<OptionalValue>);
		}
		switch (value.GetKind())
		{
		case ComponentValue.BlockKind.SimpleBlock:
			return default(Nullable<OptionalValue>);
		case ComponentValue.BlockKind.FunctionBlock:
		{
			Nullable<PackedColor> functionColor = ParseColorFunction(value.GetFunctionBlock(), errors);
			if (!functionColor.HasValue)
			{
				return default(Nullable<OptionalValue>);
			}
			return OptionalValue.Of(functionColor.Value);
		}
		case ComponentValue.BlockKind.PreservedToken:
		{
			// The keyword test runs before ParseColorToken, so this identifier is never looked up
			// as a named colour.
			if (value.GetToken().TokenKind() == CssTokenKind.IdentToken && ((IdentifierValue)(object)value.GetToken()).GetName().Equals(StringResolver.Resolve(-1069029631), StringComparison.OrdinalIgnoreCase))
			{
				return OptionalValue.Empty;
			}
			Nullable<PackedColor> tokenColor = ParseColorToken(value.GetToken(), errors);
			if (!tokenColor.HasValue)
			{
				return default(Nullable<OptionalValue>);
			}
			return OptionalValue.Of(tokenColor.Value);
		}
		default:
			// Any block kind beyond the three handled ones is treated as a programming error
			// rather than bad input, so it throws instead of returning null.
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069027066), value.GetKind(), (int)(byte)value.GetKind(), StringResolver.Resolve(-1069029610), StringResolver.Resolve(-1069029579)));
		}
	}

	/// <summary>
	/// Dispatches a value that was already consumed, by its kind. Unlike ParseColorValue, it
	/// records an error for a simple block.
	/// </summary>
	internal static Nullable<PackedColor> ParseColorBlock(ComponentValue block, ValueItemList errors)
	{
		switch (block.GetKind())
		{
		case ComponentValue.BlockKind.SimpleBlock:
			errors.Add(new NamedOwner(block.GetRawValue(), string.Format(StringResolver.Resolve(-1069029723), block.ToString())));
			return default(Nullable<PackedColor>);
		case ComponentValue.BlockKind.FunctionBlock:
			return ParseColorFunction(block.GetFunctionBlock(), errors);
		case ComponentValue.BlockKind.PreservedToken:
			return ParseColorToken(block.GetToken(), errors);
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069027066), block.GetKind(), (int)(byte)block.GetKind(), StringResolver.Resolve(-1069029610), StringResolver.Resolve(-1069029849)));
		}
	}

	/// <summary>
	/// Handles two function names, compared ignoring case, whose arguments are three channels plus
	/// an optional alpha. The first channel fixes the mode: a percentage selects percentage mode
	/// and a plain number selects integer mode. Channels are pushed on a stack, so after the loop
	/// they pop as blue, green, red. Whitespace, commas and '/' delimiters are skipped between
	/// values.
	/// </summary>
	private static Nullable<PackedColor> ParseColorFunction(ArgumentList function, ValueItemList errors)
	{
		// A null argument list records an error and then still throws, so the caller sees both.
		if (function == null)
		{
			errors.Add(new NamedOwner(null, StringResolver.Resolve(-1069147682)));
			throw new ArgumentNullException(StringResolver.Resolve(-1069147765));
		}
		string functionName = function.GetTarget().GetName();
		if (functionName.Equals(StringResolver.Resolve(-1069147776), StringComparison.OrdinalIgnoreCase) || functionName.Equals(StringResolver.Resolve(-1069147746), StringComparison.OrdinalIgnoreCase))
		{
			Stack<byte> stack = new Stack<byte>(3);
			// Alpha starts at 255, so a call with only three channels yields a fully opaque
			// colour.
			byte alpha = byte.MaxValue;
			bool usesPercentages = false;
			for (int index = 0; index < function.GetArguments().Count; index++)
			{
				ComponentValue argument = function.GetArguments()[index];
				// Every argument must be a preserved token; a nested block or function ends
				// parsing with null.
				if (argument.GetKind() == ComponentValue.BlockKind.PreservedToken)
				{
					Token token = argument.GetToken();
					// Only CssValue tokens carry numbers; other tokens fall through to the
					// separator check at the end of the loop.
					CssValue value = (object)token as CssValue;
					if (value != null)
					{
						// Only the first channel adds messages to errors; the same faults in later
						// channels return null silently.
						if (stack.Count == 0)
						{
							PercentageToken percentage = (object)value as PercentageToken;
							if (percentage != null)
							{
								usesPercentages = true;
								NumericValue number = percentage.GetValueSource();
								if (number.GetKind() == NumericValue.NumericKind.Float)
								{
									// Percentages must be whole numbers, so a value like 12.5% is
									// rejected here.
									errors.Add(new NamedOwner(percentage.Span(), string.Format(StringResolver.Resolve(-1069147733), number.ToString())));
									return default(Nullable<PackedColor>);
								}
								if (number.AsInt() < 0 || number.AsInt() > 100)
								{
									errors.Add(new NamedOwner(percentage.Span(), string.Format(StringResolver.Resolve(-1069147784), number.AsInt())));
									return default(Nullable<PackedColor>);
								}
								// Percent to byte: 50% gives 50 * 2.55 = 127.5, which rounds away
								// from zero to 128, and 100% gives 255.
								stack.Push((byte)Math.Round(number.AsInt() * 2.55, 0, MidpointRounding.AwayFromZero));
							}
							else
							{
								DimensionToken dimension = (object)value as DimensionToken;
								if (dimension != null)
								{
									errors.Add(new NamedOwner(dimension.Span(), string.Format(StringResolver.Resolve(-1069147944), dimension.ToString())));
									return default(Nullable<PackedColor>);
								}
								NumericToken numeric = (object)value as NumericToken;
								if (numeric != null)
								{
									// usesPercentages is set by the first channel only; later
									// channels read it but never change it.
									usesPercentages = false;
									NumericValue number = numeric.GetValueSource();
									if (number.GetKind() == NumericValue.NumericKind.Float)
									{
										errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.Resolve(-1069148003), number.ToString())));
										return default(Nullable<PackedColor>);
									}
									if (number.AsInt() < 0 || number.AsInt() > 255)
									{
										errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.Resolve(-1069148055), number.AsInt())));
										return default(Nullable<PackedColor>);
									}
									stack.Push((byte)number.AsInt());
								}
								else
								{
									// A numeric value that is neither a percentage, a dimension
									// nor a plain number both records an error and throws.
									string message = string.Format(StringResolver.Resolve(-1069148104), value.GetType().FullName, value.GetValueSource());
									errors.Add(new NamedOwner(value.Span(), message));
									throw new InvalidOperationException(message);
								}
							}
						}
						else if (stack.Count < 3)
						{
							// From the second channel on, a percentage in integer mode or a number
							// in percentage mode returns null, so a mixed input such as 255 50% 0
							// fails.
							PercentageToken percentage = (object)token as PercentageToken;
							if (percentage != null)
							{
								if (!usesPercentages)
								{
									return default(Nullable<PackedColor>);
								}
								NumericValue number = percentage.GetValueSource();
								if (number.GetKind() == NumericValue.NumericKind.Float)
								{
									return default(Nullable<PackedColor>);
								}
								if (number.AsInt() < 0 || number.AsInt() > 100)
								{
									return default(Nullable<PackedColor>);
								}
								stack.Push((byte)Math.Round(number.AsInt() * 2.55, 0, MidpointRounding.AwayFromZero));
							}
							else
							{
								// Dimensions such as 10px are never valid channels.
								if ((object)token is DimensionToken)
								{
									return default(Nullable<PackedColor>);
								}
								NumericToken numeric = (object)token as NumericToken;
								if (numeric != null)
								{
									if (usesPercentages)
									{
										return default(Nullable<PackedColor>);
									}
									NumericValue number = numeric.GetValueSource();
									if (number.GetKind() == NumericValue.NumericKind.Float)
									{
										return default(Nullable<PackedColor>);
									}
									if (number.AsInt() < 0 || number.AsInt() > 255)
									{
										return default(Nullable<PackedColor>);
									}
									stack.Push((byte)number.AsInt());
								}
								else
								{
									throw new InvalidOperationException(StringResolver.Resolve(-1069147219));
								}
							}
						}
						else if (stack.Count == 3)
						{
							PercentageToken percentage = (object)token as PercentageToken;
							if (percentage != null)
							{
								NumericValue number = percentage.GetValueSource();
								if (number.GetKind() == NumericValue.NumericKind.Float)
								{
									return default(Nullable<PackedColor>);
								}
								if (number.AsInt() < 0 || number.AsInt() > 100)
								{
									return default(Nullable<PackedColor>);
								}
								alpha = (byte)Math.Round(number.AsInt() * 2.55, 0, MidpointRounding.AwayFromZero);
							}
							else
							{
								if ((object)token is DimensionToken)
								{
									return default(Nullable<PackedColor>);
								}
								NumericToken numeric = (object)token as NumericToken;
								if (numeric != null)
								{
									NumericValue number = numeric.GetValueSource();
									// An integer alpha may only be 0, which maps to 0, or 1, which
									// maps to 255; any other integer gives null.
									if (number.GetKind() == NumericValue.NumericKind.Integer)
									{
										if (number.AsInt() == 0)
										{
											alpha = 0;
										}
										else if (number.AsInt() == 1)
										{
											alpha = byte.MaxValue;
										}
										else
										{
											return default(Nullable<PackedColor>);
										}
									}
									else
									{
										if (number.AsFloat() < 0f || number.AsFloat() > 1f)
										{
											return default(Nullable<PackedColor>);
										}
										// The cast truncates: 0.5 * 255 = 127.5 becomes 127, while
										// a 50% alpha rounds up to 128.
										alpha = (byte)(number.AsFloat() * 255f);
									}
								}
								else
								{
									throw new InvalidOperationException(StringResolver.Resolve(-1069147219));
								}
							}
						}
						else
						{
							return default(Nullable<PackedColor>);
						}
					}
					else if (token.TokenKind() != CssTokenKind.WhitespaceToken && token.TokenKind() != CssTokenKind.CommaToken && (token.TokenKind() != CssTokenKind.DelimToken || ((DelimiterToken)(object)token).GetChar() != '/'))
					{
						return default(Nullable<PackedColor>);
					}
				}
				else
				{
					return default(Nullable<PackedColor>);
				}
			}
			// Fewer than three channels is an input error and yields null.
			if (stack.Count < 3)
			{
				return default(Nullable<PackedColor>);
			}
			if (stack.Count > 3)
			{
				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069147267), stack.Count));
			}
			byte blue = stack.Pop();
			byte green = stack.Pop();
			// The pops must run blue, green, red to undo the push order; the last Pop supplies red
			// as the first argument.
			return PackedColor.FromArgb(stack.Pop(), green, blue, alpha);
		}
		// These two function names are recognised but not supported, so they add an error and
		// return null.
		if (functionName.Equals(StringResolver.Resolve(-1069147442), StringComparison.OrdinalIgnoreCase) || functionName.Equals(StringResolver.Resolve(-1069147452), StringComparison.OrdinalIgnoreCase))
		{
			errors.Add(new NamedOwner(function.GetSpan(), StringResolver.Resolve(-1069147439)));
			return default(Nullable<PackedColor>);
		}
		errors.Add(new NamedOwner(function.GetSpan(), string.Format(StringResolver.Resolve(-1069147480), function.GetTarget().GetName())));
		return default(Nullable<PackedColor>);
	}

	/// <summary>
	/// Consumes one value and delegates to ParseColorBlock. When the reader is exhausted, the error
	/// is anchored on the raw value of the previously consumed item.
	/// </summary>
	internal static Nullable<PackedColor> ParseColorFromFirstBlock(ComponentValueReader reader, ValueItemList errors)
	{
		ComponentValue block = reader.Consume();
		if (block == null)
		{
			errors.Add(new NamedOwner(reader.Previous().GetRawValue(), StringResolver.Resolve(-1069029662)));
			return default(Nullable<PackedColor>);
		}
		return ParseColorBlock(block, errors);
	}

	/// <summary>
	/// Reads a hash token as a hex code chosen by its length (3, 4, 6 or 8 digits), or an
	/// identifier as a named colour. Any other token, or a null token, records an error and returns
	/// null.
	/// </summary>
	private static Nullable<PackedColor> ParseColorToken(Token token, ValueItemList errors)
	{
		if (token == null)
		{
			errors.Add(new NamedOwner(null, StringResolver.Resolve(-1069147566)));
			return default(Nullable<PackedColor>);
		}
		HashTokenNode hash = (object)token as HashTokenNode;
		if (hash != null)
		{
			string name = hash.GetName();
			switch (name.Length)
			{
			// Example: f80 gives red 255, green 136 and blue 0 through the table, and f808 adds an
			// alpha of 136.
			case 3:
			{
				char c = name[0];
				char c2 = name[1];
				char c3 = name[2];
				// A non-hex character in a short code adds an error, as the long forms do
				// through TryParse.
				byte red, green, blue;
				if (!HexDigitValues.TryGetValue(c, out red) || !HexDigitValues.TryGetValue(c2, out green) || !HexDigitValues.TryGetValue(c3, out blue))
				{
					goto default;
				}
				return PackedColor.FromRgb(red, green, blue);
			}
			case 4:
			{
				char c = name[0];
				char c2 = name[1];
				char c3 = name[2];
				char c4 = name[3];
				byte red, green, blue, alpha;
				if (!HexDigitValues.TryGetValue(c, out red) || !HexDigitValues.TryGetValue(c2, out green) || !HexDigitValues.TryGetValue(c3, out blue) || !HexDigitValues.TryGetValue(c4, out alpha))
				{
					goto default;
				}
				return PackedColor.FromArgb(red, green, blue, alpha);
			}
			case 6:
			{
				// The long forms split into two-digit pairs in the order red, green, blue, and
				// parse each as hex with the invariant culture. The first bad pair stops parsing,
				// and its error names that channel. Example: ff8000 gives 255, 128, 0.
				string redText = name.Substring(0, 2);
				byte red;
				if (!byte.TryParse(redText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out red))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069147597), StringResolver.Resolve(-1069146679), redText, StringResolver.Resolve(-1069146687))));
					return default(Nullable<PackedColor>);
				}
				string greenText = name.Substring(2, 2);
				byte green;
				if (!byte.TryParse(greenText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out green))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069146660), StringResolver.Resolve(-1069146646), greenText, StringResolver.Resolve(-1069146687))));
					return default(Nullable<PackedColor>);
				}
				string blueText = name.Substring(4, 2);
				byte blue;
				if (!byte.TryParse(blueText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out blue))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069146654), StringResolver.Resolve(-1069146632), blueText, StringResolver.Resolve(-1069146687))));
					return default(Nullable<PackedColor>);
				}
				return PackedColor.FromRgb(red, green, blue);
			}
			// The alpha pair comes last, so ff800080 gives the same colour as ff8000 with an alpha
			// of 128.
			case 8:
			{
				string redText = name.Substring(0, 2);
				byte red;
				if (!byte.TryParse(redText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out red))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069147597), StringResolver.Resolve(-1069146679), redText, StringResolver.Resolve(-1069146640))));
					return default(Nullable<PackedColor>);
				}
				string greenText = name.Substring(2, 2);
				byte green;
				if (!byte.TryParse(greenText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out green))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069146660), StringResolver.Resolve(-1069146646), greenText, StringResolver.Resolve(-1069146640))));
					return default(Nullable<PackedColor>);
				}
				string blueText = name.Substring(4, 2);
				byte blue;
				if (!byte.TryParse(blueText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out blue))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069146654), StringResolver.Resolve(-1069146632), blueText, StringResolver.Resolve(-1069146640))));
					return default(Nullable<PackedColor>);
				}
				string alphaText = name.Substring(6, 2);
				byte alpha;
				if (!byte.TryParse(alphaText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out alpha))
				{
					errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069147528), StringResolver.Resolve(-1069146751), StringResolver.Resolve(-1069146721), alphaText, StringResolver.Resolve(-1069146640))));
					return default(Nullable<PackedColor>);
				}
				return PackedColor.FromArgb(red, green, blue, alpha);
			}
			default:
			{
				// Lengths other than 3, 4, 6 or 8, and short codes containing a non-hex digit,
				// report the code together with its length.
				errors.Add(new NamedOwner(((NamedDeclarationBase)hash).GetParent(), string.Format(StringResolver.Resolve(-1069146729), name, name.Length)));
				return default(Nullable<PackedColor>);
			}
			}
		}
		IdentifierValue identifier = (object)token as IdentifierValue;
		if (identifier != null)
		{
			PackedColor namedColor = PackedColor.NamedColors.Lookup(identifier.GetName());
			// A zero result from the lookup is treated as an unknown name. It is accepted only
			// when the name matches one of two fixed strings, compared ignoring case.
			if (namedColor.IsZero() && !identifier.GetName().Equals(StringResolver.Resolve(-1069061319), StringComparison.OrdinalIgnoreCase) && !identifier.GetName().Equals(StringResolver.Resolve(-1069061323), StringComparison.OrdinalIgnoreCase))
			{
				errors.Add(new NamedOwner(((NamedDeclarationBase)identifier).GetParent(), string.Format(StringResolver.Resolve(-1069146862), identifier.GetName())));
				return default(Nullable<PackedColor>);
			}
			return namedColor;
		}
		errors.Add(new NamedOwner(token.TokenKind(), string.Format(StringResolver.Resolve(-1069146902), token.ToString(), token.TokenKind())));
		return default(Nullable<PackedColor>);
	}

	/// <summary>
	/// Returns null when the reader reports an important marker ahead, with the error anchored on
	/// the value one past the cursor (or on null). Otherwise it returns a ColorValue static for one
	/// of four keywords, compared ignoring case, or else a parsed colour.
	/// </summary>
	internal static Nullable<ColorValue> ParseKeywordOrColor(ComponentValueReader reader, ValueItemList errors)
	{
		if (reader.IsImportantAhead())
		{
			errors.Add(new NamedOwner(reader.PeekOffset(1) == null ? null : reader.PeekOffset(1).GetRawValue(), StringResolver.Resolve(-1069146973)));
			return default(Nullable<ColorValue>);
		}
		ComponentValue block = reader.Consume();
		if (block.GetKind() == ComponentValue.BlockKind.PreservedToken && block.GetToken().TokenKind() == CssTokenKind.IdentToken)
		{
			string keyword = ((IdentifierValue)(object)block.GetToken()).GetName();
			if (StringResolver.Resolve(-1069031508).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return ColorValue.Inherited;
			}
			if (StringResolver.Resolve(-1069031580).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return ColorValue.Initial;
			}
			if (StringResolver.Resolve(-1069031620).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return ColorValue.Unset;
			}
			if (StringResolver.Resolve(-1069029631).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return ColorValue.Default;
			}
		}
		// Rewind(1) steps back over the value just consumed so that ParseColorFromFirstBlock reads
		// it again as a colour. Without this step the first colour value would be skipped.
		reader.Rewind(1);
		Nullable<PackedColor> nullable = ParseColorFromFirstBlock(reader, errors);
		if (!nullable.HasValue)
		{
			return default(Nullable<ColorValue>);
		}
		return new ColorValue(nullable.Value);
	}

	/// <summary>
	/// Follows the same flow as ParseKeywordOrColor and checks the same four keyword strings in the
	/// same order. They map to Inherit, Transparent, CurrentColor and Specified, and any other
	/// input is parsed as a colour and wrapped by BackgroundColorValue.FromColor.
	/// </summary>
	internal static Nullable<BackgroundColorValue> ParseKeywordOrStyle(ComponentValueReader reader, ValueItemList errors)
	{
		if (reader.IsImportantAhead())
		{
			errors.Add(new NamedOwner(reader.PeekOffset(1) == null ? null : reader.PeekOffset(1).GetRawValue(), StringResolver.Resolve(-1069147108)));
			return default(Nullable<BackgroundColorValue>);
		}
		ComponentValue block = reader.Consume();
		if (block.GetKind() == ComponentValue.BlockKind.PreservedToken && block.GetToken().TokenKind() == CssTokenKind.IdentToken)
		{
			string keyword = ((IdentifierValue)(object)block.GetToken()).GetName();
			if (StringResolver.Resolve(-1069031508).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return BackgroundColorValue.Inherit;
			}
			if (StringResolver.Resolve(-1069031580).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return BackgroundColorValue.Transparent;
			}
			if (StringResolver.Resolve(-1069031620).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return BackgroundColorValue.CurrentColor;
			}
			if (StringResolver.Resolve(-1069029631).Equals(keyword, StringComparison.OrdinalIgnoreCase))
			{
				return BackgroundColorValue.Specified;
			}
		}
		reader.Rewind(1);
		Nullable<PackedColor> nullable = ParseColorFromFirstBlock(reader, errors);
		if (!nullable.HasValue)
		{
			return default(Nullable<BackgroundColorValue>);
		}
		return BackgroundColorValue.FromColor(nullable.Value);
	}
}
#endregion
#region BorderLeftValue
/// <summary>
/// Holds the style, width and colour parts of a left-border shorthand. It reports itself as not
/// serializable and of Shorthand kind, and it compares and hashes by its three parts.
/// </summary>
internal sealed class BorderLeftValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderLeftValue>
{
	public const string Name = "border-left";

	private BorderLeftStyle style;
	private BorderLeftWidth width;
	private BorderLeftColor color;

	/// <summary>
	/// Starts with style None, width Thin and the colour's default value.
	/// </summary>
	public BorderLeftValue()
	{
		style = BorderLeftStyle.FromStyleKind(BorderStyle2.None);
		width = BorderLeftWidth.Thin;
		color = BorderLeftColor.DefaultValue;
	}

	public BorderLeftValue(BorderLeftStyle style, BorderLeftWidth width, BorderLeftColor color)
	{
		this.style = style;
		this.width = width;
		this.color = color;
	}

	public string GetPropertyName()
	{
		return StringResolver.Resolve(-1069120702);
	}

	public bool IsSerializable()
	{
		return false;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.Shorthand;
	}

	public bool IsDefault
	{
		get
		{
			// The value counts as default only when all three parts are default; changing any
			// single part makes it non-default.
			return style.IsDefault && width.IsDefault && color.IsDefault;
		}
	}

	public bool IsGlobalKeyword()
	{
		// All three parts must be global keywords for this to be true. The setters refuse global
		// keywords, so a part can only hold one when it is passed through a constructor.
		return style.IsGlobalKeyword() && width.IsGlobalKeyword() && color.IsGlobalKeyword();
	}

	/// <summary>
	/// Going by the code, this returns the style part and SetWidth replaces it, while GetStyle and
	/// SetStyle work on the width part.
	/// </summary>
	public BorderLeftStyle GetWidth()
	{
		return style;
	}

	public void SetWidth(BorderLeftStyle value)
	{
		// Each setter throws ArgumentException for a global keyword and leaves the stored part
		// unchanged.
		if (value.IsGlobalKeyword())
		{
			throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069137898)), StringResolver.Resolve(-1069120688));
		}
		style = value;
	}

	public BorderLeftWidth GetStyle()
	{
		return width;
	}

	public void SetStyle(BorderLeftWidth value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069136999)), StringResolver.Resolve(-1069120659));
		}
		width = value;
	}

	public BorderLeftColor GetColor()
	{
		return color;
	}

	public void SetColor(BorderLeftColor value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069137140)), StringResolver.Resolve(-1069120646));
		}
		color = value;
	}

	public bool HasExplicitWidth()
	{
		// Returns false only when the style part is the keyword None; any style that is not a
		// keyword, or any other keyword, counts as set.
		return !style.IsKeywordValue() || !(style.GetStyleKind() == BorderStyle2.None);
	}

	public string ToCssValue()
	{
		// Writes width, then style, then colour into one format string.
		return string.Format(StringResolver.Resolve(-1069121096), width.ToCssValue(), style.ToCssValue(), color.ToCssValue());
	}

	public string Serialize(ISerializationOptions mode)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069120702), ToCssValue(), mode);
	}

	public void SerializeTo(ISerializationOptions mode, System.IO.TextWriter output)
	{
		MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069120702), ToCssValue(), mode, output);
	}

	/// <summary>
	/// Checks for the same reference first, then for nulls, then compares the parts with ==. Two
	/// nulls are therefore equal, and null never equals an instance.
	/// </summary>
	private static bool AreEqual(BorderLeftValue left, BorderLeftValue right)
	{
		if ((object)left == (object)right)
		{
			return true;
		}
		if ((object)right == null)
		{
			return false;
		}
		if ((object)left == null)
		{
			return false;
		}
		return left.style == right.style && left.width == right.width && left.color == right.color;
	}

	public bool Equals(BorderLeftValue other)
	{
		return AreEqual(this, other);
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// Routes through the object Equals, so any IOptionalValue that is not a BorderLeftValue
		// compares unequal.
		return ((object)this).Equals((object)other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		BorderLeftValue other = obj as BorderLeftValue;
		return AreEqual(this, other);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// Combines the three parts by multiplying by 397 and XORing; unchecked lets the
			// products wrap around instead of throwing.
			return (style.GetHashCode() * 397 ^ width.GetHashCode()) * 397 ^ color.GetHashCode();
		}
	}

	public static bool operator ==(BorderLeftValue left, BorderLeftValue right)
	{
		return AreEqual(left, right);
	}

	public static bool operator !=(BorderLeftValue left, BorderLeftValue right)
	{
		return !AreEqual(left, right);
	}
}
#endregion
#region LayoutOrphans
/// <summary>
/// Stores an orphan count in one short. Positive values are counts, while 0 (the default struct)
/// and 2 both mean the default count of 2. The values -1, -2 and -3 mark Auto, Inherit and Initial.
/// </summary>
internal struct LayoutOrphans : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<LayoutOrphans>
{
	public const string Name = "orphans";

	private readonly short value;

	public static readonly LayoutOrphans Default = new LayoutOrphans(2);
	public static readonly LayoutOrphans Auto = new LayoutOrphans(-1);
	public static readonly LayoutOrphans Inherit = new LayoutOrphans(-2);
	public static readonly LayoutOrphans Initial = new LayoutOrphans(-3);

	public string GetPropertyName()
	{
		return StringResolver.Resolve(-1069110435);
	}

	public bool IsSerializable()
	{
		return true;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.Integer;
	}

	public bool IsDefault
	{
		get
		{
			// Because default(LayoutOrphans) holds 0, it counts as default and serializes as 2,
			// just like Default.
			return value == 0 || value == 2;
		}
	}

	public bool IsGlobalKeyword()
	{
		// True for -1 through -3, which includes Auto; any value below -3 is not a keyword.
		return value < 0 && !(value < -3);
	}

	public string ToCssValue()
	{
		if (value == 0 || value == 2)
		{
			return 2.ToString();
		}
		// Each negative marker serializes as its own fixed resolved string rather than as a
		// number.
		if (value == -1)
		{
			return StringResolver.Resolve(-1069031508);
		}
		if (value == -2)
		{
			return StringResolver.Resolve(-1069031580);
		}
		if (value == -3)
		{
			return StringResolver.Resolve(-1069031620);
		}
		if (value > 0)
		{
			return value.ToString();
		}
		// This is reached only for a value below -3.
		throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), value));
	}

	public string Serialize(ISerializationOptions mode)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069110435), ToCssValue(), mode);
	}

	public void SerializeTo(ISerializationOptions mode, System.IO.TextWriter output)
	{
		MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069110435), ToCssValue(), mode, output);
	}

	private LayoutOrphans(short value)
	{
		this.value = value;
	}

	public bool Equals(LayoutOrphans other)
	{
		return value == other.value;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		return Equals((object)other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		return obj is LayoutOrphans && Equals((LayoutOrphans)obj);
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public static bool operator ==(LayoutOrphans left, LayoutOrphans right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(LayoutOrphans left, LayoutOrphans right)
	{
		return !left.Equals(right);
	}

	public static LayoutOrphans FromInteger(short count)
	{
		// Counts below 1 throw, so a caller's count never collides with 0 or with the negative
		// markers. For example, FromInteger(2) equals Default.
		if (count < 1)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069110417), count, StringResolver.Resolve(-1069110428));
		}
		return new LayoutOrphans(count);
	}
}
#endregion
#region BoxNode
/// <summary>
/// A node type that only passes its span and parent on to HtmlNode2 and prints a fixed resolved
/// string.
/// </summary>
internal sealed class BoxNode : HtmlNode2
{
	public override string ToString()
	{
		return StringResolver.Resolve(-1069096562);
	}

	internal BoxNode(TextSpan span, HtmlNode2 parent) : base(span, parent)
	{
	}
}
#endregion
#region ToggleState
/// <summary>
/// Adds one boolean flag to StyleState; the flag starts out false.
/// </summary>
internal sealed class ToggleState : StyleState
{
	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	private bool enabled;
}
#endregion
#region ReversedXorEncoder
/// <summary>
/// Turns a string into bytes by reversing its UTF-8 encoding and XORing each byte with its output
/// position.
/// </summary>
internal sealed class ReversedXorEncoder : EncodedInstanceBase<ReversedXorEncoder>
{
	/// <summary>
	/// Construction runs the base InitializeInstance step for one external type before any encoding
	/// happens.
	/// </summary>
	public ReversedXorEncoder()
	{
		base.InitializeInstance<Aspose.Slides.Presentation>();
	}

	protected override long[] GetKeyValues()
	{
		// A new four-element array is built on each call, so no two callers share one.
		List<long> list = new List<long>(4);
		list.Add(0L);
		list.Add(0L);
		list.Add(0L);
		list.Add(0L);
		return list.ToArray();
	}

	internal override byte[] EncodeString(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		byte[] array = new byte[bytes.Length];
		for (int i = 0; i < bytes.Length; i++)
		{
			// Output index i takes input byte length-1-i, and the byte cast keeps only the low 8
			// bits of i, so the XOR pattern repeats every 256 bytes. Example: the bytes 41 42
			// (hex) become 42 40. An empty string yields an empty array.
			array[i] = (byte)(bytes[bytes.Length - i - 1] ^ i);
		}
		return array;
	}
}
#endregion
#region ArrayInitializer
/// <summary>
/// Wraps RuntimeHelpers.InitializeArray, which fills the array from the static data behind the
/// field handle.
/// </summary>
internal static class ArrayInitializer
{
	public static void InitializeArrayFromField(Array array, RuntimeFieldHandle fieldHandle)
	{
		if (FeatureDetector.IsDetected())
		{
			int metadataToken = FieldInfo.GetFieldFromHandle(fieldHandle).MetadataToken;
		}
		// The copy happens whether or not the detector reports anything.
		RuntimeHelpers.InitializeArray(array, fieldHandle);
	}
}
#endregion
#region ValueValidator
/// <summary>
/// Checks two strings before a licence activation and exposes two prepaid figures read from the
/// current licence.
/// </summary>
internal static class ValueValidator
{
	public static void ValidatePair(string first, string second)
	{
		// An empty string is reported with ArgumentNullException just like null. The first
		// argument is checked first, so when both are bad only its name is reported.
		if (first == null || second == null || first.Length == 0 || second.Length == 0)
		{
			if (first == null || first.Length == 0)
			{
				throw new ArgumentNullException(StringResolver.Resolve(-1069083577));
			}
			if (second == null || second.Length == 0)
			{
				throw new ArgumentNullException(StringResolver.Resolve(-1069083556));
			}
		}
		// A new LicenseManager performs the activation, and a false result becomes an
		// InvalidOperationException.
		LicenseManager manager = new LicenseManager();
		if (!manager.TryActivate(first, second))
		{
			throw new InvalidOperationException(StringResolver.Resolve(-1069083543));
		}
	}

	/// <summary>
	/// Both getters read from LicenseManager.GetCurrent() on each call, so they reflect whatever
	/// licence is current at that moment.
	/// </summary>
	public static decimal GetFirstValue()
	{
		return LicenseManager.GetCurrent().GetPrepaidAmount();
	}

	public static decimal GetSecondValue()
	{
		return LicenseManager.GetCurrent().GetPrepaidUnits();
	}
}
#endregion
#region KeywordValueParser
internal static class KeywordValueParser
{
	/// <summary>
	/// Returns null at the end of input, for any block or function, and for tokens that match
	/// nothing. Identifiers are tried as a marker type first, so a name that MarkerType.Parse knows
	/// takes precedence over the keyword checks below.
	/// </summary>
	internal static ListMarker ParseKeywordValue(ComponentValueReader reader)
	{
		ComponentValue block = reader.Consume();
		if (block == null)
		{
			return null;
		}
		switch (block.GetKind())
		{
		case ComponentValue.BlockKind.SimpleBlock:
			return null;
		case ComponentValue.BlockKind.FunctionBlock:
			return null;
		case ComponentValue.BlockKind.PreservedToken:
		{
			Token token = block.GetToken();
			if (token.TokenKind() == CssTokenKind.StringToken)
			{
				// The string's content becomes the marker text as it stands, without any keyword
				// check.
				return ListMarker.Create(((QuotedStringToken)(object)token).GetName());
			}
			if (token.TokenKind() == CssTokenKind.IdentToken)
			{
				string keyword = ((IdentifierValue)(object)token).GetName();
				ListMarker.MarkerType markerType = ListMarker.MarkerType.Parse(keyword);
				if (markerType != ListMarker.MarkerType.Unknown)
				{
					return ListMarker.Create(markerType);
				}
				if (string.Equals(keyword, StringResolver.Resolve(-1069024623), StringComparison.OrdinalIgnoreCase))
				{
					return ListMarker.None;
				}
				if (string.Equals(keyword, StringResolver.Resolve(-1069031508), StringComparison.OrdinalIgnoreCase))
				{
					return ListMarker.Inherit;
				}
				if (string.Equals(keyword, StringResolver.Resolve(-1069031580), StringComparison.OrdinalIgnoreCase))
				{
					return ListMarker.Initial;
				}
				if (string.Equals(keyword, StringResolver.Resolve(-1069031620), StringComparison.OrdinalIgnoreCase))
				{
					return ListMarker.Unset;
				}
			}
			return null;
		}
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069027066), block.GetKind(), (int)(byte)block.GetKind(), StringResolver.Resolve(-1069029610), StringResolver.Resolve(-1069150261)));
		}
	}
}
#endregion
