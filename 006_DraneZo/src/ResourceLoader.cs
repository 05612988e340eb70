/*
 * Parses text that passes LayoutUtils.IsDelimitedLiteral and lays it out through a
 * TextLayoutEngine on the shared Context. When the text starts with one of four marker prefixes,
 * Parse first switches Context to centred alignment and passes 4 plus extraIndent to
 * __nc550073ef5f7046b6637ff38. It then restores alignment and other state afterwards, so these
 * settings hold only for this one text. Rendered pieces either become one result through the
 * shared provider, or are grouped into a Context collection, in which case Parse returns null.
 * Registration adds the parser under eight keys, and four of those keys are the marker prefixes.
 */
using System.Collections.Generic;

/// <summary>
/// Parses marker-prefixed text and lays it out as centred lines.
/// </summary>
internal sealed class ResourceLoader : LocalizedParser
	{
		/// <summary>
		/// Set to 0 or 2 on each marked parse. It is added to 4 both when setting the value and
		/// when restoring it.
		/// </summary>
		private float extraIndent;

		/// <summary>
		/// Tests whether the specified text can be parsed.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>True if the text is a delimited literal.</returns>
		public override bool CanParse(string text)
		{
			// A true result from Source rejects every text before the literal test runs.
			if (Source.__n60636f7c33b35b6c8b30c003())
				return false;

			return LayoutUtils.IsDelimitedLiteral(text);
		}

		/// <summary>
		/// Parses the specified text.
		/// </summary>
		/// <param name="text">The text.</param>
		public override ParseResult Parse(string text)
		{
			// The plain marker is also one of the four marked prefixes, so isPlainMarker is true
			// only when isMarked is.
			bool isMarked = StartsWithMarker(text);
			bool isPlainMarker = StartsWithPlainMarker(text);

			if (isMarked)
			{
				Context.__n4130b9aa1d5e4557921fb5bf(true);
				Context.__n4278ca632b180edcaadeb630(true);
				Context.__n39d3cbae1d45a0d00efa1042().ghnv(false);
				Context.__ned7bd5f068971141bff5840f(TextAlignment4.Center);
				Context.__ncc4e45d18d46ff7f4f5441bb(TextAlignment4.Center);

				float position = Context.__nf0bcdc92d4efcc1106f259b0();
				// If the getter returns float.MinValue, extraIndent is 0; any other value gives 2,
				// so the value passed next is 4 or 6.
				extraIndent = position.Equals(float.MinValue) ? 0f : 2f;
				Context.__nc550073ef5f7046b6637ff38(4f + extraIndent);
			}

			TextLayoutEngine engine = new TextLayoutEngine(Context);
			List<ParseResult> results = engine.Render(text);
			Context.__n67206bf16080d96ac3d76d42(results);

			ParseResult result = null;
			// Empty layout output leaves result null.
			if (results.Count > 0)
			{
				// A single result is built only when both Context checks are false. Otherwise the
				// pieces are grouped, stored on Context, and null is returned.
				if (!Context.__n74ef283e775b4655a4fe4aef() && !Context.__n983b5229357656f700594fe6())
				{
					result = SharedState.GetInstance().GetProvider().__ncb72f4f1a6b4b3731fb84a88(results.ToArray());
				}
				else
				{
					ParseResult group = ShapeOps.MakeGroup(Context, results.ToArray());
					Context.__nd1f6d890bc1cddfa42c1ca1d().Add(group);
				}
			}

			// Restoration is skipped for unmarked text because nothing was changed for it.
			if (isMarked)
			{
				// Restore the original state
				if (isPlainMarker)
					Context.__n4c1f7dcefcb47c82dad16135(Context.__n452534d0b5f5ac9d5a8e292e());
				else
					Context.__n4278ca632b180edcaadeb630(true);

				// Alignment is reset from a Context getter rather than from a saved copy of the
				// value replaced above.
				Context.__ncc4e45d18d46ff7f4f5441bb(Context.__nf774845dfb5afddcb4120140());
				Context.__nc550073ef5f7046b6637ff38(4f + extraIndent);
			}

			// This reset runs for every text, marked or not.
			Context.__n4130b9aa1d5e4557921fb5bf(false);
			__n323eae652a9aad5cdad4f7da(null);
			return result;
		}

        private static bool StartsWithMarker(string text)
        {
            return text.StartsWith(StringDecoder2.GetString(1580838770)) ||
                   text.StartsWith(StringDecoder2.GetString(1579507299)) ||
                   text.StartsWith(StringDecoder2.GetString(1580465923)) ||
                   text.StartsWith(StringDecoder2.GetString(1579507245));
        }

        private static bool StartsWithPlainMarker(string text)
        {
            return text.StartsWith(StringDecoder2.GetString(1579507245));
        }

        /// <summary>
        /// Registers this parser under its keys.
        /// </summary>
        /// <param name="parsers">The parser table.</param>
        internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
        {
            // Dictionary.Add throws on a duplicate key, so registering into a table that already
            // holds any of these keys fails partway through.
            parsers.Add(StringDecoder2.GetString(1580711834), this);
            parsers.Add(StringDecoder2.GetString(1581234405), this);
            parsers.Add(StringDecoder2.GetString(1579506043), this);
            parsers.Add(StringDecoder2.GetString(1580838770), this);
            parsers.Add(StringDecoder2.GetString(1580465923), this);
            parsers.Add(StringDecoder2.GetString(1579507299), this);
            parsers.Add(StringDecoder2.GetString(1579507245), this);
            parsers.Add(StringDecoder2.GetString(1579505985), this);
        }
    }
