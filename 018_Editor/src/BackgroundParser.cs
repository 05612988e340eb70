/*
 * Parses the value part of CSS background declarations from a ComponentValueReader. Sizes and
 * repeat styles are read as one or two values through CssTreeParser.ReadValue. The image list is
 * read as url tokens and function blocks separated by commas. The size and repeat parsers return
 * null when the text does not fit, and throw InvalidOperationException when ReadValue yields a
 * value kind they do not handle. The image parser records each problem as a NamedOwner in the
 * errors list instead. A semicolon after the first size or repeat value ends those parsers early,
 * and the image parser rewinds over any semicolon it consumes so the reader still holds it.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;

internal static class BackgroundParser
{
	/// <summary>
	/// Returns null when ReadValue gives nothing, on an important flag, or on a first keyword that
	/// matches nothing. It also returns null when the second value is a global keyword or a keyword
	/// other than the one that sets the auto flag. A global first value or the Contain/Cover text
	/// returns a fixed preset at once.
	/// </summary>
	internal static BackgroundSize? ParseBackgroundSize(ComponentValueReader reader)
	{
		CssPropertyValue first = CssTreeParser.ReadValue(reader);
		if (first == null)
		{
			return null;
		}
		switch (first.GetKind())
		{
		case CssPropertyValue.ValueKind.Inherit:
			return new BackgroundSize?(BackgroundSize.Inherit);
		case CssPropertyValue.ValueKind.Initial:
			return new BackgroundSize?(BackgroundSize.Initial);
		case CssPropertyValue.ValueKind.Unset:
			return new BackgroundSize?(BackgroundSize.Unset);
		case CssPropertyValue.ValueKind.ImportantFlag:
			return null;
		default:
		{
			CssPropertyValue second;
			bool firstIsAuto;
			Length firstLength;
			if (first.GetKind() == CssPropertyValue.ValueKind.Keyword)
			{
				// This keyword marks the axis as auto. Length.UnitlessZero is only a placeholder,
				// because an auto axis is always routed to Sized, FromFirst or FromSecond, and
				// none of these receives that length.
				if (first.GetKeyword().Equals(StringResolver.Resolve(-1069072309), StringComparison.OrdinalIgnoreCase))
				{
					firstIsAuto = true;
					firstLength = Length.UnitlessZero;
				}
				else
				{
					string containKeyword = first.GetKeyword();
					BackgroundSize preset = BackgroundSize.Contain;
					// Contain and Cover are matched against the presets' own GetCssText,
					// case-insensitively. Either one ends parsing without looking for a second
					// value.
					if (containKeyword.Equals(preset.GetCssText(), StringComparison.OrdinalIgnoreCase))
					{
						return new BackgroundSize?(BackgroundSize.Contain);
					}
					string coverKeyword = first.GetKeyword();
					preset = BackgroundSize.Cover;
					if (coverKeyword.Equals(preset.GetCssText(), StringComparison.OrdinalIgnoreCase))
					{
						return new BackgroundSize?(BackgroundSize.Cover);
					}
					return null;
				}
			}
			else
			{
				// Global keywords and the important flag were already handled by the switch, so
				// any kind other than keyword or length that gets here throws.
				if (first.GetKind() != CssPropertyValue.ValueKind.Length)
				{
					throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069025196), first.GetKind(), (int)first.GetKind(), StringResolver.Resolve(-1069024297)));
				}
				firstIsAuto = false;
				firstLength = first.GetLength();
			}
			// Whitespace is skipped before the semicolon check, so "10px ;" is still treated as a
			// one-value form.
			reader.ConsumeWhitespace();
			if (reader.IsSemicolonAhead())
			{
				// One value: an auto first value gives Sized, and a length gives
				// FromFirst(length). For example, "10px;" becomes FromFirst(10px).
				if (firstIsAuto)
				{
					return new BackgroundSize?(BackgroundSize.Sized);
				}
				return new BackgroundSize?(BackgroundSize.FromFirst(firstLength));
			}
			second = CssTreeParser.ReadValue(reader);
			if (second == null)
			{
				return null;
			}
			// A global keyword is accepted only as the first value, so one in second position
			// rejects the whole value.
			if (second.IsGlobalKeyword())
			{
				return null;
			}
			bool secondIsAuto;
			Length secondLength;
			// In second position only the auto keyword is accepted. Every other keyword returns
			// null, the Contain text included.
			if (second.GetKind() == CssPropertyValue.ValueKind.Keyword)
			{
				if (second.GetKeyword().Equals(StringResolver.Resolve(-1069072309), StringComparison.OrdinalIgnoreCase))
				{
					secondIsAuto = true;
					secondLength = Length.UnitlessZero;
				}
				else
				{
					string containKeyword = second.GetKeyword();
					BackgroundSize preset = BackgroundSize.Contain;
					if (containKeyword.Equals(preset.GetCssText(), StringComparison.OrdinalIgnoreCase))
					{
						return null;
					}
					return null;
				}
			}
			else
			{
				if (second.GetKind() != CssPropertyValue.ValueKind.Length)
				{
					throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069025196), second.GetKind(), (int)second.GetKind(), StringResolver.Resolve(-1069024297)));
				}
				secondIsAuto = false;
				secondLength = second.GetLength();
			}
			// The auto flags pick the factory. Both auto gives Sized. A length then auto gives
			// FromFirst. Auto then a length gives FromSecond. Two lengths, as in "10px 20px", give
			// Create(10px, 20px).
			if (firstIsAuto & secondIsAuto)
			{
				return new BackgroundSize?(BackgroundSize.Sized);
			}
			if (!firstIsAuto & secondIsAuto)
			{
				return new BackgroundSize?(BackgroundSize.FromFirst(firstLength));
			}
			if (firstIsAuto && !secondIsAuto)
			{
				return new BackgroundSize?(BackgroundSize.FromSecond(secondLength));
			}
			return new BackgroundSize?(BackgroundSize.Create(firstLength, secondLength));
		}
		}
	}

	/// <summary>
	/// Reads one or two repeat keywords. Two keywords map directly to RepeatNoRepeat and
	/// NoRepeatRepeat, a lone style is used for both axes, and two styles become Create(first,
	/// second).
	/// </summary>
	internal static BackgroundRepeat? ParseBackgroundRepeat(ComponentValueReader reader)
	{
		CssPropertyValue first = CssTreeParser.ReadValue(reader);
		if (first == null)
		{
			return null;
		}
		CssPropertyValue second;
		CssPropertyValue.ValueKind kind = first.GetKind();
		// Each global keyword returns its own static BackgroundRepeat value, and a length or the
		// important flag returns null. Any kind that is not listed here and is not a keyword
		// throws.
		switch (kind)
		{
		case CssPropertyValue.ValueKind.Inherit:
			return new BackgroundRepeat?(BackgroundRepeat.SpaceHorizontal);
		case CssPropertyValue.ValueKind.Initial:
			return new BackgroundRepeat?(BackgroundRepeat.RoundHorizontal);
		case CssPropertyValue.ValueKind.Unset:
			return new BackgroundRepeat?(BackgroundRepeat.NoRepeatHorizontal);
		case CssPropertyValue.ValueKind.Length:
			return null;
		case CssPropertyValue.ValueKind.ImportantFlag:
			return null;
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069025196), first.GetKind(), (int)first.GetKind(), StringResolver.Resolve(-1069024379)));
		case CssPropertyValue.ValueKind.Keyword:
			// These two keywords are complete on their own and return without reading a second
			// value.
			if (first.GetKeyword().Equals(StringResolver.Resolve(-1069024439), StringComparison.OrdinalIgnoreCase))
			{
				return new BackgroundRepeat?(BackgroundRepeat.RepeatNoRepeat);
			}
			if (first.GetKeyword().Equals(StringResolver.Resolve(-1069024422), StringComparison.OrdinalIgnoreCase))
			{
				return new BackgroundRepeat?(BackgroundRepeat.NoRepeatRepeat);
			}
			// Any other keyword must name a repeat style, and an unknown one returns null.
			BackgroundRepeat.RepeatStyle? firstStyle = ParseRepeatStyle(first.GetKeyword());
			if (!firstStyle.HasValue)
			{
				return null;
			}
			reader.ConsumeWhitespace();
			// A lone style followed by ";" returns Create(style, style), so both axes get the same
			// style.
			if (reader.IsSemicolonAhead())
			{
				return new BackgroundRepeat?(BackgroundRepeat.Create(firstStyle.Value, firstStyle.Value));
			}
			second = CssTreeParser.ReadValue(reader);
			if (second == null)
			{
				return null;
			}
			// The second value must be a keyword naming a style. A global keyword or a length
			// returns null, and any other kind throws.
			if (second.IsGlobalKeyword())
			{
				return null;
			}
			if (second.GetKind() == CssPropertyValue.ValueKind.Length)
			{
				return null;
			}
			if (second.GetKind() == CssPropertyValue.ValueKind.Keyword)
			{
				BackgroundRepeat.RepeatStyle? secondStyle = ParseRepeatStyle(second.GetKeyword());
				if (!secondStyle.HasValue)
				{
					return null;
				}
				return new BackgroundRepeat?(BackgroundRepeat.Create(firstStyle.Value, secondStyle.Value));
			}
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069025196), second.GetKind(), (int)second.GetKind(), StringResolver.Resolve(-1069024379)));
		}
	}

	/// <summary>
	/// Maps a keyword case-insensitively to one of four RepeatStyle members, or to null when none
	/// match. The caller turns null into a failed parse.
	/// </summary>
	private static BackgroundRepeat.RepeatStyle? ParseRepeatStyle(string keyword)
	{
		if (keyword.Equals(StringResolver.Resolve(-1069024405), StringComparison.OrdinalIgnoreCase))
		{
			return new BackgroundRepeat.RepeatStyle?(BackgroundRepeat.RepeatStyle.Repeat);
		}
		if (keyword.Equals(StringResolver.Resolve(-1069024410), StringComparison.OrdinalIgnoreCase))
		{
			return new BackgroundRepeat.RepeatStyle?(BackgroundRepeat.RepeatStyle.Space);
		}
		if (keyword.Equals(StringResolver.Resolve(-1069024398), StringComparison.OrdinalIgnoreCase))
		{
			return new BackgroundRepeat.RepeatStyle?(BackgroundRepeat.RepeatStyle.Round);
		}
		if (keyword.Equals(StringResolver.Resolve(-1069024498), StringComparison.OrdinalIgnoreCase))
		{
			return new BackgroundRepeat.RepeatStyle?(BackgroundRepeat.RepeatStyle.NoRepeat);
		}
		return null;
	}

	/// <summary>
	/// Builds a BackgroundImageValue holding loaded images and plain URL strings. Recognised
	/// identifiers return a shared static value instead. An empty or malformed list adds an error
	/// and returns null. A blank url, a failed load, an unusable function or an unexpected item
	/// only adds an error, and parsing goes on.
	/// </summary>
	internal static BackgroundImageValue ParseBackgroundImage(ComponentValueReader reader, ValueItemList errors)
	{
		reader.ConsumeWhitespace();
		// The first item is checked before the loop to catch a leading semicolon, an identifier,
		// or a token kind that cannot start an image. A url token or any block is rewound so the
		// loop reads it again.
		ComponentValue first = reader.Consume();
		if (first == null)
		{
			errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069024482)));
			return null;
		}
		if (first.GetKind() == ComponentValue.BlockKind.LiteralValue)
		{
			Token token = first.GetToken();
			if (token.GetTokenKind() == CssTokenKind.SemicolonToken)
			{
				errors.Add(new NamedOwner(first.GetRawValue(), StringResolver.Resolve(-1069024556)));
				// The semicolon is pushed back so the reader still sees the end of the
				// declaration.
				reader.Rewind(1);
				return null;
			}
			if (token.GetTokenKind() == CssTokenKind.IdentToken)
			{
				string name = ((IdentifierValue)token).GetName();
				// Four identifiers are recognised, each returning a static BackgroundImageValue.
				// Any other identifier is reported by name.
				if (StringResolver.Resolve(-1069024623).Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return BackgroundImageValue.Default;
				}
				if (StringResolver.Resolve(-1069031508).Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return BackgroundImageValue.Inherit;
				}
				if (StringResolver.Resolve(-1069031580).Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return BackgroundImageValue.Initial;
				}
				if (StringResolver.Resolve(-1069031620).Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return BackgroundImageValue.Unset;
				}
				errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069024594), name)));
				return null;
			}
			// Among literal tokens, only a url token may start the list.
			if (token.GetTokenKind() != CssTokenKind.UrlToken)
			{
				errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069024654), token.GetTokenKind())));
				return null;
			}
			reader.Rewind(1);
		}
		else
		{
			reader.Rewind(1);
		}
		BackgroundImageValue result = new BackgroundImageValue();
		// Each pass reads one item and then one separator. A comma continues the loop, a semicolon
		// is rewound and ends it, and anything else returns null.
		while (!reader.IsAtEnd())
		{
			reader.ConsumeWhitespace();
			ComponentValue item = reader.Consume();
			if (item == null)
			{
				// If input runs out where an item is expected, the collected entries are kept and
				// the error carries their count. For example, two URLs and one image give 3. With
				// nothing collected, null is returned.
				if (result.GetImages().Count > 0 || result.GetUrls().Count > 0)
				{
					errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.Resolve(-1069023777), result.GetImages().Count + result.GetUrls().Count)));
					return result;
				}
				errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069023814)));
				return null;
			}
			if (item.GetKind() == ComponentValue.BlockKind.LiteralValue && item.GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
			{
				reader.Rewind(1);
				// A semicolon where an item is expected, as after a trailing comma, returns the
				// collected result without an error. With nothing collected, it reports an error
				// and returns null.
				if (result.GetImages().Count == 0 && result.GetUrls().Count == 0)
				{
					errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069023983)));
					return null;
				}
				return result;
			}
			if (item.GetKind() == ComponentValue.BlockKind.LiteralValue && item.GetToken().GetTokenKind() == CssTokenKind.UrlToken)
			{
				UrlTokenNode urlToken = (UrlTokenNode)item.GetToken();
				string url = urlToken.GetName();
				// A blank url only adds an error, and the loop goes on to the separator.
				if (StringHelpers.IsBlank(url))
				{
					errors.Add(new NamedOwner(urlToken.GetParent(), StringResolver.Resolve(-1069024100)));
				}
				else if (url.StartsWith(StringResolver.Resolve(-1069069086), StringComparison.OrdinalIgnoreCase))
				{
					IImageResource image = ImageLoader.LoadImage(url, Guid.NewGuid().ToString(), false);
					if (image == null)
					{
						errors.Add(new NamedOwner(urlToken.GetParent(), StringResolver.Resolve(-1069024182)));
					}
					else
					{
						result.GetImages().Add((IImage)image);
					}
				}
				else
				{
					result.GetUrls().Add(url);
				}
			}
			else if (item.GetKind() == ComponentValue.BlockKind.SimpleBlock)
			{
				errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069024205), item.ToString())));
				return null;
			}
			else if (item.GetKind() == ComponentValue.BlockKind.FunctionBlock)
			{
				// Function blocks go to CssParser.ParseFunction, which also reports into errors. A
				// null result adds one more error naming the function, and parsing continues.
				ArgumentList function = item.GetFunctionBlock();
				IEmbeddedImage image = CssParser.ParseFunction(function, errors);
				if (image != null)
				{
					result.GetImages().Add((IImage)image);
				}
				else
				{
					errors.Add(new NamedOwner(function.GetSpan(), string.Format(StringResolver.Resolve(-1069023329), function.ToString())));
				}
			}
			else
			{
				errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069023463), item.ToString())));
			}
			reader.ConsumeWhitespace();
			ComponentValue separator = reader.Consume();
			// Input ending right after an item is handled like a missing item: the collected
			// entries are kept with a count error, or null is returned when nothing was collected.
			if (separator == null)
			{
				if (result.GetImages().Count > 0 || result.GetUrls().Count > 0)
				{
					errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.Resolve(-1069023777), result.GetImages().Count + result.GetUrls().Count)));
					return result;
				}
				errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069023814)));
				return null;
			}
			if (separator.GetKind() == ComponentValue.BlockKind.LiteralValue && separator.GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
			{
				reader.Rewind(1);
				break;
			}
			if (separator.GetKind() == ComponentValue.BlockKind.LiteralValue && separator.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
			{
				reader.ConsumeWhitespace();
				continue;
			}
			errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069023508), separator.ToString(), separator.GetKind())));
			return null;
		}
		// The loop is left through the semicolon break, or through IsAtEnd after a comma. An empty
		// result at that point is an error.
		if (result.GetImages().Count > 0 || result.GetUrls().Count > 0)
		{
			return result;
		}
		errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069023680)));
		return null;
	}
}
