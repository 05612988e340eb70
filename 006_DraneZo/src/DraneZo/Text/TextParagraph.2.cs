/*
 * Lays out lines of styled text inside a rectangle and, once attached to a content processor,
 * draws them and their background. AppendLine stores each input line in sourceLines. Most setters
 * then call UpdateLayout, which clears lines and overflowLines and rebuilds them. It either places
 * each source line as one line, or measures characters and breaks lines at the available width,
 * and aligns each produced line. When overflowing is enabled, lines below the inner height go to
 * overflowLines. Between BeginEdit and EndEdit, layout requests are only counted in
 * pendingUpdates, and one layout runs at EndEdit or when laid-out lines are read.
 */
using DraneZo.Drawing;
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents paragraph containing text which can be added to PDF page.
    /// </summary>
    public sealed class TextParagraph
    {
        /// <summary>
        /// Marker type so AlignJustify can keep words and spaces in one ordered list.
        /// </summary>
        private interface LayoutItem
        {
        }

        /// <summary>
        /// One separator character of a justified line; its width is the measured width of the
        /// looked-up string in the owning segment's state, and AlignJustify adds the shared extra
        /// space to it when placing.
        /// </summary>
        private sealed class SpaceItem : LayoutItem
        {
            private TextSegment segment;
            private double width;

            public TextSegment GetSegment()
            {
                return segment;
            }

            public void SetSegment(TextSegment value)
            {
                segment = value;
            }

            public double GetWidth()
            {
                return width;
            }

            public void SetWidth(double value)
            {
                width = value;
            }
        }

        /// <summary>
        /// A run of consecutive non-separator characters taken from a single segment; AlignJustify
        /// grows its text and width one character at a time, so a word split across two segments
        /// becomes two items.
        /// </summary>
        private sealed class WordItem : LayoutItem
        {
            private string text;
            private int startIndex;
            private int endIndex;
            private TextSegment segment;
            private double width;
            private double spaceWidth;

            /// <summary>
            /// Text starts empty and width zero so the first character can simply be appended and
            /// added.
            /// </summary>
            public WordItem()
            {
                SetText(string.Empty);
                SetWidth(0);
            }

            public string GetText()
            {
                return text;
            }

            public void SetText(string value)
            {
                text = value;
            }

            public int GetStartIndex()
            {
                return startIndex;
            }

            public void SetStartIndex(int value)
            {
                startIndex = value;
            }

            public int GetEndIndex()
            {
                return endIndex;
            }

            public void SetEndIndex(int value)
            {
                endIndex = value;
            }

            public TextSegment GetSegment()
            {
                return segment;
            }

            public void SetSegment(TextSegment value)
            {
                segment = value;
            }

            public double GetWidth()
            {
                return width;
            }

            public void SetWidth(double value)
            {
                width = value;
            }

            public double GetSpaceWidth()
            {
                return spaceWidth;
            }

            public void SetSpaceWidth(double value)
            {
                spaceWidth = value;
            }
        }

		/// <summary>
		/// Laid-out lines, rebuilt from sourceLines on every layout; each entry is a clone of a
		/// source fragment that holds the produced line segments.
		/// </summary>
		private TextFragmentCollection lines;
		/// <summary>
		/// Fragments that did not fit in the inner height while overflowing is enabled; cleared and
		/// refilled on every layout.
		/// </summary>
		private TextFragmentCollection overflowLines;
		/// <summary>
		/// Lines as appended; the only input to layout, and indexed from 1 like the other
		/// collections here.
		/// </summary>
		private TextFragmentCollection sourceLines;
		/// <summary>
		/// True only while UpdateLayout's try block runs; the finally block clears it even when
		/// layout throws.
		/// </summary>
		private bool isLayoutInProgress;
		private TextFormattingOptions formattingOptions;
		private Matrix transform;
		private Position position;
		private Rectangle area;
		private Rectangle textRectangle;
		private Rectangle marginRectangle;
		private Rectangle innerRectangle;
		private Position innerPosition;
		private Rectangle backgroundRectangle;
		private Rectangle textBounds;
		private ContentProcessor3 contentProcessor;
		/// <summary>
		/// Extra spacing per appended line, keyed by the zero-based index of that line;
		/// GetLineSpacing reads it with an offset so a line receives the spacing given with the
		/// line before it.
		/// </summary>
		private Dictionary<int, float> lineSpacings;
		private MarginInfo margin;
		private double rotation;
		private bool isAttached;
		private bool isOverflowing;
		private bool isEditing;
		/// <summary>
		/// Number of layout requests swallowed while editing; UpdateLayout resets it to 0 when it
		/// actually lays out.
		/// </summary>
		private int pendingUpdates;
		private float subsequentLinesIndent;
		private float firstLineIndent;
		private bool keepTopAligned;
		/// <summary>
		/// Adds a padding of 2 units: segments move 2 to the right, 2 is added to the height after
		/// each line, and background rectangles grow by 2 above and below.
		/// </summary>
		private bool isIndented;
		/// <summary>
		/// Chooses between drawing all segments as one block on bodyLayer (ContentStream) or one
		/// block per line on lineLayers (String); any other value draws nothing.
		/// </summary>
		private FillMode2 fillMode;
		/// <summary>
		/// Scratch value set just before a CreateSegment call and copied into the new segment's
		/// font resource name, so every call site sets it first.
		/// </summary>
		private string segmentTag;
		/// <summary>
		/// Scratch value copied into each new segment's sequence, set together with segmentTag.
		/// </summary>
		private int segmentLevel;
		private object syncRoot = new object();
		private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
		private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
		private Color color = Color.Empty;
		/// <summary>
		/// Appended in place of the last letter when a word must be cut inside a run of letters; an
		/// empty value turns that off.
		/// </summary>
		private string hyphenText = StringTable5.Lookup(-844748075);
		/// <summary>
		/// One label per appended line keyed from 1, with extra entries inserted by
		/// InsertLineBreakLabel at each wrap break.
		/// </summary>
		private Dictionary<int, string> lineLabels = new Dictionary<int, string>();
		private LayoutData2 bodyLayer = new LayoutData2();
		/// <summary>
		/// One layer per laid-out line in String fill mode, grown on demand and indexed by line
		/// position.
		/// </summary>
		private List<LayoutData2> lineLayers = new List<LayoutData2>();

		/// <summary>
		/// Starts unattached with no wrapping, an empty set of lines and a 500 by 800 area whose
		/// lower-left corner matches the initial position.
		/// </summary>
		public TextParagraph()
		{
			isAttached = false;
			lines = new TextFragmentCollection();
			overflowLines = new TextFragmentCollection();
			sourceLines = new TextFragmentCollection();
			SetLineSpacings(new Dictionary<int, float>());
			formattingOptions = new TextFormattingOptions(TextFormattingOptions.WordWrapMode.NoWrap);
			position = new Position(0D, 0D);
			area = new Rectangle(0D, 0D, 500D, 800D);
			margin = new MarginInfo();
		}

		internal Dictionary<int, float> GetLineSpacings()
		{
			return lineSpacings;
		}

		private void SetLineSpacings(Dictionary<int, float> value)
		{
			lineSpacings = value;
		}

		internal string GetSegmentTag()
		{
			return segmentTag;
		}

		private void SetSegmentTag(string value)
		{
			segmentTag = value;
		}

		internal int GetSegmentLevel()
		{
			return segmentLevel;
		}

		private void SetSegmentLevel(int value)
		{
			segmentLevel = value;
		}

		/// <summary>
		/// Gets or sets coefficient of position fragment vertically. Field can possible values: None,
		/// TextTop, TextCenter and TextBottom.
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return verticalAlignment;
			}
			set
			{
				verticalAlignment = value;
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets or sets the indent of the subsequent lines of paragraph.
		/// </summary>
		public float SubsequentLinesIndent
		{
			get
			{
				return subsequentLinesIndent;
			}
			set
			{
				// The new value is stored either way; layout reruns only when MathHelper.apdw,
				// given the old value, the new value and 0.01, returns false.
				var changed = !MathHelper.apdw((double)subsequentLinesIndent, value, 0.01);
				subsequentLinesIndent = value;
				if (changed)
				{
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the indent of the first line of paragraph.
		/// </summary>
		public float FirstLineIndent
		{
			get
			{
				return firstLineIndent;
			}
			set
			{
				// Same rule as SubsequentLinesIndent; note that UpdateLayout replaces a zero
				// indent with the formatting options' value.
				var changed = !MathHelper.apdw((double)firstLineIndent, value, 0.01);
				firstLineIndent = value;
				if (changed)
				{
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets enables justify of paragraph lines.
		/// </summary>
		public bool Justify
		{
			get
			{
				return horizontalAlignment == HorizontalAlignment.Justify;
			}
			set
			{
				// Unlike HorizontalAlignment, this does not rerun layout; false sets Left whatever
				// the previous alignment was, so it also clears Right or Center.
				horizontalAlignment = value ? HorizontalAlignment.Justify : HorizontalAlignment.Left;
			}
		}

		/// <summary>
		/// Gets or sets the coefficient of the position of the fragment horizontally.
		/// Possible values: None, Left, Right, Center, FullJustify.
		/// FullJustify: similar to justification, but with centered start.
		/// </summary>
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return horizontalAlignment;
			}
			set
			{
				horizontalAlignment = value;
				UpdateLayout();
			}
		}

		internal bool IsOverflowing()
		{
			return isOverflowing;
		}

		internal void SetOverflowing(bool value)
		{
			isOverflowing = value;
		}

		internal bool ShouldKeepTopAligned()
		{
			return keepTopAligned;
		}

		internal void SetKeepTopAligned(bool value)
		{
			keepTopAligned = value;
		}

		internal string GetHyphenText()
		{
			return hyphenText;
		}

		internal void SetHyphenText(string value)
		{
			hyphenText = value;
		}

		internal TextFragmentCollection GetLines()
		{
			// Reading the lines while editing first runs any pending layout, so callers see
			// current results.
			EnsureLayout();
			return lines;
		}

		internal TextFragmentCollection GetOverflowLines()
		{
			EnsureLayout();
			return overflowLines;
		}

		/// <summary>
		/// Gets or sets the text formatting options.
		/// </summary>
		public TextFormattingOptions FormattingOptions
		{
			get
			{
				return formattingOptions;
			}
			set
			{
				formattingOptions = value;
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets or sets the position of the text fragment on the page.
		/// </summary>
		public Position Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
				// Keeps the area's size and moves its lower-left corner: area (0,0,500,800) with
				// new position (10,20) becomes (10,20,510,820).
				var width = area.Width;
				var height = area.Height;
				area = new Rectangle(position.XIndent, position.YIndent, position.XIndent + width, position.YIndent + height);
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets a region in which the text is located.
		/// </summary>
		public Rectangle TextRectangle
		{
			get
			{
				EnsureLayout();
				return textRectangle;
			}
		}

		internal Rectangle GetMarginRectangle()
		{
			// TextRectangle grown outward by the margins; reading TextRectangle may run layout,
			// which also clears this cache.
			if (marginRectangle == null)
			{
				marginRectangle = new Rectangle(TextRectangle.LowerLeftX - Margin.Left, TextRectangle.LowerLeftY - Margin.Bottom, TextRectangle.UpperRightX + Margin.Right, TextRectangle.UpperRightY + Margin.Top);
			}
			return marginRectangle;
		}

		/// <summary>
		/// Gets or sets the area of the page that is used to display the text fragment.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return area;
			}
			set
			{
				area = value;
				// Keeps position in step with the area's lower-left corner, the reverse of the
				// Position setter.
				position = new Position(area.LowerLeftX, area.LowerLeftY);
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets or sets the boundaries of the fragment (in fact, the offset of the fragment is in the borders).
		/// </summary>
		public MarginInfo Margin
		{
			get
			{
				return margin;
			}
			set
			{
				margin = value;
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets or sets the angle in degrees where 0 is horizontal orientation, 90 is upward orientation.
		/// </summary>
		public double Rotation
		{
			get
			{
				return rotation;
			}
			set
			{
				rotation = value;
				// The % operator keeps the sign of the dividend, so 360 is added before the second
				// %: -90 gives 270 and 450 gives 90. Rotation does not rerun layout.
				rotation = (rotation % 360d + 360d) % 360d;
			}
		}

		/// <summary>
		/// Called at the start of every UpdateLayout so the cached rectangles and position are
		/// recomputed from the current area, position and margin.
		/// </summary>
		private void ResetCachedGeometry()
		{
			marginRectangle = null;
			innerRectangle = null;
			innerPosition = null;
		}

		private Rectangle GetInnerRectangle()
		{
			if (innerRectangle == null)
			{
				// Area shrunk by the margins: area (0,0,500,800) with margins of 10 left and right
				// and 5 top and bottom gives (10,5,490,795).
				innerRectangle = new Rectangle(Rectangle.LowerLeftX + Margin.Left, Rectangle.LowerLeftY + Margin.Bottom, Rectangle.UpperRightX - Margin.Right, Rectangle.UpperRightY - Margin.Top);
			}
			return innerRectangle;
		}

		private Position GetInnerPosition()
		{
			if (innerPosition == null)
			{
				// Origin for segment placement; Y values computed as this Y plus the inner height
				// minus the running height count downward from the inner top.
				innerPosition = new Position(Position.XIndent + Margin.Left, Position.YIndent + Margin.Bottom);
			}
			return innerPosition;
		}

		internal TextSegment GetLastSegment()
		{
			// Collections are addressed from 1, so Count selects the last segment of the last
			// line; there must be at least one line with one segment.
			return GetLines()[GetLines().Count].Segments[GetLines()[GetLines().Count].Segments.Count];
		}

		/// <summary>
		/// Tallest segment rectangle plus its line spacing within the last laid-out line; 0 when
		/// that line has no segments.
		/// </summary>
		internal double GetLastLineHeight()
		{
			var maxHeight = 0d;
			var fragment = GetLines()[GetLines().Count];
			for (var i = 1; i <= fragment.Segments.Count; i++)
			{
				var lineHeight = fragment.Segments[i].Rectangle.Height + fragment.Segments[i].TextState.LineSpacing;
				if (lineHeight > maxHeight)
				{
					maxHeight = lineHeight;
				}
			}
			return maxHeight;
		}


		/// <summary>
		/// Starts from the inner rectangle, narrows it to the text height according to vertical
		/// alignment and to the text width according to horizontal alignment, then clamps it to the
		/// inner rectangle. Layout places lines from the inner top downward, so offsetY returns how
		/// far they must move: with inner height 800 and text height 100, Bottom gives -700 and
		/// Center gives 350 - 700 = -350. Top needs no shift. offsetX stays 0.
		/// </summary>
		private void ComputeTextRectangle(double height, double width, out double offsetX, out double offsetY)
		{
			offsetX = offsetY = 0;
			textRectangle = new Rectangle(GetInnerRectangle().LowerLeftX, GetInnerRectangle().LowerLeftY, GetInnerRectangle().UpperRightX, GetInnerRectangle().UpperRightY);
			switch (verticalAlignment)
			{
				case VerticalAlignment.Top:
					textRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY + (textRectangle.Height - height), textRectangle.UpperRightX, textRectangle.UpperRightY);
					break;
				case VerticalAlignment.Center:
					var centerOffset = (textRectangle.UpperRightY - textRectangle.LowerLeftY - height) / 2.0d;
					offsetY = centerOffset - (textRectangle.Height - height);
					textRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY + centerOffset, textRectangle.UpperRightX, textRectangle.LowerLeftY + centerOffset + height);
					break;
				case VerticalAlignment.None:
				case VerticalAlignment.Bottom:
					offsetY = -(textRectangle.UpperRightY - textRectangle.LowerLeftY - height);
					textRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY, textRectangle.UpperRightX, textRectangle.LowerLeftY + height);
					break;
			}

			// With the indent padding, the background keeps the full inner width, so it is
			// captured before the horizontal narrowing below.
			if (isIndented)
			{
				backgroundRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY, textRectangle.UpperRightX, textRectangle.UpperRightY);
			}

			var horizontalOffset = 0d;
			// Justify and FullJustify match no case and keep the full width.
			switch (horizontalAlignment)
			{
				case HorizontalAlignment.Right:
					horizontalOffset = textRectangle.UpperRightX - textRectangle.LowerLeftX - width;
					textRectangle = new Rectangle(textRectangle.LowerLeftX + horizontalOffset, textRectangle.LowerLeftY, textRectangle.UpperRightX, textRectangle.UpperRightY);
					break;
				case HorizontalAlignment.Center:
					horizontalOffset = (textRectangle.UpperRightX - textRectangle.LowerLeftX - width) / 2.0d;
					textRectangle = new Rectangle(textRectangle.LowerLeftX + horizontalOffset, textRectangle.LowerLeftY, textRectangle.LowerLeftX + horizontalOffset + width, textRectangle.UpperRightY);
					break;
				case HorizontalAlignment.None:
				case HorizontalAlignment.Left:
					textRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY, textRectangle.LowerLeftX + width, textRectangle.UpperRightY);
					break;
			}

			// Text wider or taller than the inner rectangle, for example a long unwrapped line, is
			// cut back to the inner rectangle.
			textRectangle = new Rectangle(Math.Max(textRectangle.LowerLeftX, GetInnerRectangle().LowerLeftX), Math.Max(textRectangle.LowerLeftY, GetInnerRectangle().LowerLeftY), Math.Min(textRectangle.UpperRightX, GetInnerRectangle().UpperRightX), Math.Min(textRectangle.UpperRightY, GetInnerRectangle().UpperRightY));

			// Without the indent padding, the background matches the clamped text rectangle
			// exactly.
			if (!isIndented)
			{
				backgroundRectangle = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY, textRectangle.UpperRightX, textRectangle.UpperRightY);
			}
		}

		private void OnLayoutUpdated()
		{
		}

		/// <summary>
		/// Only acts while editing; outside editing every change has already laid out.
		/// </summary>
		private void EnsureLayout()
		{
			if (isEditing)
			{
				UpdateLayout(true);
			}
		}

		private void UpdateLayout()
		{
			UpdateLayout(false);
		}

		/// <summary>
		/// When editing, a forced call (from EnsureLayout) runs only if updates are pending, and an
		/// unforced call is just counted. Outside editing it always runs. The formatting options
		/// call and the cache reset happen even when the layout itself is deferred.
		/// </summary>
		private void UpdateLayout(bool force)
		{
            if (formattingOptions != null)
            {
				formattingOptions.hjvl(false);
            }
			ResetCachedGeometry();
			if (isEditing & force)
			{
				if (pendingUpdates == 0)
				{
					return;
				}
			}
			else if (isEditing && !force)
			{
				pendingUpdates++;
				return;
			}

			pendingUpdates = 0;
			isLayoutInProgress = true;
			if (isAttached)
			{
				// Opens a pair with the call in the finally block on the same object from
				// contentProcessor.dzjw(), so the closing call runs even if layout throws.
				contentProcessor.dzjw().hbwk();
			}

			try
			{
				ClearLines();
				if (FormattingOptions != null)
				{
					// A zero indent falls back to the formatting options' indent; once copied it
					// is no longer zero, so later option changes do not replace it.
					if (MathHelper.apdw(subsequentLinesIndent, 0d, 0.001))
					{
						subsequentLinesIndent = FormattingOptions.SubsequentLinesIndent;
					}

					if (MathHelper.apdw(firstLineIndent, 0d, 0.001))
					{
						firstLineIndent = FormattingOptions.FirstLineIndent;
					}
				}

				// Both layout paths return the total height used, counted down from the inner top.
				var layoutHeight = ((FormattingOptions.WrapMode == TextFormattingOptions.WordWrapMode.NoWrap) ? LayoutWithoutWrap() : LayoutWithWrap());
				double textHeight = 0;
				double textWidth = 0;

				if (lines.Count > 0)
				{
					if (isIndented)
					{
						// Each line adds 2 after itself when padded, so the trailing 2 after the
						// last line is removed.
						textHeight = layoutHeight - 2.0d;
					}
					else
					{
						textHeight = layoutHeight;
					}

					// Text width is the widest line; the last line adds a quarter of the line
					// height for each subscript segment, so one subscript segment with line height
					// 12 adds 3.
					var index = 1;
					textWidth = lines[index].Rectangle.Width;
					foreach (var fragment in lines.AsList())
					{
						var fragmentWidth = fragment.Rectangle.Width;
						if (index == lines.Count)
						{
							foreach (TextSegment segment in fragment.Segments)
							{
								if (segment.TextState.Subscript)
								{
									textHeight += (segment.TextState.GetLineHeight() * 0.25d);
								}
							}
						}

						if (fragmentWidth > textWidth)
						{
							textWidth = fragmentWidth;
						}
						index += 1;
					}
				}
				double offsetX;
				double offsetY;
				ComputeTextRectangle(textHeight, textWidth, out offsetX, out offsetY);
				// textBounds adds 16% of the text height above the text rectangle (100 gives 16)
				// and reaches the area's right edge rather than the text's.
				var descent = 0.16d * textHeight;
				textBounds = new Rectangle(textRectangle.LowerLeftX, textRectangle.LowerLeftY, Rectangle.UpperRightX, textRectangle.UpperRightY + descent);

				// Segments are moved only when an offset exceeds 1e-6, so top-aligned text is left
				// untouched.
				if (Math.Abs(offsetX) > 1e-6 || Math.Abs(offsetY) > 1e-6)
				{
					ShiftSegments(offsetX, offsetY);
				}

				// Unattached paragraphs draw later, when Attach calls Render.
				if (isAttached)
				{
					Render();
				}

				OnLayoutUpdated();
			}
			finally
			{
				isLayoutInProgress = false;
				if (isAttached)
				{
					contentProcessor.dzjw().hbwl();
				}
			}
		}

		/// <summary>
		/// Moves every laid-out segment by the offsets ComputeTextRectangle produced for vertical
		/// alignment.
		/// </summary>
		private void ShiftSegments(double offsetX, double offsetY)
		{
			foreach (var fragment in lines.AsList())
			{
				foreach (var segment in fragment.Segments.GetSegments())
				{
					segment.Position = new Position(segment.Position.XIndent + offsetX, segment.Position.YIndent + offsetY);
				}
			}
		}

		/// <summary>
		/// For each source line, each segment is measured character by character. When the indent
		/// plus the running width reaches the available width, the text so far is cut at the last
		/// separator or hyphenated, and PlaceLine aligns and stores it. Any text left over joins
		/// the final line of the source line, which is placed as the last line. Once the height
		/// exceeds the inner height with overflowing enabled, the rest goes to overflowLines, and
		/// that overflowed height is taken off the returned height.
		/// </summary>
		private double LayoutWithWrap()
		{
			TextFragment fragment;
			string text;
			int length;
			var height = 0d;
			var overflowHeight = 0d;
			TextSegment textSegment;
			var overflow = false;
			var isFirstLine = true;
			for (var i = 1; i <= sourceLines.Count; i++)
			{
				var source = sourceLines[i];
				// After the first overflow, later source lines are moved whole without being
				// measured.
				if (overflow)
				{
					MoveToOverflow(source);
				}
				else
				{
					// The clone keeps the source's fragment data; its first segment is dropped and
					// produced line segments are added by PlaceLine.
					fragment = source.Clone() as TextFragment;
					if (fragment.Segments.Count > 0)
					{
						fragment.Segments.RemoveAt(1);
					}

					if (isAttached)
					{
						fragment.BindContentSource(contentProcessor);
					}

					lines.Add(fragment);
					var placed = false;
					// Collects this source line's segments that fell past the inner height; they
					// become one overflow fragment below.
					TextSegmentCollection overflowSegments = new TextSegmentCollection();
					if (overflowSegments.Count > 0)
					{
						overflowSegments.RemoveAt(1);
					}

					// Indent also grows at the end of each segment by the width of its leftover
					// text, so the next segment's breaking accounts for text already on the line.
					double indent = GetIndent(isFirstLine);
					TextState measureState = new TextState();
					var lineSegments = new TextSegmentCollection();
					for (var l = 1; l <= source.Segments.Count; l++)
					{
						var builder = new StringBuilder();
						var width = 0d;
						var sourceSegment = source.Segments[l];
						var sourceState = sourceSegment.TextState;
						// Keeps the current segment's state; MeasureCharacter may replace its
						// font, and that choice stays for later characters.
						measureState.ApplyChangesFrom(sourceState);
						text = sourceSegment.Text;
						length = text.Length;
						var availableWidth = GetInnerRectangle().Width;
						// For a rotated source line, the inner height is used as the limit when
						// |cos 2θ| > |sin 2θ|: θ = 90 gives |cos 180°| = 1 > 0, so height is used,
						// while θ = 45 keeps the width. θ = 0 is excluded by the first test.
						if (Math.Abs(source.TextState.Rotation) > 1e-3 && Math.Abs(Math.Cos(source.TextState.Rotation * 2.0 * Math.PI / 180.0)) > Math.Abs(Math.Sin(source.TextState.Rotation * 2.0 * Math.PI / 180.0)))
						{
							availableWidth = GetInnerRectangle().Height;
						}

						// Once overflowing within this source line, each remaining segment is
						// copied whole without breaking.
						if (overflow)
						{
							SetSegmentTag(sourceSegment.GetFontResourceName());
							SetSegmentLevel(sourceSegment.GetSequence());
							var overflowSegment = CreateSegment(text, sourceState, !overflow, sourceSegment.TextEditOptions);
							overflowSegment.Hyperlink = sourceSegment.Hyperlink;
							lineSegments.Add(overflowSegment);
							continue;
						}

						for (var m = 0; m < length; m++)
						{
							// A new line starts with an empty builder, so the running width
							// restarts from 0.
							if (builder.Length == 0)
							{
								width = 0d;
							}

							// A surrogate pair is measured as one string and m skips its low half.
							var isSurrogatePair = char.IsSurrogatePair(text, m);
							if (isSurrogatePair)
							{
								var pair = new string(new[] {
									text[m], text[m + 1]
								});
								builder.Append(pair);
								width += MeasureCharacter(pair, measureState, m);
								m++;
							}
							else
							{
								builder.Append(text[m]);
								width += MeasureCharacter(text[m].ToString(), measureState, m);
							}

							// Keeps adding while the line still fits; a line is never broken
							// before it holds at least two characters.
							if (!(indent + width >= availableWidth) || builder.Length <= 1)
							{
								continue;
							}

							// A single trailing hyphen does not break the line, so "ab-" keeps
							// going; two hyphens in a row, as in "a--", do break.
							if (builder[builder.Length - 1] == '-')
							{
								if (builder.Length < 2 || builder[builder.Length - 2] != '-')
								{
									continue;
								}
							}

							var lineText = builder.ToString();
							var truncate = true;
							if (FormattingOptions.WrapMode == TextFormattingOptions.WordWrapMode.ByWords)
							{
								// ByWords: find the last separator. For the chunk "foo bar" with m
								// on 'r', the separator sits at 3, so m moves back 3 to the
								// separator and the line keeps "foo ", with the separator at its
								// end. The loop's m++ then resumes at 'b'.
								var separatorIndex = lineText.Length - 1;
								while (separatorIndex >= 0 && !char.IsSeparator(lineText[separatorIndex]))
								{
									separatorIndex--;
								}

								if (separatorIndex >= 0 && separatorIndex < lineText.Length - 1)
								{
									if (separatorIndex < lineText.Length - 1)
									{
										m -= lineText.Length - separatorIndex - 1;
										lineText = lineText.Substring(0, separatorIndex + 1);
									}
									else
									{
										lineText = lineText.Substring(0, separatorIndex);
									}
									SkipFollowingSpaces(ref m, length, text);
									truncate = false;
								}

								// No separator in this chunk, but the previous segment on the line
								// ended with one, so the whole chunk moves to the next line and m
								// rewinds to just before it.
								if (separatorIndex < 0 && EndsWithSeparator(lineSegments))
								{
									m -= lineText.Length;
									lineText = string.Empty;
									truncate = false;
								}
							}
							// The uncut chunk and its end index are kept so an overflowing line
							// can be restored whole.
							var fullText = lineText;
							var breakIndex = m;
							if (truncate)
							{
								// Cuts from the end until the line fits or one character is left,
								// moving m back for each removed character so it is read again on
								// the next line. "abcdef" becomes "abcde" plus the hyphen text; on
								// the next pass the hyphen text is removed first, giving "abcd"
								// plus the hyphen text.
								var isFirstPass = true;
								do
								{
									if (!(isFirstPass || lineText.IndexOf(GetHyphenText(), lineText.Length - GetHyphenText().Length) <= 0))
									{
										lineText = lineText.Remove(lineText.Length - GetHyphenText().Length, GetHyphenText().Length);
									}

									if (GetHyphenText().Length > 0 && lineText.Length > 2 && char.IsLetter(lineText[lineText.Length - 2]) && char.IsLetter(lineText[lineText.Length - 1]))
									{
										lineText = lineText.Remove(lineText.Length - 1, 1);
										lineText = lineText.Insert(lineText.Length, GetHyphenText());
										m--;
									}
									else if (isSurrogatePair)
									{
										// Used when the last measured character was a surrogate
										// pair, so both halves are removed together.
										lineText = lineText.Remove(lineText.Length - 2, 2);
										m -= 2;
									}
									else
									{
										lineText = lineText.Remove(lineText.Length - 1, 1);
										m--;
									}

									isFirstPass = false;
								} while (indent + measureState.MeasureString(lineText) >= availableWidth && lineText.Length > 1);
								// Spaces after the break are skipped so the next line does not
								// start with them.
								SkipFollowingSpaces(ref m, length, text);
							}
							SetSegmentTag(sourceSegment.GetFontResourceName());
							SetSegmentLevel(sourceSegment.GetSequence());
							var lineSegment = CreateSegment(lineText, sourceState, !overflow, sourceSegment.TextEditOptions);
							lineSegment.Hyperlink = sourceSegment.Hyperlink;
							lineSegments.Add(lineSegment);
							// Height includes this line's height and spacing before the overflow
							// test, so the line that crosses the limit is itself treated as
							// overflow.
							height += CalculateLineHeight(i, lineSegments);
							overflow = (IsOverflowing() && (height > GetInnerRectangle().Height));
							if (overflow)
							{
								// An overflowing line keeps its uncut chunk, and the rest of the
								// segment's text is loaded into the builder below with m at the
								// end. The loop exits, and that text becomes the segment's
								// trailing part, which also goes to overflow.
								lineSegment.Text = fullText;
								m = breakIndex + 1;
							}
							// placed is true when at least one produced line of this source line
							// stayed in the laid-out fragment.
							placed |= PlaceLine(fragment, overflow, overflowSegments, lineSegments, height, GetIndent(isFirstLine), false);
							isFirstLine = false;
							if (isIndented)
							{
								height += 2.0d;
							}

							lineSegments = new TextSegmentCollection();
							indent = GetIndent(isFirstLine);
							builder = new StringBuilder();
							// Records one break label for each wrap break.
							InsertLineBreakLabel(i);
							if (overflow)
							{
								builder = new StringBuilder(text.Substring(m, length - m));
								m = length - 1;
							}
						}
						var remainingText = builder.ToString();
						SetSegmentTag(sourceSegment.GetFontResourceName());
						SetSegmentLevel(sourceSegment.GetSequence());
						textSegment = CreateSegment(remainingText, sourceState, !overflow, sourceSegment.TextEditOptions);
						textSegment.Hyperlink = sourceSegment.Hyperlink;
						// Continuation lines drop the baseline shift and tab stop offset that only
						// apply where the source line starts.
						if (!isFirstLine)
						{
							textSegment.TextState.SetBaselineShift(0d);
							textSegment.TextState.SetTabStopOffset(0d);
						}
						// The leftover text starts the next segment's line position, so its width
						// is added to the indent.
						if (!overflow)
						{
							indent += textSegment.TextState.MeasureString(remainingText);
						}
						lineSegments.Add(textSegment);
					}
					// Final line of the source line; only its height is collected in
					// overflowHeight when it overflows.
					var lastLineHeight = CalculateLineHeight(i, lineSegments);
					height += lastLineHeight;
					overflow = (IsOverflowing() && (height > GetInnerRectangle().Height));
					if (overflow)
					{
						overflowHeight += lastLineHeight;
					}
					placed |= PlaceLine(fragment, overflow, overflowSegments, lineSegments, height, GetIndent(isFirstLine), true);
					isFirstLine = false;
					if (isIndented)
					{
						height += 2.0d;
					}
					fragment.TextState.ApplyState(source.TextState, true);
					// Every line of this source line overflowed, so the empty fragment is taken
					// out again.
					if (!placed)
					{
						lines.RemoveAtIndex(i);
					}
					// The overflowed segments are wrapped in a clone of the source line, minus its
					// first segment, and kept for the caller to continue elsewhere.
					if (overflowSegments.Count > 0)
					{
						var overflowFragment = source.Clone() as TextFragment;
						if (overflowFragment.Segments.Count > 0)
						{
							overflowFragment.Segments.RemoveAt(1);
						}

						foreach (TextSegment current in overflowSegments.GetSegments())
						{
                            overflowFragment.Segments.Add(current);
						}

						overflowLines.Add(overflowFragment);
					}
				}
			}
			// Returns the height of what was placed, without the overflowed final lines.
			height -= overflowHeight;
			return height;
		}

		/// <summary>
		/// FontLookup2.fgdq may supply a different font for the text, which then replaces the
		/// state's font; an IndexOutOfRangeException is ignored and the current font is kept. Width
		/// is measured in the finally block either way, plus any width adjustment stored for this
		/// character index. Other exceptions still propagate after that measurement.
		/// </summary>
		private double MeasureCharacter(string text, TextState state, int index)
		{
			var width = 0d;

			try
			{
				Font font;
				FontLookup2.fgdq(text, state.Font, out font);
				state.Font = font;
			}
			catch (IndexOutOfRangeException)
			{
			}
			finally
			{
				width = state.MeasureString(text);
				if (state.GetWidthAdjustmentMap() != null && state.GetWidthAdjustmentMap().ContainsKey(index))
				{
					width += state.GetWidthAdjustmentMap()[index];
				}
			}
			return width;
		}

		private float GetIndent(bool isFirstLine)
		{
			if (!isFirstLine)
			{
				return subsequentLinesIndent;
			}
			return firstLineIndent;
		}

		/// <summary>
		/// Appends a key at Count + 1, moves the last shiftCount + 1 labels up by one, and writes
		/// the break label into the freed key. With labels 1..3, three source lines and index 2,
		/// the loop runs twice: [4] takes [3] and [3] takes [2], and the break label goes into [2].
		/// </summary>
		private void InsertLineBreakLabel(int index)
		{
			var key = GetLineLabels().Count + 1;
			var shiftCount = sourceLines.Count - index;
			GetLineLabels().Add(key, string.Empty);
			for (var i = 0; i < shiftCount + 1; i++)
			{
				GetLineLabels()[key] = GetLineLabels()[key - 1];
				key--;
			}
			GetLineLabels()[key] = StringTable5.Lookup(-844438566);
		}

		/// <summary>
		/// Each source line becomes exactly one line. Its segments are copied, its height is the
		/// tallest segment plus spacing, and it is placed from the inner left plus the indent. When
		/// it goes past the inner height with overflowing enabled, it and all later source lines
		/// move to overflowLines. Otherwise, without the indent padding, it is re-aligned.
		/// </summary>
		private double LayoutWithoutWrap()
		{
			TextFragment fragment;
			var height = 0d;
			var overflow = false;
			TextSegment textSegment;
			var isFirstLine = true;
			for (var i = 1; i <= sourceLines.Count; i++)
			{
				var source = sourceLines[i];
				if (overflow)
				{
					MoveToOverflow(source);
				}
				else
				{
					fragment = source.Clone() as TextFragment;
					if (fragment.Segments.Count > 0)
					{
						fragment.Segments.RemoveAt(1);
					}

					if (isAttached)
					{
						fragment.BindContentSource(contentProcessor);
					}

					lines.Add(fragment);
					var offset = 0d;
					var lineHeight = 0d;
					for (var j = 1; j <= source.Segments.Count; j++)
					{
						textSegment = source.Segments[j];
						SetSegmentTag(textSegment.GetFontResourceName());
						SetSegmentLevel(textSegment.GetSequence());
						var lineSegment = CreateSegment(textSegment.Text, textSegment.TextState, !overflow, textSegment.TextEditOptions);
						lineSegment.Hyperlink = textSegment.Hyperlink;
						fragment.Segments.Add(lineSegment);
						// Empty segments do not set the height unless they are the only segment.
						if (!string.IsNullOrEmpty(lineSegment.Text) || source.Segments.Count <= 1)
						{
							// FontSize mode uses the plain font size, and any other mode uses the
							// state's line height, matching CalculateLineHeight.
							if (formattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FontSize)
							{
								if (lineHeight < lineSegment.TextState.FontSize)
								{
									lineHeight = lineSegment.TextState.FontSize;
								}
							}
							else if (lineHeight < lineSegment.TextState.GetLineHeight())
							{
								lineHeight = lineSegment.TextState.GetLineHeight();
							}
						}
					}
					fragment.TextState.ApplyState(source.TextState, true);
					height += lineHeight + GetLineSpacing(fragment.Segments, i - 1);
					// Replaces the running height with the distance from the area top to the
					// source's first segment, so the line stays at the Y it already had.
					if (keepTopAligned && source.Segments.Count > 0)
					{
						height = Rectangle.UpperRightY - source.Segments[1].Position.YIndent;
					}

					var headingIndent = GetIndent(isFirstLine);
					// Initial left placement; the alignment calls below set the positions again,
					// except with the indent padding, where this placement stays.
					for (var k = 1; k <= fragment.Segments.Count; k++)
					{
						TextSegment segment = fragment.Segments[k];
						if (!isIndented)
						{
							segment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
						}
						else
						{
							segment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset + 2.0d, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
						}
						offset += segment.MeasureText();
					}

					if (isIndented)
					{
						height += 2.0d;
					}

					// The line goes past the inner height: its segments move to an overflow clone,
					// the line is removed, and the flag sends the remaining source lines to
					// MoveToOverflow.
					if (IsOverflowing() && height > GetInnerRectangle().Height)
					{
						var overflowFragment = source.Clone() as TextFragment;
						if (overflowFragment.Segments.Count > 0)
						{
							overflowFragment.Segments.RemoveAt(1);
						}

						while (fragment.Segments.Count > 0)
						{
							overflowFragment.Segments.Add(fragment.Segments[1]);
							fragment.Segments.RemoveAt(1);
						}

						lines.RemoveAtIndex(i);
						if (overflowFragment.Segments.Count > 0)
						{
							overflowLines.Add(overflowFragment);
						}
						overflow = true;
					}

					if (!isIndented)
					{
						// Justify stretches every line except the last; FullJustify stretches all
						// of them.
						if ((i < sourceLines.Count && horizontalAlignment == HorizontalAlignment.Justify) || horizontalAlignment == HorizontalAlignment.FullJustify)
						{
							SetSegmentTag(source.GetSegmentName());
							SetSegmentLevel(source.GetDefaultOrder());
							// With keep-top-aligned, the line is stretched only if the next line's
							// text up to the first match of the looked-up string, plus the other
							// looked-up string, would not fit in the free width. Inner width 400,
							// line width 350 and 40 + 5 needed gives 45 ≤ 50, so the line stays
							// left-aligned.
							if (ShouldKeepTopAligned() && i < sourceLines.Count)
							{
								var nextLine = sourceLines[i + 1];
								var spaceIndex = nextLine.Text.IndexOf(StringTable5.Lookup(-844756260));
								var firstWordWidth = nextLine.TextState.MeasureString(nextLine.Text.Substring(0, spaceIndex + 1));
								var spaceWidth = nextLine.TextState.MeasureString(StringTable5.Lookup(-844715257));
								var freeWidth = GetInnerRectangle().Width - source.Rectangle.Width;
								if (firstWordWidth + spaceWidth > freeWidth)
								{
									AlignJustify(fragment.Segments, height, 0f);
								}
								else
								{
									AlignLeft(fragment.Segments, height, headingIndent);
								}
							}
							else
							{
								AlignJustify(fragment.Segments, height, 0f);
							}
						}
						else
						{
							HorizontalAlignment alignment = HorizontalAlignment;
							if (alignment != HorizontalAlignment.Center)
							{
								if (alignment != HorizontalAlignment.Right)
								{
									AlignLeft(fragment.Segments, height, headingIndent);
								}
								else
								{
									AlignRight(fragment.Segments, height, 0f);
								}
							}
							else
							{
								AlignCenter(fragment.Segments, height, 0f);
							}
						}
					}
					isFirstLine = false;
				}
			}
			return height;
		}

		/// <summary>
		/// Copies the same segment objects into a clone of the fragment, minus the clone's first
		/// segment, and keeps it only if it ends up with segments.
		/// </summary>
		private void MoveToOverflow(TextFragment fragment)
		{
			var overflowFragment = fragment.Clone() as TextFragment;
			if (overflowFragment.Segments.Count > 0)
			{
				overflowFragment.Segments.RemoveAt(1);
			}
			for (var i = 1; i <= fragment.Segments.Count; i++)
			{
				overflowFragment.Segments.Add(fragment.Segments[i]);
			}

			if (overflowFragment.Segments.Count > 0)
			{
				overflowLines.Add(overflowFragment);
			}
		}

		/// <summary>
		/// Leaves index on the last space so the caller's m++ lands on the next non-space
		/// character.
		/// </summary>
		private static void SkipFollowingSpaces(ref int index, int length, string text)
		{
			while (index + 1 < length && text[index + 1] == ' ')
			{
				index++;
			}
		}

		/// <summary>
		/// Overflowing segments have their edit options committed and go to overflowSegments,
		/// returning false. Otherwise the segments are aligned and added to the fragment, returning
		/// true. Justify has no case of its own: the default branch stretches every line except the
		/// last, and FullJustify stretches all lines except those of a Heading.
		/// </summary>
		private bool PlaceLine(TextFragment fragment, bool overflow, TextSegmentCollection overflowSegments, TextSegmentCollection list, double height, float headingIndent, bool isLastLine)
		{
			SetSegmentTag(fragment.GetSegmentName());
			SetSegmentLevel(fragment.GetDefaultOrder());
			if (overflow)
			{
				foreach (TextSegment current in list)
				{
					current.CommitEditOptions();
					overflowSegments.Add(current);
				}

				return false;
			}
			switch (HorizontalAlignment)
			{
				case HorizontalAlignment.Right:
					AlignRight(list, height, headingIndent);
					break;
				case HorizontalAlignment.Center:
					AlignCenter(list, height, headingIndent);
					break;
				case HorizontalAlignment.FullJustify:
					if (fragment is Heading)
					{
						AlignLeft(list, height, headingIndent);
					}
					else
					{
						AlignJustify(list, height, headingIndent);
					}
					break;
				default:
					if (!Justify | isLastLine)
					{
						AlignLeft(list, height, headingIndent);
					}
					else
					{
						AlignJustify(list, height, headingIndent);
					}
					break;
			}
			foreach (var current2 in list.GetSegments())
			{
                fragment.Segments.Add(current2);
			}
			return true;
		}


		/// <summary>
		/// Places segments left to right from the inner left plus the indent; Y is the inner top
		/// minus the height, so with inner top 795 and a first line height of 14, Y is 781.
		/// </summary>
		private void AlignLeft(TextSegmentCollection list, double height, float headingIndent)
		{
			var offset = 0.0d;
			for (var i = 1; i <= list.Count; i++)
			{
				var textSegment = list[i];
				if (!isIndented)
				{
					textSegment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				}
				else
				{
					textSegment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset + 2.0d, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				}
				offset += textSegment.MeasureText();
			}
		}

		/// <summary>
		/// First sums the segment widths, then starts at the inner left plus half the unused width.
		/// Inner left 10, width 480 and text width 100 start at 200, with the indent added on top.
		/// </summary>
		private void AlignCenter(TextSegmentCollection list, double height, float headingIndent)
		{
			var offset = 0.0d;
			for (var i = 1; i <= list.Count; i++)
			{
				var width = list[i].MeasureText();
				offset += width;
			}
			var start = GetInnerRectangle().LowerLeftX + (GetInnerRectangle().Width / 2.0d - offset / 2.0d);
			offset = 0.0d;
			for (var j = 1; j <= list.Count; j++)
			{
				var textSegment = list[j];
				var width = textSegment.MeasureText();
				textSegment.Position = new Position(headingIndent + start + offset, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				offset += width;
			}
		}

		/// <summary>
		/// Walks from the last segment leftward so each one ends where the next begins. The last
		/// segment's trailing match of the looked-up string is not counted against the right edge,
		/// unless its font name equals another looked-up string.
		/// </summary>
		private void AlignRight(TextSegmentCollection list, double height, float headingIndent)
		{
			var offset = 0.0d;
			for (var i = list.Count; i >= 1; i--)
			{
				var textSegment = list[i];
				var trailingSpace = 0.0d;
				var width = textSegment.MeasureText();
				if (textSegment.Text.EndsWith(StringTable5.Lookup(-844756260)))
				{
					if (i == list.Count && textSegment.TextState.Font.FontName != StringTable5.Lookup(-844999423))
					{
						trailingSpace = textSegment.TextState.MeasureString(StringTable5.Lookup(-844756260));
					}
				}
				width -= trailingSpace;
				textSegment.Position = new Position(GetInnerRectangle().UpperRightX - offset - textSegment.Rectangle.Width + trailingSpace, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				offset += width;
			}
        }

		/// <summary>
		/// Splits the segments into word and space items using char.IsSeparator. It drops trailing
		/// spaces, keeping at least one item, and shares the unused width equally among the spaces.
		/// The original segments are then replaced with one new segment per word and per space.
		/// </summary>
		private void AlignJustify(TextSegmentCollection list, double height, float headingIndent)
		{
			var items = new List<LayoutItem>();
			WordItem word = null;
			var spaceCount = 0;
			var contentWidth = 0.0d;
			for (var i = 1; i <= list.Count; i++)
			{
				var textSegment = list[i];
				word = null;
				for (var j = 0; j < textSegment.Text.Length; j++)
				{
					if (!char.IsSeparator(textSegment.Text[j]))
					{
						if (word == null)
						{
							word = new WordItem();
							word.SetSegment(textSegment);
							word.SetStartIndex(j);
							word.SetEndIndex(j);
							word.SetSpaceWidth(textSegment.TextState.MeasureString(StringTable5.Lookup(-844756260)));
							items.Add(word);
						}
						var textState = textSegment.TextState;
						var ch = textSegment.Text[j];
						var charWidth = textState.MeasureString(ch.ToString());
						word.SetWidth(word.GetWidth() + charWidth);
						contentWidth += charWidth;
						var currentWord = word;
						var wordText = word.GetText();
						ch = textSegment.Text[j];
						currentWord.SetText(wordText + ch);
					}
					else
					{
						word = null;
						var space = new SpaceItem();
						space.SetSegment(textSegment);
						var spaceWidth = textSegment.TextState.MeasureString(StringTable5.Lookup(-844756260));
						space.SetWidth(spaceWidth);
						contentWidth += spaceWidth;
						spaceCount++;
						items.Add(space);
					}
				}
			}
			// Trailing spaces would widen the gap at the right edge, so they are removed together
			// with their width and count.
			while (items.Count > 1 && items[items.Count - 1] is SpaceItem)
			{
				var trailingSpace = items[items.Count - 1] as SpaceItem;
				contentWidth -= trailingSpace.GetWidth();
				items.RemoveAt(items.Count - 1);
				spaceCount--;
			}
			// Inner width 400, indent 0, content 340 and 4 spaces give 15 extra per space. With no
			// space items the quotient is infinite or not a number, but no item uses it.
			var extraSpace = (GetInnerRectangle().Width - headingIndent - contentWidth) / spaceCount;
			for (var k = list.Count; k >= 1; k--)
			{
				// Edit options are committed before the old segments are removed from the list.
				list[k].CommitEditOptions();
				list.RemoveAt(k);
			}
			var offset = 0.0d;
			var enumerator = items.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var current = enumerator.Current;
				var advance = -1.0d;
				var wordItem = current as WordItem;
				TextSegment placedSegment;
				if (wordItem != null)
				{
					SetSegmentTag(wordItem.GetSegment().GetFontResourceName());
					SetSegmentLevel(wordItem.GetSegment().GetSequence());
					placedSegment = CreateSegment(wordItem.GetText(), wordItem.GetSegment().TextState, true);
					advance = wordItem.GetWidth();
				}
				else
				{
					var spaceItem = current as SpaceItem;
					SetSegmentTag(spaceItem.GetSegment().GetFontResourceName());
					SetSegmentLevel(spaceItem.GetSegment().GetSequence());
					// Every space is written as the looked-up string in the space's segment state,
					// whatever separator character was in the text.
					placedSegment = CreateSegment(StringTable5.Lookup(-844756260), spaceItem.GetSegment().TextState, true);
					advance = spaceItem.GetWidth() + extraSpace;
				}
				if (!isIndented)
				{
					placedSegment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				}
				else
				{
					placedSegment.Position = new Position(headingIndent + GetInnerPosition().XIndent + offset + 2.0d, GetInnerPosition().YIndent + GetInnerRectangle().Height - height);
				}
				list.Add(placedSegment);
				offset += advance;
			}
		}

		/// <summary>
		/// Tallest segment by font size or line height, depending on the line spacing mode; empty
		/// segments are skipped when there are several, and spacing is added for source line index
		/// - 1.
		/// </summary>
		private double CalculateLineHeight(int index, TextSegmentCollection list)
		{
			var lineHeight = 0d;
			foreach (TextSegment textSegment in list.GetSegments())
			{
				if (!(string.IsNullOrEmpty(textSegment.Text) && list.Count > 1))
				{
					if (formattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FontSize)
					{
						if (lineHeight < textSegment.TextState.FontSize)
						{
							lineHeight = textSegment.TextState.FontSize;
						}
                    }
					else if (lineHeight < textSegment.TextState.GetLineHeight())
					{
						lineHeight = textSegment.TextState.GetLineHeight();
					}
				}
			}
			return lineHeight + GetLineSpacing(list, index - 1);
		}

		private float GetLineSpacing(TextSegmentCollection list, int index)
		{
			var spacing = 0f;
			for (var i = 1; i <= list.Count; i++)
			{
				var textSegment = list[i];
				if (textSegment.TextState.LineSpacing > spacing)
				{
					spacing = textSegment.TextState.LineSpacing;
				}
			}
			if (index > 0 && index <= GetLineSpacings().Count)
			{
				return GetLineSpacings()[index - 1] + spacing;
			}
			return spacing;
		}

		/// <summary>
		/// Stamps the current segmentTag and segmentLevel and copies the state. When attached and
		/// attach is true, it binds the segment to the element returned by
		/// contentProcessor.dzjw().hbyi for its font and width-adjustment flag.
		/// </summary>
		private TextSegment CreateSegment(string text, TextState state, bool attach)
		{
			var textSegment = new TextSegment();
			textSegment.SetFontResourceName(GetSegmentTag());
			textSegment.SetSequence(GetSegmentLevel());
			textSegment.TextState.ApplyChangesFrom(state);
			textSegment.Text = text;
			if (isAttached & attach)
			{
				var element = contentProcessor.dzjw().hbyi(textSegment.TextState.Font, textSegment.TextState.HasWidthAdjustments());
				textSegment.Reattach(element);
			}
			return textSegment;
		}

		/// <summary>
		/// Same as the overload above, but also keeps the source segment's edit options.
		/// </summary>
		private TextSegment CreateSegment(string text, TextState state, bool attach, TextEditOptions options)
		{
			var textSegment = new TextSegment();
			textSegment.TextEditOptions = options;
			textSegment.SetFontResourceName(GetSegmentTag());
			textSegment.SetSequence(GetSegmentLevel());
			textSegment.TextState.ApplyChangesFrom(state);
			textSegment.Text = text;
			if (isAttached & attach)
			{
				var element = contentProcessor.dzjw().hbyi(textSegment.TextState.Font, textSegment.TextState.HasWidthAdjustments());
				textSegment.Reattach(element);
			}
			return textSegment;
		}

		/// <summary>
		/// Removes segments and lines from the end so the 1-based indices of those not yet removed
		/// stay valid.
		/// </summary>
		private void ClearLines()
		{
			for (var i = lines.Count; i >= 1; i--)
			{
				for (var j = lines[i].Segments.Count; j >= 1; j--)
				{
					lines[i].Segments.RemoveAt(j);
				}
				lines.RemoveAtIndex(i);
			}
			for (var k = overflowLines.Count; k >= 1; k--)
			{
				for (var l = overflowLines[k].Segments.Count; l >= 1; l--)
				{
					overflowLines[k].Segments.RemoveAt(l);
				}
				overflowLines.RemoveAtIndex(k);
			}
        }

		/// <summary>
		/// Text first, then the background; both reuse the last layout and draw nothing before
		/// ComputeTextRectangle has run.
		/// </summary>
		private void Render()
		{
			DrawText();
			DrawBackground();
		}

		/// <summary>
		/// Needs a background rectangle and a color that is not Empty and for which hdfm() is
		/// false. widthCorrection adds 1 when the background stops left of the inner right edge.
		/// </summary>
		private void DrawBackground()
		{
			if (backgroundRectangle == null)
			{
				return;
			}
			var widthCorrection = backgroundRectangle.UpperRightX < GetInnerRectangle().UpperRightX ? 1 : 0;
			if (GetColor() == Color.Empty || GetColor().hdfm())
			{
				return;
			}
			if (fillMode == FillMode2.ContentStream)
			{
				var array = CollectElements();
				// Padded text grows the fill by 2 below and above and joins it with the boxes of
				// transformed lines.
				if (isIndented)
				{
					var rectangle = new Rectangle(backgroundRectangle.LowerLeftX, backgroundRectangle.LowerLeftY - 2.0d, backgroundRectangle.LowerLeftX + backgroundRectangle.Width + widthCorrection, backgroundRectangle.LowerLeftY + Math.Abs(backgroundRectangle.Height) + 2.0d);
					AdjustForTransform(lines, ref rectangle);
					TextElement2.dlkt(bodyLayer, TextState.ToRgb(GetColor()), contentProcessor.dzjw(), array, rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.Width, rectangle.Height);
				}
				else
				{
					TextElement2.dlkt(bodyLayer, TextState.ToRgb(GetColor()), contentProcessor.dzjw(), array, backgroundRectangle.LowerLeftX, backgroundRectangle.LowerLeftY, backgroundRectangle.Width + widthCorrection, Math.Abs(backgroundRectangle.Height));
				}
				return;
			}
			if (fillMode != FillMode2.String)
			{
				return;
			}
			if (lineLayers.Count > 0)
			{
				// Existing per-line layers are passed to TextElement2.dlkc from last to first
				// before new fills are drawn.
				for (var layerIndex = lineLayers.Count - 1; layerIndex >= 0; layerIndex--)
				{
					TextElement2.dlkc(lineLayers[layerIndex], contentProcessor.dzjw());
				}
			}
			var lineIndex = 0;
			foreach (TextFragment current in lines)
			{
				var fragment = current;
				if (lineLayers.Count < lineIndex + 1)
				{
					lineLayers.Add(new LayoutData2());
				}
				var elements = new TextElement2[fragment.Segments.Count];
				for (var i = 0; i < fragment.Segments.Count; i++)
				{
					elements[i] = fragment.Segments.GetAt(i + 1).GetLine();
				}
				// Start beyond any real coordinate so the first segment sets both; the top then
				// rises by the tallest line height, since Y is the segment's baseline.
				var top = -2.147483648E+09;
				var bottom = 2.147483647E+09;
				foreach (TextSegment current2 in fragment.Segments)
				{
					var yIndent = current2.Position.YIndent;
					if (top < yIndent)
					{
						top = yIndent;
					}
					if (bottom > yIndent)
					{
						bottom = yIndent;
					}
				}
				top += GetMaxLineHeight(fragment.Segments);
				if (isIndented)
				{
					var rectangle = new Rectangle(backgroundRectangle.LowerLeftX, bottom - 2.0d, backgroundRectangle.LowerLeftX + backgroundRectangle.Width + widthCorrection, top + 2.0d);
					AdjustForTransform(fragment, rectangle);
					TextElement2.dlkt(lineLayers[lineIndex], TextState.ToRgb(GetColor()), contentProcessor.dzjw(), elements, rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.Width, rectangle.Height);
				}
				else
				{
					TextElement2.dlkt(lineLayers[lineIndex], TextState.ToRgb(GetColor()), contentProcessor.dzjw(), elements, backgroundRectangle.LowerLeftX, bottom, backgroundRectangle.Width + widthCorrection, Math.Abs(top - bottom));
				}
				lineIndex++;
			}
		}

		private void DrawText()
		{
			if (textBounds == null)
			{
				return;
			}
			int rightEdgeCorrection;
			// When padded and the text reaches the inner right edge within 0.001, the drawn width
			// is reduced by 1.
			if (Math.Abs(textBounds.UpperRightX - GetInnerRectangle().UpperRightX) < 0.001 && isIndented)
			{
				rightEdgeCorrection = 1;
			}
			else
			{
				rightEdgeCorrection = 0;
			}
			var correction = rightEdgeCorrection;
			if (fillMode == FillMode2.ContentStream)
			{
				if (lines.Count <= 0)
				{
					return;
				}
				var array = CollectElements();
				if (array.Length == 0)
				{
					return;
				}
				var extraWidth = 0.0d;
				// The last element's dlhq value adds 2 to the width when positive.
				if (array[array.Length - 1].dlhq > 0.0d)
				{
					extraWidth = 2.0d;
				}
				var rectangle = new Rectangle(textBounds.LowerLeftX, textBounds.LowerLeftY, textBounds.UpperRightX - correction + extraWidth, textBounds.UpperRightY);
				// In FullSize mode, height is at least the sum of line heights, counted once for
				// each change of Y within a line. Segments at Y 700, 700 and 686 count two line
				// heights.
				if (formattingOptions.LineSpacing == TextFormattingOptions.LineSpacingMode.FullSize)
				{
					var boundsHeight = rectangle.UpperRightY - rectangle.LowerLeftY;
					var linesHeight = 0.0d;
					foreach (TextFragment current in lines)
					{
						var previousY = double.MinValue;
						foreach (TextSegment current2 in current.Segments)
						{
							if (!MathHelper.apdw((double)current2.Position.YIndent, previousY, 0.5d))
							{
								linesHeight += current.TextState.GetLineHeight();
							}
							previousY = (double)current2.Position.YIndent;
						}
					}
					rectangle.UpperRightY = rectangle.LowerLeftY + Math.Max(linesHeight, boundsHeight);
				}
				AdjustForTransform(lines, ref rectangle);
				TextElement2.dlju(bodyLayer, contentProcessor.dzjw(), array, rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.Width, rectangle.Height);
				return;
			}
			else
			{
				if (fillMode != FillMode2.String)
				{
					return;
				}
				if (lineLayers.Count > 0)
				{
					for (var layerIndex = lineLayers.Count - 1; layerIndex >= 0; layerIndex--)
					{
						TextElement2.dlkf(lineLayers[layerIndex], contentProcessor.dzjw());
					}
				}
				var lineIndex = 0;
				foreach (TextFragment current3 in lines)
				{
					// Empty lines are skipped but still advance lineIndex, so layer indices keep
					// matching line positions.
					if (current3.Segments.Count > 0)
					{
						var fragment = current3;
						while (lineLayers.Count < lineIndex + 1)
						{
							lineLayers.Add(new LayoutData2());
						}
						var elements = new TextElement2[fragment.Segments.Count];
						for (var i = 0; i < fragment.Segments.Count; i++)
						{
							elements[i] = fragment.Segments.GetAt(i + 1).GetLine();
						}
						var top = -2.147483648E+09;
						var bottom = 2.147483647E+09;
						foreach (TextSegment current4 in fragment.Segments)
						{
							var yIndent = current4.Position.YIndent;
							if (top < yIndent)
							{
								top = yIndent;
							}
							if (bottom > yIndent)
							{
								bottom = yIndent;
							}
						}
						top += GetMaxLineHeight(fragment.Segments);
						var rectangle = new Rectangle(textBounds.LowerLeftX, bottom, textBounds.UpperRightX - correction, top);
						AdjustForTransform(fragment, rectangle);
						TextElement2.dlju(lineLayers[lineIndex], contentProcessor.dzjw(), elements, rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.Width, rectangle.Height);
					}
					lineIndex++;
				}
			}
		}

		private double GetMaxLineHeight(TextSegmentCollection list)
		{
			var maxHeight = 0.0d;
			foreach (TextSegment current in list)
			{
				if (current.TextState.GetLineHeight() > maxHeight)
				{
					maxHeight = current.TextState.GetLineHeight();
				}
			}
			return maxHeight;
		}

		/// <summary>
		/// Only acts when the transform matches the four values tested; it raises the passed
		/// rectangle's bottom in place, using the first segment's element, so the line must have a
		/// segment.
		/// </summary>
		private void AdjustForTransform(TextFragment fragment, Rectangle rectangle)
		{
			if (transform == null)
			{
				return;
			}
			if (transform.A == 0.0 && transform.B == 1.0 && transform.C == -1.0 && transform.D == 0.0)
			{
				var shift = fragment.Segments[1].GetLine().dlit().dtfk().__n4358a739b482710749eae180(fragment.Segments[1].GetLine().dlit().dtfm() * Math.Abs((fragment.Segments[1].GetLine().dlit().dtfy()[3] != 0.0) ? fragment.Segments[1].GetLine().dlit().dtfy()[3] : fragment.Segments[1].GetLine().dlit().dtfy()[2]));
				rectangle.LowerLeftY += shift;
			}
		}

		/// <summary>
		/// A null rectangle starts as a zero rectangle. For every fragment whose matrix is set and
		/// differs from a default-constructed Matrix, it turns a box of text width by FontSize ×
		/// 1.1 (11 for size 10) with that matrix, moves it to the fragment's lower-left corner and
		/// joins it in.
		/// </summary>
		private void AdjustForTransform(TextFragmentCollection list, ref Rectangle rectangle)
		{
			if (rectangle == null)
			{
				rectangle = new Rectangle(0, 0, 0, 0);
			}
			var identity = new Matrix();
			foreach (var fragment in list.AsList())
			{
				var fragmentMatrix = fragment.TextState.__necca7f0a8e60a8fbf1ebbdba();
				if (fragmentMatrix == null)
				{
					continue;
				}
				if (!identity.Equals(fragmentMatrix))
				{
					var rotationMatrix = new Matrix(fragmentMatrix.A, fragmentMatrix.B, fragmentMatrix.C, fragmentMatrix.D, 0.0, 0.0);
					var rotated = new Rectangle(0, 0, fragment.TextState.MeasureString(fragment.Text), fragment.TextState.FontSize * 1.1);
					rotated = rotationMatrix.Transform(rotated);
					rotated = new Rectangle(rotated.LowerLeftX + fragment.Rectangle.LowerLeftX, rotated.LowerLeftY + fragment.Rectangle.LowerLeftY, rotated.UpperRightX + fragment.Rectangle.LowerLeftX, rotated.UpperRightY + fragment.Rectangle.LowerLeftY);
					rectangle = rectangle.Join(rotated);
				}
			}
		}

		/// <summary>
		/// Binds the existing lines and draws them at once from the last layout without laying out
		/// again.
		/// </summary>
		internal void Attach(ContentProcessor3 processor)
		{
			contentProcessor = processor;
			isAttached = true;
			foreach (TextFragment current in lines.AsList())
			{
				current.BindContentSource(processor);
			}
			Render();
		}

		/// <summary>
		/// Flattens every segment's element in line order for single-block drawing.
		/// </summary>
		private TextElement2[] CollectElements()
		{
			var list = new List<TextElement2>();
			foreach (var fragment in lines.AsList())
			{
				foreach (var segment in fragment.Segments.GetSegments())
				{
					list.Add(segment.GetLine());
				}
			}
			return list.ToArray();
		}

		internal Color GetColor()
		{
				return color;
		}

		/// <summary>
		/// Only the background is drawn again; text is untouched.
		/// </summary>
		internal void SetColor(Color value)
		{
			color = value;
			if (isAttached)
			{
				DrawBackground();
			}
		}

		/// <summary>
		/// Begins editing of the paragraph. The layout is not recalculated until <see cref="EndEdit"/> is called.
		/// </summary>
		public void BeginEdit()
		{
			// A single flag, so nested BeginEdit calls are ended by one EndEdit.
			isEditing = true;
		}

		/// <summary>
		/// Ends editing of the paragraph and recalculates the layout if it was changed.
		/// </summary>
		public void EndEdit()
		{
			if (isEditing)
			{
				// The flag is cleared first so UpdateLayout lays out instead of counting the
				// request again.
				isEditing = false;
				if (pendingUpdates > 0)
				{
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Appends a line of text to the paragraph.
		/// </summary>
		public void AppendLine(string line)
		{
			AppendLine(line, 0f);
		}

		/// <summary>
		/// Appends a line of text with the given line spacing to the paragraph.
		/// </summary>
		public void AppendLine(string line, float lineSpacing)
		{
			// Default font and size come from TextStamp.hkqr() and TextStamp.hkqm.
			var textState = new TextState();
			textState.Font = TextStamp.hkqr();
			textState.FontSize = TextStamp.hkqm;
			AppendLine(line, textState, lineSpacing);
		}

		/// <summary>
		/// Appends a line of text with the given text state to the paragraph.
		/// </summary>
		public void AppendLine(string line, TextState textState)
		{
			AppendLine(line, textState, 0f);
		}

		/// <summary>
		/// Appends a line of text with the given text state and line spacing to the paragraph.
		/// </summary>
		public void AppendLine(string line, TextState textState, float lineSpacing)
		{
			// Lines containing the looked-up string are split into several lines; AppendSplitLines
			// splits on it and on two more strings.
			if (line.Contains(StringTable5.Lookup(-844702103)))
			{
				AppendSplitLines(line, textState, lineSpacing);
				return;
			}
			// When both FontLookup2.fgei and ExcludedTextChecker.gxxp return false, the line is
			// split into per-font runs instead.
			if (!FontLookup2.fgei(textState.Font.ResolveSource(), line) && !ExcludedTextChecker.gxxp(line))
			{
				AppendWithFallbackFonts(line, textState);
				return;
			}
			var fragment = new TextFragment(line);
			var fragmentState = textState as TextFragmentState;
			if (fragmentState != null)
			{
				// Tab stops from a TextFragmentState require building the fragment with them
				// before its text is set.
				if (fragmentState.TabStops != null)
				{
					fragment = new TextFragment(fragmentState.TabStops);
					fragment.Text = line;
				}
			}
			fragment.TextState.ApplyChangesFrom(textState);
			sourceLines.Add(fragment);
			GetLineLabels().Add(GetLineLabels().Count + 1, StringTable5.Lookup(-844433566));
			lock (syncRoot)
			{
				// The new line's spacing is stored under its zero-based index, so the third
				// appended line uses key 2; the lock guards the dictionary write.
				GetLineSpacings()[sourceLines.Count - 1] = lineSpacing;
			}
			// Every append lays out again; BeginEdit and EndEdit group many appends into one
			// layout.
			UpdateLayout();
		}

		/// <summary>
		/// Appends a text fragment as a line to the paragraph.
		/// </summary>
		public void AppendLine(TextFragment line)
		{
			AppendLine(line, line.TextState, 0f);
		}

		/// <summary>
		/// Appends a text fragment as a line with the given text state to the paragraph.
		/// </summary>
		public void AppendLine(TextFragment line, TextState textState)
		{
			AppendLine(line, textState, 0f);
		}

		/// <summary>
		/// Appends a text fragment as a line with the given text state and line spacing to the paragraph.
		/// </summary>
		public void AppendLine(TextFragment line, TextState textState, float lineSpacing)
		{
			if (line.Text.Contains(StringTable5.Lookup(-844702103)) || line.Text.Contains(StringTable5.Lookup(-844753817)) || line.Text.Contains(StringTable5.Lookup(-844753847)))
			{
				AppendSplitFragment(line, textState, lineSpacing);
				return;
			}
			AddLine(line, textState, lineSpacing);
		}

		private void AddLine(TextFragment fragment, TextState textState, float lineSpacing)
		{
			// Applying a state onto itself is skipped.
			if (!ReferenceEquals(fragment.TextState, textState))
			{
				fragment.TextState.ApplyChangesFrom(textState);
			}
			sourceLines.Add(fragment);
			GetLineLabels().Add(GetLineLabels().Count + 1, StringTable5.Lookup(-844433566));
			lock (syncRoot)
			{
				GetLineSpacings()[sourceLines.Count - 1] = lineSpacing;
			}
			UpdateLayout();
		}

		/// <summary>
		/// Each part goes through AppendLine again, which adds its own label, and then the label at
		/// startCount + i + 1 is overwritten: the last part gets one looked-up label and the
		/// earlier parts another.
		/// </summary>
		private void AppendSplitLines(string text, TextState textState, float lineSpacing)
		{
			var parts = text.Split(new[] { StringTable5.Lookup(-844702103), StringTable5.Lookup(-844753817), StringTable5.Lookup(-844753847) }, StringSplitOptions.None);
			var startCount = GetLineLabels().Count;
			for (var i = 0; i < parts.Length; i++)
			{
				AppendLine(parts[i], textState, lineSpacing);
				var key = startCount + i + 1;
				var label = i == parts.Length - 1 ? StringTable5.Lookup(-844433566) : StringTable5.Lookup(-844433540);
				if (!GetLineLabels().ContainsKey(key))
				{
					GetLineLabels().Add(key, label);
				}
				else
				{
					GetLineLabels()[key] = label;
				}
			}
		}

		/// <summary>
		/// Segments without split strings are kept as they are in the current fragment. Each part
		/// of a split segment becomes a new segment with the same state and no baseline shift, and
		/// after every part except the last, the current fragment is committed as a line. A fresh
		/// fragment with the same state, name and order then continues. Break labels go to
		/// consecutive keys starting at Count + 1, and the final line gets the end label.
		/// </summary>
		private void AppendSplitFragment(TextFragment line, TextState textState, float lineSpacing)
		{
			var labelKey = GetLineLabels().Count + 1;
			var current = new TextFragment();
			current.TextState.ApplyChangesFrom(line.TextState);
			current.SetSegmentNameAndOrder(line.GetSegmentName(), line.GetDefaultOrder());
			foreach (TextSegment segment in line.Segments)
			{
				var parts = segment.Text.Split(new[] { StringTable5.Lookup(-844702103), StringTable5.Lookup(-844753817), StringTable5.Lookup(-844753847) }, StringSplitOptions.None);
				if (parts.Length < 2)
				{
					current.Segments.Add(segment);
					continue;
				}
				for (var i = 0; i < parts.Length; i++)
				{
					var partState = new TextState();
					partState.ApplyChangesFrom(segment.TextState);
					var part = new TextSegment(parts[i]);
					part.TextState.ApplyChangesFrom(partState);
					part.TextState.SetBaselineShift(0d);
					current.Segments.Add(part);
					if (i != parts.Length - 1)
					{
						AddFragmentLine(current, textState, lineSpacing);
						current = new TextFragment();
						current.TextState.ApplyChangesFrom(line.TextState);
						current.SetSegmentNameAndOrder(line.GetSegmentName(), line.GetDefaultOrder());
						if (!GetLineLabels().ContainsKey(labelKey))
						{
							GetLineLabels().Add(labelKey, StringTable5.Lookup(-844433540));
						}
						else
						{
							GetLineLabels()[labelKey] = StringTable5.Lookup(-844433540);
						}
						labelKey++;
					}
				}
			}
			AddFragmentLine(current, textState, lineSpacing);
			if (!GetLineLabels().ContainsKey(labelKey))
			{
				GetLineLabels().Add(labelKey, StringTable5.Lookup(-844433566));
				return;
			}
			GetLineLabels()[labelKey] = StringTable5.Lookup(-844433566);
		}

		private void AddFragmentLine(TextFragment fragment, TextState textState, float lineSpacing)
		{
			if (string.IsNullOrEmpty(fragment.Text))
			{
				// An empty line is added with the default font rather than the fragment's state.
				AppendLine(string.Empty);
				return;
			}
			var handled = false;
			foreach (TextSegment segment in fragment.Segments)
			{
				// If any non-empty segment fails both font checks, the whole fragment text is
				// re-added as per-font runs built from the default TextStamp font and size, not
				// from the segments' own states.
				if (!string.IsNullOrEmpty(segment.Text) && !FontLookup2.fgei(segment.TextState.Font.ResolveSource(), segment.Text) && !ExcludedTextChecker.gxxp(fragment.Text))
				{
					handled = true;
					var fallbackState = new TextState();
					fallbackState.Font = TextStamp.hkqr();
					fallbackState.FontSize = TextStamp.hkqm;
					AppendWithFallbackFonts(fragment.Text, fallbackState);
					break;
				}
			}
			if (!handled)
			{
				AddLine(fragment, textState, lineSpacing);
			}
		}

		private void AppendWithFallbackFonts(string text, TextState textState)
		{
			// FontLookup2.fgel returns the runs; each run's font comes from fgey() and its text
			// from fges() between fgeu() and fgew(), both inclusive, so 3 to 7 takes 5 characters.
			var runs = FontLookup2.fgel(textState.Font.ResolveSource(), text);
			var fragment = new TextFragment();
			foreach (var run in runs)
			{
				var runState = new TextState();
				runState.ApplyChangesFrom(textState);
				runState.Font = new Font(run.fgey(), true);
				var segment = new TextSegment();
				segment.Text = run.fges().Substring(run.fgeu(), run.fgew() - run.fgeu() + 1);
				segment.TextState = runState;
				fragment.Segments.Add(segment);
			}
			AddLine(fragment, fragment.TextState, 0f);
		}

		internal void RemoveLine(int index)
		{
			// Indices are 1-based; 0, negative values and values above the count throw.
			if (index <= 0 || index > sourceLines.Count)
			{
				throw new IndexOutOfRangeException(StringTable5.Lookup(-844465611));
			}
			sourceLines.RemoveAtIndex(index);
			UpdateLayout();
		}

		internal Matrix GetTransform()
		{
			return transform;
		}

		internal void SetTransform(Matrix value)
		{
			// Stored without laying out again; it only affects later drawing.
			transform = value;
			OnLayoutUpdated();
		}

		internal bool IsIndented()
		{
			return isIndented;
		}

		internal void SetIndented(bool value)
		{
			// Takes effect at the next layout; setting it does not lay out.
			isIndented = value;
		}

		internal FillMode2 GetFillMode()
		{
			return fillMode;
		}

		internal void SetFillMode(FillMode2 value)
		{
			fillMode = value;
		}

		internal LayoutData2 GetBodyLayer()
		{
			return bodyLayer;
		}

		internal void SetBodyLayer(LayoutData2 value)
		{
			bodyLayer = value;
		}

		internal List<LayoutData2> GetLineLayers()
		{
			return lineLayers;
		}

		internal void SetLineLayers(List<LayoutData2> value)
		{
			lineLayers = value;
		}

		internal Dictionary<int, string> GetLineLabels()
		{
			return lineLabels;
		}

		/// <summary>
		/// True only when the last segment ends with a char.IsSeparator character; empty lists and
		/// empty text give false.
		/// </summary>
		private bool EndsWithSeparator(TextSegmentCollection list)
		{
			if (list.Count == 0)
			{
				return false;
			}
			var last = list[list.Count];
			if (string.IsNullOrEmpty(last.Text))
			{
				return false;
			}
			if (!char.IsSeparator(last.Text[last.Text.Length - 1]))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Places the new segment at the old first position and moves every existing segment right
		/// by its width; the fragment must already have a segment.
		/// </summary>
		internal void InsertSegmentBefore(TextFragment fragment, TextSegment segment)
		{
			segment.SetFontResourceName(GetSegmentTag());
			segment.SetSequence(GetSegmentLevel());
			if (isAttached)
			{
				var element = contentProcessor.dzjw().hbyi(segment.TextState.Font, segment.TextState.HasWidthAdjustments());
				segment.Reattach(element);
			}
			var width = segment.Rectangle.Width;
			var firstPosition = fragment.Segments[1].Position;
			foreach (var current in fragment.Segments.GetSegments())
			{
				current.Position = new Position(current.Position.XIndent + width, current.Position.YIndent);
			}
			segment.Position = firstPosition;
			fragment.Segments.InsertAt(1, segment);
		}

		internal void AppendSegment(TextFragment fragment, TextSegment segment)
		{
			// Existing font resource names and non-negative sequences are kept; only missing
			// values are filled in.
			if (string.IsNullOrEmpty(segment.GetFontResourceName()))
			{
				segment.SetFontResourceName(GetSegmentTag());
			}
			if (segment.GetSequence() < 0)
			{
				segment.SetSequence(GetSegmentLevel());
			}
			if (isAttached)
			{
				var element = contentProcessor.dzjw().hbyi(segment.TextState.Font, segment.TextState.HasWidthAdjustments());
				segment.Reattach(element);
			}
			var last = fragment.Segments[fragment.Segments.Count];
			// The new segment starts at the right edge of the current last segment, on that
			// segment's Y.
			segment.Position = new Position(last.Rectangle.UpperRightX, last.Position.YIndent);
			fragment.Segments.Add(segment);
		}

		/// <summary>
		/// ContentStream is the first member, so an unset fillMode draws in ContentStream mode.
		/// </summary>
		internal enum FillMode2
		{
			ContentStream,
			String
		}
	}
}
