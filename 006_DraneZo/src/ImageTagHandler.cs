/*
 * Handles an image tag: the path lies between the first '{' and the next '}', and an optional
 * bracketed size comes before '{'. The created image becomes the context result and joins the
 * recording when one is active, and the text after '}' goes to ParseRemainder; Parse itself
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

internal sealed class ImageTagHandler : LocalizedParser {
	public override bool CanParse(string text) {
		return text.StartsWith(StringDecoder2.GetString(1579450956));
	}

	public override ParseResult Parse(string text) {
		int open = text.IndexOf('{');
		int close = text.IndexOf('}', open);
		string path = text.Substring(open + 1, close - (open + 1));
		IObjectFactory factory = Source.GetObjectFactory();
		// Without an object factory the path is joined to the source's base directory with '/'.
		if (factory == null) {
			path = Source.GetBaseDirectory() + Path.AltDirectorySeparatorChar + path;
		}

		SizeF size = ParseSize(text.Substring(0, open));
		ParseResult result = null;
		// NaN in both means no '[' came before '{', so the overload without a size is used.
		if (float.IsNaN(size.Width) && float.IsNaN(size.Height)) {
			result = Context.CreateImage(path, factory);
		} else {
			result = Context.CreateImage(path, size.Width, size.Height, factory);
		}

		Context.SetResult(LayoutUtils.WrapInList(result));
		if (Context.IsRecording()) {
			Context.GetRecorded().Add(result);
		}

		ParseRemainder(LayoutUtils.TrimAfterMarker(text.Substring(close + 1)));
		return null;
	}

	private static SizeF ParseSize(string text) {
		int open = text.IndexOf('[');
		if (open == -1) {
			return new SizeF(float.NaN, float.NaN);
		}

		int close = text.IndexOf(']', open);
		string content = text.Substring(open + 1, close - (open + 1));
		Regex regex = new Regex(StringDecoder2.GetString(1579450965));
		Match match = regex.Match(content);
		if (match.Success) {
			string width = match.Groups[1].Value;
			string height = match.Groups[2].Value;
			return new SizeF(float.Parse(width, System.Globalization.CultureInfo.InvariantCulture), float.Parse(height, System.Globalization.CultureInfo.InvariantCulture));
		}

		// A bracket whose content does not match gives 0 by 0, which is passed on as an explicit
		// size rather than a missing one.
		return new SizeF(0f, 0f);
	}

	internal override void Register(Dictionary<string, LocalizedParser> parsers) {
		parsers.Add(StringDecoder2.GetString(1579450956), this);
	}
}
