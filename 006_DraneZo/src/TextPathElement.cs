/*
 * Lays out SVG text glyphs and pulls plain text out of PDF content streams. TextPathElement runs
 * its layout lazily: Draw, ComputeFilterRegion and GetBounds call EnsureLayout, which hides and
 * collapses whitespace glyphs and gives each visible glyph an advance offset along the horizontal
 * or vertical axis. Helper methods resolve writing-mode and text-orientation by walking up parent
 * elements, copy x/y/dx/dy/rotate lists onto per-glyph slots, and spread or stretch glyphs to fit
 * a text length. PdfTextStreamParser first runs the stream's filters unless the data is already
 * decoded. It then scans BT…ET blocks, maps each string operand through the font chosen by the
 * last Tf, and appends the result to one StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
internal sealed partial class TextPathElement: SvgElementNode {
	/// <summary>
	/// Set at the start of EnsureLayout, before any work is done, so later or re-entrant calls
	/// return at once; Clone copies it.
	/// </summary>
	private bool layoutDone;
	/// <summary>
	/// True only while CollectPositions is visiting the children of an SvgTextPath owner.
	/// ApplyPositions reads it to limit the custom slots and to clear the coordinate that the path
	/// supplies.
	/// </summary>
	private bool inTextPath;
	/// <summary>
	/// Resolved from the owner's writing mode in EnsureLayout. It picks which axis receives
	/// offsets, positions and stretching.
	/// </summary>
	private bool isHorizontal;
	/// <summary>
	/// Walks the node tree depth-first. Each element's glyph run starts at slot glyphs[0].djie in
	/// the shared arrays, and positioned owners write their attribute lists into those slots.
	/// </summary>
	private void CollectPositions(FilterNode node, SettingsAdapter[] settings, float?[] xs, float?[] ys, float?[] dxs, float?[] dys) {
		SvgElementNode elementNode = node as SvgElementNode;
		if (elementNode == null) {
			return;
		}
		List<GlyphInfo2> glyphs = dcte(elementNode.GetInputs());
		// An element with no glyphs returns before recursing, so none of its children are visited.
		if (glyphs.Count == 0) {
			return;
		}
		int first = glyphs[0].djie;
		PositionedElement4 positioned = elementNode.GetOwnerElement() as PositionedElement4;
		if (positioned != null) {
			ApplyPositions(glyphs, positioned.X.AnimVal, positioned.Y.AnimVal, positioned.Dx.AnimVal, positioned.Dy.AnimVal, positioned.Rotate.AnimVal, settings, xs, ys, dxs, dys);
		} else if (elementNode.GetOwnerElement() is SvgTextPath) {
			settings[first].isCustom = true;
			inTextPath = true;
		}
		foreach (FilterNode child in elementNode) {
			CollectPositions(child, settings, xs, ys, dxs, dys);
		}
		if (elementNode.GetOwnerElement() is SvgTextPath) {
			inTextPath = false;
		}
	}
	/// <summary>
	/// Fits the visible run to the owner's textLength along the layout axis. It either adds equal
	/// gaps between glyphs or scales their positions when LengthAdjust is 2.
	/// </summary>
	private void ApplyTextLength(List<GlyphInfo2> glyphs, SettingsAdapter[] settings) {
		SvgTextContentElement textElement = GetOwnerElement() as SvgTextContentElement;
		if (textElement == null) {
			return;
		}
		LengthValue textLength = textElement.TextLength.AnimVal;
		if (textLength == null || textLength.Value <= 0f) {
			return;
		}
		// The target is converted with the same unit context that ApplyPositions uses for the
		// horizontal coordinate.
		float targetLength = (float)CssValueConverter.ConvertUnit(textLength, (Canvas)Viewport, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option14);
		if (targetLength <= 0f) {
			return;
		}
		float min = float.PositiveInfinity;
		float max = float.NegativeInfinity;
		int count = 0;
		// The actual length runs from the smallest start to the largest start+extent over enabled,
		// non-hidden slots. For example, starts 0 and 90 with extents 10 give 0..100.
		for (int i = 0; i < settings.Length; i++) {
			if (settings[i].isEnabled && !settings[i].IsHidden()) {
				++count;
				float position = isHorizontal ? settings[i].GetOpacity() : settings[i].GetSharpness();
				float extent = isHorizontal ? settings[i].GetScale() : settings[i].GetSettings().GetScaledHeight();
				min = Math.Min(min, position);
				max = Math.Max(max, position + extent);
			}
		}
		if (count == 0 || float.IsPositiveInfinity(min)) {
			return;
		}
		float actualLength = max - min;
		// Differences below 0.01 count as already fitting, which avoids needless rewrites from
		// float noise.
		if (actualLength <= 0f || Math.Abs(actualLength - targetLength) < 0.01f) {
			return;
		}
		bool stretchGlyphs = textElement.LengthAdjust.AnimVal == 2;
		// For a target of 110, an actual of 100 and 5 glyphs, extraSpacing is 10/4 = 2.5, so the
		// glyphs shift by 0, 2.5, 5, 7.5 and 10 and the last glyph ends exactly at the target.
		// Math.Max keeps a single glyph from dividing by zero.
		float extraSpacing = stretchGlyphs ? 0f : (targetLength - actualLength) / Math.Max(1, count - 1);
		float scale = stretchGlyphs ? targetLength / actualLength : 1f;
		float accumulated = 0f;
		bool isFirst = true;
		for (int i = 0; i < settings.Length; i++) {
			if (settings[i].isEnabled && !settings[i].IsHidden()) {
				float offset = (isHorizontal ? settings[i].GetOpacity() : settings[i].GetSharpness()) - min;
				// In stretch mode the offsets from min are multiplied. For a target of 150 and an
				// actual of 100 the scale is 1.5, so a glyph at offset 40 moves to min+60.
				float newPosition = stretchGlyphs ? min + offset * scale : min + offset + (isFirst ? 0f : accumulated);
				if (isHorizontal) {
					settings[i].SetOpacity(newPosition);
				} else {
					settings[i].SetSharpness(newPosition);
				}
				if (stretchGlyphs) {
					if (isHorizontal) {
						settings[i].GetSettings().Scale = scale;
					} else {
						settings[i].GetSettings().Tracking = scale;
					}
				} else {
					accumulated += extraSpacing;
				}
				isFirst = false;
			}
		}
	}
	/// <summary>
	/// Copies the list values onto consecutive enabled slots starting at the run's first glyph.
	/// listIndex advances only for enabled slots, so disabled glyphs consume no list entry.
	/// </summary>
	private void ApplyPositions(List<GlyphInfo2> glyphs, LengthList xList, LengthList yList, LengthList dxList, LengthList dyList, SvgNumberList rotateList, SettingsAdapter[] settings, float?[] xs, float?[] ys, float?[] dxs, float?[] dys) {
		int first = glyphs[0].djie;
		ulong customLimit;
		// Inside a text path only the along-path list marks slots as custom. Elsewhere the longer
		// of the x and y lists does.
		if (inTextPath) {
			customLimit = isHorizontal ? xList.Length : yList.Length;
		} else {
			customLimit = Math.Max(xList.Length, yList.Length);
		}
		int count = glyphs.Count;
		ulong listIndex = 0ul;
		for (int i = 0; i < count; i++) {
			if (settings[first + i].isEnabled) {
				if (listIndex < customLimit) {
					settings[first + i].isCustom = true;
				}
				if (listIndex < xList.Length) {
					// In horizontal mode x uses one unit context and y the other. Vertical mode
					// swaps them, so each value is converted against its own axis.
					xs[first + i] = isHorizontal ? (float)CssValueConverter.ConvertUnit(xList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option14) : (float)CssValueConverter.ConvertUnit(xList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580725828)).bbms(TagKind.Option14);
				}
				// Inside a vertical text path, each glyph's x is cleared; the path supplies
				// that coordinate.
				if (inTextPath && !isHorizontal) {
					xs[first + i] = default(float?);
				}
				if (listIndex < yList.Length) {
					ys[first + i] = isHorizontal ? (float)CssValueConverter.ConvertUnit(yList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580725828)).bbms(TagKind.Option14) : (float)CssValueConverter.ConvertUnit(yList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option14);
				}
				// Inside a horizontal text path, y is cleared because the path supplies it.
				if (inTextPath && isHorizontal) {
					ys[first + i] = default(float?);
				}
				if (listIndex < dxList.Length) {
					dxs[first + i] = isHorizontal ? (float)CssValueConverter.ConvertUnit(dxList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option14) : (float)CssValueConverter.ConvertUnit(dxList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580725828)).bbms(TagKind.Option14);
				}
				if (listIndex < dyList.Length) {
					dys[first + i] = isHorizontal ? (float)CssValueConverter.ConvertUnit(dyList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580725828)).bbms(TagKind.Option14) : (float)CssValueConverter.ConvertUnit(dyList[listIndex], (Canvas)Viewport, StringDecoder2.GetString(1580724628)).bbms(TagKind.Option14);
				}
				// Rotate values are used by index, and the last one repeats for the remaining
				// glyphs. For example, [10, 20] over four glyphs gives 10, 20, 20, 20. An empty
				// list leaves the radius untouched.
				if (listIndex < rotateList.Length) {
					settings[first + i].SetRadius(rotateList[listIndex].Value);
				} else if (rotateList.Length > 0ul) {
					settings[first + i].SetRadius(rotateList[rotateList.Length - 1ul].Value);
				}
				listIndex++;
			}
		}
	}
	/// <summary>
	/// Null, empty or whitespace counts as horizontal. Otherwise the trimmed value is compared
	/// case-insensitively against a fixed set of mode names, and anything unmatched is treated as
	/// vertical.
	/// </summary>
	private static bool IsHorizontalMode(string value) {
		if (value == null || string.IsNullOrWhiteSpace(value)) {
			return true;
		}
		string mode = value.Trim();
		if (string.Equals(mode, StringDecoder2.GetString(1580409191), StringComparison.OrdinalIgnoreCase)) {
			return true;
		}
		return string.Equals(mode, StringDecoder2.GetString(1580409291), StringComparison.OrdinalIgnoreCase) || string.Equals(mode, StringDecoder2.GetString(1580578991), StringComparison.OrdinalIgnoreCase) || string.Equals(mode, StringDecoder2.GetString(1580409282), StringComparison.OrdinalIgnoreCase) || string.Equals(mode, StringDecoder2.GetString(1580409301), StringComparison.OrdinalIgnoreCase);
	}
	/// <summary>
	/// A non-blank value from the element's style wins over the attribute of the same name. If
	/// neither gives a value the result is null.
	/// </summary>
	private static string GetWritingModeValue(SvgElement element) {
		if (element == null) {
			return null;
		}
		CssValue3 value = element.Style != null ? element.Style.__nb775c25076489ab91c042c6b(StringDecoder2.GetString(1580657631)) : null;
		if (value != null && value.CSSText != null && !string.IsNullOrWhiteSpace(value.CSSText)) {
			return value.CSSText;
		}
		if (element.HasAttribute(StringDecoder2.GetString(1580657631))) {
			return element.GetAttribute(StringDecoder2.GetString(1580657631));
		}
		return null;
	}
	/// <summary>
	/// One keyword defers to the parent, another forces horizontal, and a missing value also climbs
	/// to the parent. Running out of ancestors yields horizontal. Unlike IsHorizontalMode, these
	/// two keyword checks compare the value untrimmed.
	/// </summary>
	private static bool IsHorizontalWritingMode(SvgElement element) {
		if (element == null) {
			return true;
		}
		string mode = GetWritingModeValue(element);
		if (mode != null && !string.IsNullOrWhiteSpace(mode)) {
			if (string.Equals(mode, StringDecoder2.GetString(1580722336), StringComparison.OrdinalIgnoreCase)) {
				return IsHorizontalWritingMode(element.ParentElement as SvgElement);
			}
			if (string.Equals(mode, StringDecoder2.GetString(1580457627), StringComparison.OrdinalIgnoreCase)) {
				return true;
			}
			return IsHorizontalMode(mode);
		}
		return IsHorizontalWritingMode(element.ParentElement as SvgElement);
	}
	private static string GetTextOrientationValue(SvgElement element) {
		if (element == null) {
			return null;
		}
		CssValue3 value = element.Style != null ? element.Style.__nb775c25076489ab91c042c6b(StringDecoder2.GetString(1580381677)) : null;
		if (value != null && value.CSSText != null && !string.IsNullOrWhiteSpace(value.CSSText)) {
			return value.CSSText;
		}
		if (element.HasAttribute(StringDecoder2.GetString(1580381677))) {
			return element.GetAttribute(StringDecoder2.GetString(1580381677));
		}
		return null;
	}
	/// <summary>
	/// Maps the resolved text-orientation to a palette value. Unset or unmatched values climb to
	/// the parent, and a null element or one special keyword returns afyr.
	/// </summary>
	private static CssValue3 GetTextOrientation(SvgElement element) {
		if (element == null) {
			return ValueCatalog.Palette.afyr;
		}
		string orientation = GetTextOrientationValue(element);
		if (orientation != null && !string.IsNullOrWhiteSpace(orientation)) {
			if (string.Equals(orientation, StringDecoder2.GetString(1580722336), StringComparison.OrdinalIgnoreCase)) {
				return GetTextOrientation(element.ParentElement as SvgElement);
			}
			if (string.Equals(orientation, StringDecoder2.GetString(1580457627), StringComparison.OrdinalIgnoreCase)) {
				return ValueCatalog.Palette.afyr;
			}
			// The six orientation names are matched only after trimming and lower-casing, so case
			// and surrounding spaces do not matter here.
			string normalized = orientation.Trim().ToLowerInvariant();
			if (normalized == StringDecoder2.GetString(1580408984)) {
				return ValueCatalog.Palette.afyr;
			}
			if (normalized == StringDecoder2.GetString(1580409004)) {
				return ValueCatalog.Palette.afys;
			}
			if (normalized == StringDecoder2.GetString(1580408994)) {
				return ValueCatalog.Palette.afyt;
			}
			if (normalized == StringDecoder2.GetString(1580409673)) {
				return ValueCatalog.Palette.afyu;
			}
			if (normalized == StringDecoder2.GetString(1580409685)) {
				return ValueCatalog.Palette.afyv;
			}
			if (normalized == StringDecoder2.GetString(1580409706)) {
				return ValueCatalog.Palette.afyw;
			}
		}
		return GetTextOrientation(element.ParentElement as SvgElement);
	}
	/// <summary>
	/// Adds a rotation to every slot's radius. afys leaves all slots alone, and afyu turns them by
	/// -90 degrees while every other value turns them by +90. Under afyr, characters that
	/// IsUprightCharacter accepts are skipped.
	/// </summary>
	private static void ApplyTextOrientation(SettingsAdapter[] settings, CssValue3 orientation) {
		if (settings == null || settings.Length == 0) {
			return;
		}
		if (orientation == (CssValue3)ValueCatalog.Palette.afys) {
			return;
		}
		bool isMixed = orientation == (CssValue3)ValueCatalog.Palette.afyr;
		float angle = 0f;
		if (orientation == (CssValue3)ValueCatalog.Palette.afyu) {
			angle = -90f;
		} else {
			angle = 90f;
		}
		for (int i = 0; i < settings.Length; i++) {
			if (!isMixed || !IsUprightCharacter(settings[i].GetSettings().djid)) {
				SettingsAdapter setting = settings[i];
				setting.SetRadius(setting.GetRadius() + angle);
			}
		}
	}
	/// <summary>
	/// Codes of 127 and below, including zero and negatives, are never upright. Above that, only
	/// the listed inclusive Unicode ranges count, which cover East Asian blocks such as CJK
	/// ideographs, kana and Hangul.
	/// </summary>
	private static bool IsUprightCharacter(int code) {
		if (!(code > 0)) {
			return false;
		}
		if (!(code > 127)) {
			return false;
		}
		if (CharClass.hakc(code, 12288, 12351) || CharClass.hakc(code, 12352, 12447) || CharClass.hakc(code, 12448, 12543) || CharClass.hakc(code, 12544, 12591) || CharClass.hakc(code, 12592, 12687) || CharClass.hakc(code, 12704, 12735) || CharClass.hakc(code, 13312, 19903) || CharClass.hakc(code, 19968, 40959) || CharClass.hakc(code, 43360, 43391) || CharClass.hakc(code, 44032, 55215) || CharClass.hakc(code, 63744, 64255) || CharClass.hakc(code, 65280, 65519)) {
			return true;
		}
		return false;
	}
	internal void EnsureLayout() {
		if (layoutDone) {
			return;
		}
		layoutDone = true;
		// Entries are normalized before dcte builds the glyph list. With no glyphs the layout
		// stays empty, but layoutDone is already set.
		List<GlyphInfo2> entries = EntryNormalizer.NormalizeEntries(GetInputs());
		List<GlyphInfo2> glyphs = dcte(entries);
		if (glyphs.Count == 0) {
			return;
		}
		isHorizontal = IsHorizontalWritingMode(GetOwnerElement());
		int index = 0;
		// Leading glyphs for which CharClass.hakw holds and whose surface value differs from afuc
		// are hidden. The scan stops at the first glyph that fails either test.
		while (index < glyphs.Count) {
			GlyphInfo2 glyph = glyphs[index];
			if (!CharClass.hakw(glyph.djid) || !(glyph.Source.frez().GetSurface().__n0f5440e242eed8b6fbf4ec2b() != (CssValue3)ValueCatalog.Palette.afuc)) {
				break;
			}
			glyph.IsVisible = false;
			++index;
		}
		// The same trimming runs from the end, hiding the trailing glyphs of that kind.
		for (int i = glyphs.Count - 1; i > -1; --i) {
			GlyphInfo2 glyph = glyphs[i];
			if (!CharClass.hakw(glyph.djid) || !(glyph.Source.frez().GetSurface().__n0f5440e242eed8b6fbf4ec2b() != (CssValue3)ValueCatalog.Palette.afuc)) {
				break;
			}
			glyph.IsVisible = false;
		}
		// Collapses each run of such glyphs. The first one is rewritten to code 32 and its
		// StartIndex is looked up again through the metrics for 32. The rest of the run is hidden.
		bool previousWasSpace = false;
		for (int i = 0; i < glyphs.Count; ++i) {
			GlyphInfo2 glyph = glyphs[i];
			if (CharClass.hakw(glyph.djid) && glyph.Source.frez().GetSurface().__n0f5440e242eed8b6fbf4ec2b() != (CssValue3)ValueCatalog.Palette.afuc) {
				if (previousWasSpace) {
					glyph.IsVisible = false;
				} else {
					previousWasSpace = true;
					glyph.djid = 32;
					glyphs[i].StartIndex = glyphs[i].Metrics().__n444f0041078b55c190e3d52c().__n0766cd8d934a3f1d101ccdc3().__n3b0edb59545002e7ec908262(32).__n084659a3caeee90d4cc2fb0c();
				}
			} else {
				previousWasSpace = false;
			}
		}
		// Assigns running offsets to visible glyphs. Before a glyph's own offset is set, the first
		// surface spacing is added, but only once a non-space glyph has been seen. Space-class
		// glyphs also add the second spacing. Each glyph's width is added afterwards.
		float offset = 0f;
		bool seenNonSpace = false;
		foreach (GlyphInfo2 glyph in glyphs) {
			if (glyph.IsVisible) {
				if (seenNonSpace && glyph.Source.frez().GetSurface().__nb99cef3b857786bcb8425cf1().bbms(TagKind.Option14) != 0d) {
					offset += (float)glyph.Source.frez().GetSurface().__nb99cef3b857786bcb8425cf1().bbms(TagKind.Option14);
				}
				if (!CharClass.hakw(glyph.djid)) {
					seenNonSpace = true;
				} else if (glyph.Source.frez().GetSurface().__n403d63aae4151f6173c80ce3().bbms(TagKind.Option14) != 0d) {
					offset += (float)glyph.Source.frez().GetSurface().__n403d63aae4151f6173c80ce3().bbms(TagKind.Option14);
				}
				if (isHorizontal) {
					glyph.OffsetX = offset;
				} else {
					glyph.djig = offset;
				}
				offset += glyph.GetWidth();
			}
		}
		// dcst runs only after every offset is set, so it sees the finished layout.
		dcst(glyphs);
	}
	public override void Draw(IResourceSession session, System.Threading.CancellationToken cancellationToken) {
		// Cancellation is checked before layout, so a cancelled draw does no layout work.
		cancellationToken.ThrowIfCancellationRequested();
		EnsureLayout();
		base.Draw(session, cancellationToken);
	}
	public override System.Drawing.RectangleF ComputeFilterRegion(IGraphicsFactory factory, SvgMatrix matrix, System.Func<System.Drawing.RectangleF, FilterNode, System.Drawing.RectangleF> regionSelector, System.Func<SvgMatrix, FilterNode, SvgMatrix> matrixSelector) {
		EnsureLayout();
		return base.ComputeFilterRegion(factory, matrix, regionSelector, matrixSelector);
	}
	/// <summary>
	/// Unions the non-empty bounds of the children and returns RectangleF.Empty when none have an
	/// area.
	/// </summary>
	public override System.Drawing.RectangleF GetBounds() {
		EnsureLayout();
		System.Drawing.RectangleF? bounds = default(System.Drawing.RectangleF?);
		foreach (FilterNode child in this) {
			System.Drawing.RectangleF childBounds = child.GetBounds();
			if (!childBounds.IsEmpty) {
				bounds = bounds == null ? childBounds : System.Drawing.RectangleF.Union(bounds.Value, childBounds);
			}
		}
		return bounds ?? System.Drawing.RectangleF.Empty;
	}
	/// <summary>
	/// Copies the three flags onto the new node, so a clone of a laid-out element skips
	/// EnsureLayout.
	/// </summary>
	public override FilterNode Clone() {
		TextPathElement clone = new TextPathElement(GetOwnerElement(), Viewport);
		clone.layoutDone = layoutDone;
		clone.inTextPath = inTextPath;
		clone.isHorizontal = isHorizontal;
		return clone;
	}
	/// <summary>
	/// Fills the Unicode bidi control code points used for the palette's unicode-bidi value,
	/// choosing the right-to-left or left-to-right opener. Embeddings and isolates also get their
	/// closing code, and an unmatched value leaves both lists empty.
	/// </summary>
	private static void GetBidiControls(CssValue3 unicodeBidi, bool isRightToLeft, out List<int> openers, out List<int> closers) {
		openers = new List<int>();
		closers = new List<int>();
		if (unicodeBidi == (CssValue3)ValueCatalog.Palette.afum) {
			openers.Add(isRightToLeft ? 8235 : 8234);
			closers.Add(8236);
		} else if (unicodeBidi == (CssValue3)ValueCatalog.Palette.afun) {
			openers.Add(isRightToLeft ? 8238 : 8237);
		} else if (unicodeBidi == (CssValue3)ValueCatalog.Palette.afuo) {
			openers.Add(isRightToLeft ? 8295 : 8294);
			closers.Add(8297);
		} else if (unicodeBidi == (CssValue3)ValueCatalog.Palette.afup) {
			openers.Add(8296);
			openers.Add(isRightToLeft ? 8238 : 8237);
			closers.Add(8297);
		}
	}
}
internal sealed class PdfTextStreamParser {
	/// <summary>
	/// Holds the undecoded stream bytes and is dropped once the data is known to be decoded.
	/// </summary>
	private byte[] rawData;
	private ByteReader2 reader;
	/// <summary>
	/// The decoded content that every reader method scans. It is filled either by the constructor
	/// or by ExtractText.
	/// </summary>
	private byte[] content;
	private Dictionary<string, FontMapping> fonts;
	/// <summary>
	/// position is a cursor shared by all the reader methods. Each one leaves it where the outer
	/// scan should continue.
	/// </summary>
	private int position;
	private int end;
	/// <summary>
	/// Collects the text of every operand shown with a text-showing operator, in stream order.
	/// </summary>
	private readonly System.Text.StringBuilder text;
	/// <summary>
	/// Updated by each Tf operator and used as the key for DecodeText's font lookup. It starts
	/// empty.
	/// </summary>
	private string currentFontName;
	private bool isDecoded;
	public PdfTextStreamParser(byte[] data, Dictionary<string, FontMapping> fonts, bool isDecoded) {
		rawData = data;
		this.fonts = fonts;
		position = 0;
		end = data.Length;
		text = new System.Text.StringBuilder(1000);
		currentFontName = string.Empty;
		reader = new ByteReader2(data, (Dictionary<ObjectReference, Pair5<long>>)null);
		if (isDecoded) {
			this.isDecoded = true;
			content = data;
			rawData = null;
		}
	}
	/// <summary>
	/// Scans byte by byte for "BT" and then handles operands until "ET". A reader that returns true
	/// has hit "ET" inside an operand and ends the block. A false return keeps scanning.
	/// </summary>
	public string ExtractText() {
		if (!isDecoded) {
			content = DecodeContent();
		}
		position = 0;
		// end stops one byte short of the data, so the two-byte lookaheads content[position + 1]
		// stay in range.
		end = content.Length - 1;
		while (position < end) {
			if (content[position] == 66 && content[position + 1] == 84) {
				position += 2;
				for (; position < end; position++) {
					byte current = content[position];
					// An opening parenthesis preceded by a backslash is escaped, so it does not
					// start a string.
					if (current == 40 && content[position - 1] != 92) {
						if (!ReadLiteralString()) {
							continue;
						}
						break;
					}
					if (current == 91) {
						if (!ReadArray()) {
							continue;
						}
						break;
					}
					// "<<" opens a dictionary and is not read as a hex string.
					if (current != 60 || content[position + 1] != 60) {
						if (current == 60 && content[position + 1] != 60 && content[position - 1] != 60) {
							if (!ReadHexString()) {
								continue;
							}
							break;
						}
						// Tf sets the current font. Tm is passed over, and % starts a comment that
						// runs up to the next line feed.
						if (current == 84 && content[position + 1] == 102) {
							ReadFontOperator();
						} else if (current != 84 || content[position + 1] != 109) {
							if (current == 69 && content[position + 1] == 84) {
								break;
							}
							if (current == 37) {
								do {
									++position;
								} while (position < end && content[position] != 10);
							}
						}
					}
				}
			} else if (content[position] == 37) {
				do {
					++position;
				} while (position < end && content[position] != 10);
			}
			position++;
		}
		return text.ToString();
	}
	/// <summary>
	/// Reads one parenthesised string with nested, balanced parentheses. A closing parenthesis
	/// counts unless it follows a single backslash, while a double backslash before it still
	/// counts. The string is kept only when Tj, ' or " follows it.
	/// </summary>
	private bool ReadLiteralString() {
		int depth = 1;
		var builder = new System.Text.StringBuilder(128);
		byte current = 0;
		++position;
		while (position < end) {
			current = content[position];
			if (current == 41) {
				if (content[position - 1] != 92 || content[position - 2] == 92) {
					if ((--depth) == 0) {
						++position;
						while (position < end && ByteTextHelpers.IsWhitespace(content[position])) {
							++position;
						}
						current = ByteAt(position);
						// The ' operator starts a new line, so the text is trimmed of spaces and a
						// newline is put in front of it.
						if (current == 84 && ByteAt(position + 1) == 106 || (current == 39 || current == 34)) {
							if (current == 39) {
								builder = new System.Text.StringBuilder(builder.ToString().Trim(' '));
								builder.Insert(0, Environment.NewLine);
							}
							DecodeText(ref builder);
							text.Append(builder.ToString());
							++position;
						} else {
							// Steps back one byte so that the outer loop's increment lands on the
							// operator byte that followed the string.
							--position;
						}
						return false;
					}
				}
				builder.Append(')');
			} else if (current == 40) {
				if (content[position - 1] != 92) {
					++depth;
				}
				builder.Append('(');
			} else if (current == 92) {
				byte escaped = ByteAt(position + 1);
				if (escaped == 92) {
					builder.Append('\\');
					++position;
				} else if (escaped == 110) {
					builder.Append('\n');
					++position;
				} else if (escaped == 114) {
					builder.Append('\r');
					++position;
				} else if (escaped == 116) {
					builder.Append('\t');
					++position;
				} else if (escaped == 98) {
					builder.Append((char)8);
					++position;
				} else if (escaped == 102) {
					builder.Append('\f');
					++position;
				} else if (escaped == 40) {
					builder.Append('(');
					++position;
				} else if (escaped == 41) {
					builder.Append(')');
					++position;
				} else if (ByteTextHelpers.IsAsciiDigit(escaped)) {
					// Reads up to three octal digits, so \101 becomes 65 ('A'). The final
					// --position offsets the loop's ++position. For any other escape the backslash
					// is dropped and the next byte is read as usual.
					int start = ++position;
					for (int digits = 0; digits < 3 && position < end && ByteTextHelpers.IsAsciiDigit(content[position]); digits++) {
						++position;
					}
					int code = Convert.ToInt32(ByteTextHelpers.DecodeAscii(content, start, position), 8);
					builder.Append((char)code);
					--position;
				}
			} else {
				if (current == 69 && ByteAt(position + 1) == 84 && depth == 0) {
					return true;
				}
				builder.Append((char)current);
			}
			++position;
		}
		return false;
	}
	/// <summary>
	/// Reads a TJ array. String and hex pieces are joined into one buffer, and other bytes such as
	/// kerning numbers are ignored. The text is appended only if "TJ" follows the closing bracket.
	/// </summary>
	private bool ReadArray() {
		byte current;
		var builder = new System.Text.StringBuilder(256);
		current = 0;
		while (position < end) {
			current = content[position];
			if (current == 40 && content[position - 1] != 92) {
				int depth = 1;
				++position;
				while (position < end) {
					current = content[position];
					if (current == 41) {
						if (content[position - 1] != 92 || content[position - 2] == 92) {
							if ((--depth) == 0) {
								break;
							}
						}
						builder.Append(')');
					} else if (current == 40) {
						if (content[position - 1] != 92) {
							++depth;
						}
						builder.Append('(');
					} else if (current == 92) {
						// Inside array strings only \\ and \) keep their escaped character. Any
						// other escape drops the backslash and lets the next byte through
						// unchanged.
						if (content[position + 1] == 92 || content[position + 1] == 41) {
							builder.Append((char)content[position + 1]);
							++position;
						}
					} else {
						if (current == 69 && content[position + 1] == 84 && depth == 0) {
							return true;
						}
						builder.Append((char)current);
					}
					++position;
				}
				// Steps past the closing parenthesis. continue then skips the loop's own
				// increment.
				++position;
				continue;
			}
			if (current == 60 && content[position + 1] != 60 && content[position - 1] != 60) {
				// Hex digits pair into one char; whitespace is not counted. An odd trailing digit
				// is padded with 0, so <4> gives 0x40.
				int hexValue = 0;
				int digitCount = 1;
				++position;
				while (position < end) {
					if (ByteTextHelpers.IsWhitespace(content[position])) {
						--digitCount;
					} else {
						if (content[position] == 62) {
							break;
						}
						if (content[position] == 69 && content[position + 1] == 84) {
							return true;
						}
						hexValue *= 16;
						// A byte that is not a hex digit makes Convert.ToInt32 throw
						// FormatException.
						hexValue += Convert.ToInt32(((char)content[position]).ToString(), 16);
						if (digitCount % 2 == 0) {
							builder.Append((char)hexValue);
							hexValue = 0;
						}
					}
					++position;
					++digitCount;
				}
				if (digitCount % 2 == 0) {
					hexValue *= 16;
					builder.Append((char)hexValue);
				}
			} else {
				if (current == 69 && content[position + 1] == 84) {
					return true;
				}
				if (current == 93) {
					++position;
					while (position < end && ByteTextHelpers.IsWhitespace(content[position])) {
						++position;
					}
					if (ByteAt(position) == 84 && ByteAt(position + 1) == 74) {
						DecodeText(ref builder);
						text.Append(builder.ToString());
					}
					return false;
				}
			}
			++position;
		}
		return false;
	}
	/// <summary>
	/// Reads a hex string such as &lt;4142&gt;, which gives "AB". The digit-pairing works as in
	/// ReadArray, and the text is kept only if Tj or ' follows.
	/// </summary>
	private bool ReadHexString() {
		var builder = new System.Text.StringBuilder(12);
		int hexValue = 0;
		int digitCount = 1;
		++position;
		while (position < end) {
			if (ByteTextHelpers.IsWhitespace(content[position])) {
				--digitCount;
			} else {
				if (content[position] == 62) {
					break;
				}
				if (content[position] == 69 && content[position + 1] == 84) {
					return true;
				}
				hexValue *= 16;
				hexValue += Convert.ToInt32(((char)content[position]).ToString(), 16);
				if (digitCount % 2 == 0) {
					builder.Append((char)hexValue);
					hexValue = 0;
				}
			}
			++position;
			++digitCount;
		}
		if (digitCount % 2 == 0) {
			hexValue *= 16;
			builder.Append((char)hexValue);
		}
		++position;
		while (position < end && ByteTextHelpers.IsWhitespace(content[position])) {
			++position;
		}
		if (ByteAt(position) == 84 && ByteAt(position + 1) == 106 || ByteAt(position) == 39) {
			if (ByteAt(position) == 39) {
				builder.Insert(0, Environment.NewLine);
			}
			DecodeText(ref builder);
			text.Append(builder.ToString());
			++position;
		}
		return false;
	}
	/// <summary>
	/// Slices the bytes between "stream" and "endstream", trimming CR and LF at both ends. If the
	/// dictionary before the data has a Filter, the filters are applied in listed order.
	/// </summary>
	private byte[] DecodeContent() {
		long start = reader.bzbl(0, rawData.Length, Keyword.Stream);
		long stop = reader.bzbm(Keyword.EndStream);

		// Skip newlines (CR / LF characters).
		start += CodeTables3.ebct;
		while (reader[start] == 10 || reader[start] == 13) {
			++start;
		}
		--stop;
		while (reader[stop] == 10 || reader[stop] == 13) {
			--stop;
		}
		byte[] data = reader.cpma(start, stop + 1L);
		// The Filter and DecodeParms keys are searched only in the bytes before the data start.
		int filterIndex = reader.bzbl(0, (int)start, Keyword.Filter);
		if (filterIndex != -1) {
			filterIndex += CodeTables3.Table10Length;
			byte[] filterOperand = ByteTextHelpers.ReadOperand(rawData, filterIndex);
			Dictionary<string, string>[] decodeParms = null;
			int parmsIndex = reader.bzbl(0, (int)start, Keyword.DecodeParms);
			if (parmsIndex != -1) {
				// Moves to the first byte that starts the parms operand or is whitespace, which
				// skips the rest of the key name.
				do {
					++parmsIndex;
				} while (parmsIndex < rawData.Length && rawData[parmsIndex] != 47 && rawData[parmsIndex] != 60 && rawData[parmsIndex] != 91 && !ByteTextHelpers.IsWhitespace(rawData[parmsIndex]));
				decodeParms = TagNode2.ParseDictionaries(ByteTextHelpers.ReadOperand(rawData, parmsIndex));
			}
			string[] filterNames = TagNode2.SplitPath(filterOperand);
			var filters = new Queue<ResourceHeader>();
			if (decodeParms is null) {
				foreach (string filterName in filterNames) {
					filters.Enqueue(new ResourceHeader { Title = filterName, Headers = null });
				}
			} else {
				// Pairs each filter with the parms dictionary at the same index. Filters beyond
				// the parms array get null.
				for (int i = 0; i < filterNames.Length; i++) {
					filters.Enqueue(new ResourceHeader { Title = filterNames[i], Headers = i < decodeParms.Length ? decodeParms[i] : null });
				}
			}
			return PipelineRunner2.ApplyFilters(data, filters);
		}
		return data;
	}
	/// <summary>
	/// Returns 0 outside the content, so lookaheads near either end fail the comparison instead of
	/// throwing.
	/// </summary>
	private byte ByteAt(int index) {
		return index >= 0 && index < content.Length ? content[index] : (byte)0;
	}
	/// <summary>
	/// Walks backward from the "Tf" operator: past whitespace, past the size token and more
	/// whitespace, then back to '/'. For "/F1 12 Tf" the name becomes "F1". The byte just before
	/// "Tf" is passed over without a check.
	/// </summary>
	private void ReadFontOperator() {
		int index = position - 1;
		do {
			index--;
		} while (index > 0 && ByteTextHelpers.IsWhitespace(content[index]));
		int tokenEnd = index + 1;
		do {
			index--;
		} while (index > 0 && !ByteTextHelpers.IsWhitespace(content[index]));
		if (index < 0) {
			return;
		}
		System.Convert.ToSingle(ByteTextHelpers.DecodeAscii(content, index + 1, tokenEnd));
		do {
			index--;
		} while (index > 0 && ByteTextHelpers.IsWhitespace(content[index]));
		if (index < 0) {
			return;
		}
		tokenEnd = index + 1;
		do {
			index--;
		} while (index > 0 && content[index] != 47);
		// If no '/' is found, the previous font name is kept.
		if (index < 0 || content[index] != 47) {
			return;
		}
		currentFontName = ByteTextHelpers.DecodeAscii(content, index + 1, tokenEnd);
	}
	/// <summary>
	/// Maps the characters in place. A font's Metrics object or a predefined CMap takes over
	/// entirely. Otherwise each character is tried in the font's CharMap first and then in a
	/// fallback table chosen by encoding name, and unmatched characters stay as they are.
	/// </summary>
	private void DecodeText(ref System.Text.StringBuilder builder) {
		FontMapping font;
		// With no font table, or a current font missing from it, the text is left unmapped.
		if (fonts == null || !fonts.TryGetValue(currentFontName, out font)) {
			return;
		}
		if (font.Metrics != null) {
			font.Metrics.cccv(ref builder);
			return;
		}
		if (font.Encoding == CMapKind.Predefined) {
			EmbeddedResourceCache.LoadResource(font.SecondaryName.TrimStart('/')).fweg(ref builder);
			return;
		}
		// A null encoding name falls back to a default name before the table is chosen.
		string encodingName = font.SecondaryName ?? StringDecoder2.GetString(1581031070);
		encodingName = encodingName.TrimStart('/');
		Dictionary<char, char> fallback;
		if (encodingName == StringDecoder2.GetString(1581148388)) {
			fallback = CharTables.CharMapSecondary;
		} else if (encodingName == StringDecoder2.GetString(1580472397)) {
			fallback = CharTables.dkil;
		} else if (encodingName == StringDecoder2.GetString(1580230329)) {
			fallback = CharTables.CharMapPrimary;
		} else {
			fallback = CharTables.dkil;
		}
		int length = builder.Length;
		for (int i = 0; i < length; i++) {
			char mapped;
			if (font.CharMap.TryGetValue(builder[i], out mapped)) {
				builder[i] = mapped;
			} else if (fallback.TryGetValue(builder[i], out mapped)) {
				builder[i] = mapped;
			}
		}
	}
}
/// <summary>
/// Holds a single ContextObject reference that callers get and set.
/// </summary>
internal sealed class ContextHolder5: HostedBase {
	private ContextObject contextObject;
	public ContextObject GetContextObject() {
		return contextObject;
	}
	public void SetContextObject(ContextObject value) {
		contextObject = value;
	}
}
