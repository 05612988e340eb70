/// <summary>
/// Differs from <see cref="System.Exception">System.Exception</see> in that it allows the
/// <see cref="Message">Message</see> string to be built upon request.
/// </summary>
internal sealed class ChainedParseException : System.Exception {
	/// <summary>
	/// True only when the token-and-positions constructor was used; when false, Message returns the
	/// base text unchanged.
	/// </summary>
	protected bool hasDetails;

	public jai currentToken;
	/// <summary>
	/// Each row is a sequence of indexes into names; Message gives a row ending in a nonzero index
	/// an extra suffix.
	/// </summary>
	public long[][] errorPositions;
	public string[] names;
	protected string lineSeparator = StringTable5.Lookup(-844753847);

	/// <summary>
	/// Creates a new <see cref="ChainedParseException">ChainedParseException</see>
	/// with parameters to build <see cref="Message">Message</see> from.
	/// </summary>
	public ChainedParseException(jai a, long[][] b, string[] c) : base(string.Empty) {
		// Passes an empty base message, because Message rebuilds its text from these fields on
		// every read.
		hasDetails = true;
		currentToken = a;
		errorPositions = b;
		names = c;
	}

	/// <inheritdoc/>
	public ChainedParseException() {
		hasDetails = false;
	}

	/// <inheritdoc/>
	public ChainedParseException(string a) : base(a) {
		hasDetails = false;
	}

	public override string Message {
		get {
			if (!hasDetails) return base.Message;

			System.Text.StringBuilder b = new System.Text.StringBuilder();
			int max = 0;
			int i;
			// Each row of errorPositions becomes one line of names. max records the longest row,
			// and that length bounds how many tokens are echoed below.
			for (i = 0; i < errorPositions.Length; i++) {
				if (max < errorPositions[i].Length) max = errorPositions[i].Length;

				for (var j = 0; j < errorPositions[i].Length; j++) b.Append(names[errorPositions[i][j]]).Append(' ');

				if (errorPositions[i][errorPositions[i].Length - 1] != 0) b.Append(StringTable5.Lookup(-844336599));

				b.Append(lineSeparator).Append(StringTable5.Lookup(-844736347));
			}

			string a;
			jai c;
			a = StringTable5.Lookup(-843779375);
			// Tokens are walked from currentToken.cgky along cgky links, one per step up to max. A
			// token whose cgks is 0 prints names[0] and ends the walk.
			c = currentToken.cgky;

			for (int g = 0; g < max; g++) {
				if (g != 0) a += StringTable5.Lookup(-844756260);

				if (c.cgks == 0) {
					a += names[0];
					break;
				} else {
					a += EscapeLiteral(c.cgkx);
					c = c.cgky;
				}
			}

			// The two position values are read from the first token after currentToken, not from
			// the last token echoed.
			a = a + StringTable5.Lookup(-843779347) + currentToken.cgky.cgkt + StringTable5.Lookup(-843779391) + currentToken.cgky.cgku;
			a = a + StringTable5.Lookup(-844757322) + lineSeparator;

			// The heading text differs for exactly one row versus several rows.
			if (errorPositions.Length == 1) {
				a = a + StringTable5.Lookup(-843779332) + lineSeparator +  StringTable5.Lookup(-844736347);
			} else {
				a = a + StringTable5.Lookup(-843779433) + lineSeparator + StringTable5.Lookup(-844736347);
			}

			a += b.ToString();

			return a;
		}
	}

	/// <summary>
	/// Drops null characters and gives common control characters, quotes and backslashes fixed
	/// replacements. Any other character outside 0x20 to 0x7E is written as a prefix plus the last
	/// four characters of its formatted code, and everything else is copied unchanged.
	/// </summary>
	protected string EscapeLiteral(string a) {
		System.Text.StringBuilder b = new System.Text.StringBuilder();

		for (int c = 0; c < a.Length; c++) {
			switch (a[c]) {
			case '\u0000': continue;
			case '\b': b.Append(StringTable5.Lookup(-844770815)); continue;
			case '\t': b.Append(StringTable5.Lookup(-844754842)); continue;
			case '\n': b.Append(StringTable5.Lookup(-844754849)); continue;
			case '\f': b.Append(StringTable5.Lookup(-845015861)); continue;
			case '\r': b.Append(StringTable5.Lookup(-844754835)); continue;
			case '"': b.Append(StringTable5.Lookup(-843613667)); continue;
			case '\\': b.Append(StringTable5.Lookup(-844711616)); continue;
			case '\'': b.Append(StringTable5.Lookup(-844375510)); continue;
			}

			char e = a[c];

			if (e < 0x20 || e > 0x7e) {
				string f = StringTable5.Lookup(-843809224) + ((int)e).ToString(StringTable5.Lookup(-844726322));
				// Only the last four characters of the formatted code are kept, so every escaped
				// character ends with a tail of the same width.
				b.Append(StringTable5.Lookup(-845015854) + f.Substring(f.Length - 4));
			} else {
				b.Append(e);
			}
		}

		return b.ToString();
	}
}
