using System;
using System.Globalization;
namespace DraneZo.Generator
{
	/// <summary>
	/// The Text class is used to present the text content within Paragraph. 
	/// It provides all the property settings for the text.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Text : Paragraph, global::ctw
	{
		#region Below is the attributes and properties associated with the Text 
		/// <summary>
		/// Indicates whether the value of attributes or properties defined in ancestors node will overwrite the styles specified in the HTML tags. This property belongs to Text class.
		/// </summary>
		public bool IfHtmlTagSupportedOverwriteHtmlFontNames;
		/// <summary>
		/// Indicates whether the value of attributes or properties defined in ancestors node will overwrite the styles specified in the HTML tags. This property belongs to Text class.
		/// </summary>
		public bool IfHtmlTagSupportedOverwriteHtmlFontSizes;
		private bool cssWinsOnFirstLevelChildren;
		private dbu opacityState;
		private bool auxiliaryFlag;
		private float auxiliaryValue;
		private float opacity = 1;
		private bool isAutoHyphenated = true;
		private TextInfo textInfo = new TextInfo();
		private TabStops tabStops;
		private Segments segments;
		private float firstLineIndent;
		private float additionalIndent;
		private bool isSpaced;
		private bool isSvgEmbedded;
		internal bool aecz;
		private bool isWidowOrphanControlEnabled = true;
		private bool isAlignedByWord = true;
        internal atj aedd;
        internal float aede;
		internal float aedf;
        internal float aedg;
        internal float aedh;
        internal float aedi;
        internal float aedj;
		internal float aedk;
        internal float aedl;
        internal bool aedm;
		private float rotatingAngle;
		internal float aedo;
		private int wrapLines;
		/// <summary>
		/// -1 is the unset width; both clone paths carry it over as is.
		/// </summary>
		private float textWidth = -1;
		private bool isFitToPage;
		internal bool aeds = true;
		private bool isNeedRepeating;
		internal bool aedt;
		internal bool aedu;

		private bool isHtmlTagSupported;
		private bool useTextInfoStyle;
		private bool isHtml5Supported;
		internal bool aedy;
		internal bool aedz;
		internal Color aeea;
		internal float aeeb;
		internal float aeec;
		internal bool aeed;
		internal bool aeee;
		internal bool aeef;
        internal bnx aeeg;
		internal bool aeeh;
		internal bool aeei;
		private string inlineRadioButtonFieldName;
		private int inlineRadioButtonCheckedIndex;
		private FormField inlineFormField;
		private System.Drawing.Color inlineRadioButtonBackgroundColor = System.Drawing.Color.White;
		private System.Drawing.Color inlineRadioButtonColor = System.Drawing.Color.Black;
		private bool extraFlag;
		internal bool aeep;
		internal Segments aeeq;
		private bool enabledFlag = true;
		internal bool aeer;
		internal bool aees;
		internal float aeet;
		internal float aeeu;
		internal float aeev;
		internal int aeew;
		internal float aeex;
		internal float aeey;

        internal global::DraneZo.Generator.AlignmentType aeez;
		internal float aefa;
		internal float aefb;
		internal bool aefc;
		private bool secondaryFlag;
		private int zIndex;
		internal bool aeff;
        internal global::DraneZo.Generator.TabAlignmentType aefg;
		internal bool aefi;
		internal bool aefj;
		internal bool aefk;
		private int orderIndex = -1;
		#endregion

		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class with default property.</para>
		/// </summary>
		public Text()
		{
			// Every constructor points the style back at this paragraph. The ones that replace
			// TextInfo with a clone set it again on the new object.
			TextInfo.aehm = this;
			TextInfo.CharSpace = 0;
			TextInfo.FontEncoding = "WinAnsiEncoding";
			TextInfo.IsFontEmbedded = false;
			TextInfo.FontSize = 12;
			TextInfo.IsOverline = false;
			TextInfo.Alignment = AlignmentType.Left;
			TextInfo.RenderingMode = RenderingMode.FillText;
			TextInfo.IsStrikeOut = false;
			TextInfo.IsUnderline = false;
			TextInfo.WordSpace = 0;
			TextInfo.Color = new Color(System.Drawing.Color.Black);
			FirstLineIndent = 0;
			IsSpaced = false;
			Segments = new Segments();
            // Every constructor links the new collection to this paragraph right after creating
            // it.
            Segments.adwx(this);
		}

		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class with ContentText.</para>
		/// </summary>
		/// <param name="content"> Text Content.</param>
		public Text(string content)
		{
			TextInfo.aehm = this;
			TextInfo.CharSpace = 0;
			TextInfo.FontEncoding = "WinAnsiEncoding";
			TextInfo.IsFontEmbedded = false;
			TextInfo.FontSize = 12;
			TextInfo.IsOverline = false;
			TextInfo.Alignment = AlignmentType.Left;
			TextInfo.RenderingMode = RenderingMode.FillText;
			TextInfo.IsStrikeOut = false;
			TextInfo.IsUnderline = false;
			TextInfo.WordSpace = 0;
			TextInfo.Color = new Color(System.Drawing.Color.Black);
			FirstLineIndent = 0;
			IsSpaced = false;
			Segments = new Segments();
            Segments.adwx(this);
			Segments.Add(content);
		}

		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class with ContentText and TextInfo.</para>
		/// </summary>
		/// <param name="content">Text ContentText.</param>
		/// <param name="info">The TextInfo.</param>
		public Text(string content, TextInfo info)
		{
			// TextInfo is replaced while Segments is still null, so the setter's per-segment loop
			// is skipped. Assigning it after segments exist would overwrite each segment's style
			// with a clone.
			TextInfo = info.Clone() as TextInfo;
			TextInfo.aehm = this;
			Segments = new Segments();
            Segments.adwx(this);
			Segments.Add(new Segment(content, info));
		}

		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class under certain section.</para>
		/// </summary>
		/// <param name="section">The Section.</param>
		public Text(Section section)
		{
			TextInfo = section.TextInfo.Clone() as TextInfo;
			TextInfo.aehm = this;
			IsSpaced = section.IsSpaced;
			Segments = new Segments();
            Segments.adwx(this);
		}
		
		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class under certain section with ContentText.</para>
		/// </summary>
		/// <param name="section">The Section.</param>
		/// <param name="content">The Content.</param>
		public Text(Section section, string content)
		{
			TextInfo = section.TextInfo.Clone() as TextInfo;
			TextInfo.aehm = this;
			Segments = new Segments();
            Segments.adwx(this);
			Segments.Add(new Segment(content, TextInfo));
		}
		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class under a certain headerfooter.</para>
		/// </summary>
		/// <param name="hf">The HeaderFooter.</param>
		public Text(HeaderFooter hf)
		{
			TextInfo = hf.TextInfo.Clone() as TextInfo;
			TextInfo.aehm = this;
			Segments = new Segments();
            Segments.adwx(this);
		}
		
		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.Text class under a certain headerfooter with ContentText.</para>
		/// </summary>
		/// <param name="hf">The HeaderFooter.</param>
		/// <param name="content">The Content.</param>
		public Text(HeaderFooter hf, string content)
		{
			TextInfo = hf.TextInfo.Clone() as TextInfo;
			TextInfo.aehm = this;
			Segments = new Segments();
            Segments.adwx(this);
			Segments.Add(new Segment(content, TextInfo));
		}

		static CultureInfo invariantCulture = new CultureInfo(string.Empty);
		#region Text related methods
		/// <summary>
		/// Copies layout and flag settings only. Segments, TextInfo and opacity are left to the
		/// caller, so the target keeps the empty segment collection and default style from its
		/// constructor.
		/// </summary>
		private void CopyPropertiesTo(Text target)
		{
			target.IsNeedRepeating = IsNeedRepeating;
			target.isAutoHyphenated = isAutoHyphenated;
			target.aefo(aefr());
			target.aeer = aeer;
			target.adiq(adiq());
			target.aeff = aeff;
			target.FirstLineIndent = FirstLineIndent;
			target.aefn(akfq());
			target.IsAlignedByWord = IsAlignedByWord;
			target.IsSpaced = IsSpaced;
			target.aeei = aeei;
			target.IsHtmlTagSupported = IsHtmlTagSupported;
			target.aeeh = aeeh;
			target.__n831c4fcc519f71c92e4faf56(base.__n831c4fcc519f71c92e4faf56());
            target.adii(akca());
			target.TextWidth = TextWidth;
            target.adij(akcd());
			target.IsKeptTogether = IsKeptTogether;
			target.IsKeptWithNext = IsKeptWithNext;
			target.aefk = aefk;
            target.adik(akcf());
			target.aefq(aefx());
			target.adiq(adiq());
			target.aefg = aefg;
			// Margin and TabStops are cloned so source and copy can be edited independently. A
			// null source value leaves the target's own value in place.
			if (Margin != null)
			{
				target.Margin = (MarginInfo) Margin.Clone();
			}
			if (ID != null)
			{
				target.ID = ID;
			}
			if (TabStops != null)
			{
				target.TabStops = (TabStops) TabStops.Clone();
			}

			target.aedy = aedy;
			target.aefc = aefc;
			target.IsKeptWithNext = IsKeptWithNext;
			target.RotatingAngle = RotatingAngle;
			target.IsWidowOrphanControlEnabled = IsWidowOrphanControlEnabled;
			// Must come after IsWidowOrphanControlEnabled, whose setter forces aecz to true.
			// Copying it afterwards gives the target the source's marker.
			target.aecz = aecz;
			target.aefj = aefj;
            target.adil(akcg());
			target.IsFirstParagraph = IsFirstParagraph;
		}

		/// <summary>
		/// Indicates whether the value of attributes or properties defined in ancestors node will overwrite the styles specified in the HTML tags. This property belongs to Text class.
		/// </summary>
		public bool IfHtmlTagSupportedCssWinsOnFirstLevelChildren
		{
			get
			{
				return cssWinsOnFirstLevelChildren; 
			}
			set
			{
				cssWinsOnFirstLevelChildren = value; 
			}
		}

        internal void aefm(dbu a)
		{
			opacityState = a;
		}

        internal dbu aefm()
		{
			return opacityState;
		}
		/// <summary>
		/// Gets or sets the transparency value of the current object. 
		/// A value of 0 (invisible) to 1 (fully visible) is valid. 
		/// You can use this property on Page and Text objects.
		/// </summary>
		public float Opacity
		{
			get
			{
				return opacity; 
			}
			set
			{
				// Any float is stored as given. The value is also pushed into the opacity state,
				// which is created on first set, so aefm() returns null until Opacity has been
				// assigned at least once.
				opacity = value;
				if (opacityState == null)
				{
                    opacityState = new dbu();
				}
				opacityState.ypk(value);
			}
		}
		/// <summary>
		/// Sets or returns True if text are automatically hyphenated. False if the text are not automatically hyphanated.
		/// </summary>
		public bool IsAutoHyphenated
		{
			get
			{
				return isAutoHyphenated; 
			}
			set
			{
				isAutoHyphenated = value; 
			}
		}

		internal bool akfl()
		{
			return auxiliaryFlag;
		}
		internal void aefm(bool a)
		{
			auxiliaryFlag = a;
		}

		internal float akfm()
		{
			return auxiliaryValue;
		}
		internal void aefm(float a)
		{
			auxiliaryValue = a;
		}

		/// <summary>
		/// Specifies the text information for the text paragraph.
		/// </summary>
		public TextInfo TextInfo
		{
			get
			{
				return textInfo; 
			}
			set
			{
				textInfo = value;
				if (Segments != null)
				{
					// Each segment gets its own clone of the new style, replacing the style it
					// had. Segments never share one instance, and later edits to this TextInfo do
					// not reach them.
					foreach (Segment seg in Segments)
					{
						seg.TextInfo = (TextInfo) textInfo.Clone();
					}
				}
			}
		}
		/// <summary>
		/// Gets/Sets the tab stops collections.
		/// </summary>
		public TabStops TabStops
		{
			get
			{
				return tabStops; 
			}
			set
			{
				tabStops = value; 
			}
		}
		/// <summary>
		/// Gets/Sets the text segments collection.
		/// </summary>
		public Segments Segments
		{
			get
			{
				return segments; 
			}
			set
			{
				segments = value; 
			}
		}
		/// <summary>
		/// Returns the last segment, or null when Segments is null or empty.
		/// </summary>
		internal Segment akfn()
		{
			if (segments == null)
			{
				return null;
			}
			if (segments.Count == 0)
			{
				return null;
			}
			return segments[segments.Count - 1];
		}
		/// <summary>
		/// Unlike akfn this has no guard, so callers must ensure at least one segment exists.
		/// </summary>
		internal Segment aefn()
		{
			return segments[segments.Count - 1];
		}
		/// <summary>
		/// Gets/Sets the first line indent.
		/// </summary>
		public float FirstLineIndent
		{
			get
			{
				return firstLineIndent; 
			}
			set
			{
				firstLineIndent = value; 
			}
		}

		internal float akfq()
		{
			return additionalIndent;
		}
		internal void aefn(float a)
		{
			additionalIndent = a;
		}
		/// <summary>
		/// Gets/Sets if the text is spaced.
		/// </summary>
		public bool IsSpaced
		{
			get
			{
				return isSpaced; 
			}
			set
			{
				isSpaced = value; 
			}
		}

		/// <summary>
		/// <para>Gets/Sets if the SVG segment is Embedded.</para>
		/// </summary>
		public bool IsSvgEmbedded
		{
			get
			{
				return isSvgEmbedded; 
			}
			set
			{
				isSvgEmbedded = value; 
			}
		}

		/// <summary>
		/// Sets or returns True if widows/orphans control is enabled. Otherwise false.
		/// </summary>
		public bool IsWidowOrphanControlEnabled
		{
			get
			{
				return isWidowOrphanControlEnabled; 
			}
			set
			{
				isWidowOrphanControlEnabled = value;
				// Marks the setting as made explicitly, whatever the value, even when it equals
				// the default true.
				aecz = true;
			}
		}

		/// <summary>
		/// Set IsAlignedByWord property.
		/// </summary>
		public bool IsAlignedByWord
		{
			get
			{
				return isAlignedByWord; 
			}
			set
			{
				isAlignedByWord = value; 
			}
		}

		/// <summary>
		/// Sets the text width.
		/// </summary>
		public float TextWidth
		{
			get
			{
				return textWidth; 
			}
			set
			{
				textWidth = value; 
			}
		}
		/// <summary>
		/// Indicates the text rotating angle.
		/// </summary>
		public float RotatingAngle
		{
			get
			{
				return rotatingAngle; 
			}
			set
			{
				rotatingAngle = value; 
			}
		}
		/// <summary>
		/// Indicates the text wrap lines count.
		/// </summary>
		public int WrapLines
		{
			get
			{
				return wrapLines; 
			}
			set
			{
				wrapLines = value; 
			}
		}

        /// <summary>
        /// Fit-to-page text returns a ccn built from this paragraph instead of the base result.
        /// </summary>
        internal override gb __n831c4fcc519f71c92e4faf56()
		{
			if (IsFitToPage)
			{
                return new ccn(this);
			}
			else
			{
				return base.__n831c4fcc519f71c92e4faf56();
			}
		}
		public bool IsFitToPage
		{
			get
			{
				return isFitToPage; 
			}
			set
			{
				isFitToPage = value; 
			}
		}

		/// <summary>
		/// Indicates whether the text element will repeat once appear in the following pages. This property is applied to heading.
		/// </summary>
		public bool IsNeedRepeating
		{
			get
			{
				return isNeedRepeating; 
			}
			set
			{
				isNeedRepeating = value; 
			}
		}
		
		/// <summary>
		/// Performs a deep copy of the current Text object.
		/// </summary>
		/// <returns>A deeply copied Text object.</returns>
		public override object CompleteClone()
		{
			// The new Text already has an empty Segments collection, which the loop below fills.
			Text newObj = new Text();
			CopyPropertiesTo(newObj);
			if (TextInfo != null)
			{
				// TextInfo is assigned while the copy still has no segments. The setter therefore
				// cannot overwrite the styles of the cloned segments added below.
				newObj.TextInfo = TextInfo.akga();
			}
			newObj.TextWidth = TextWidth;
			newObj.IsDisabled = IsDisabled;
			// Position, Left, Top and reference ID are copied only for non-normal positioning; a
			// normally placed copy keeps its defaults.
			if (PositioningType != ElementPositioningType.Normal)
			{
				newObj.PositioningType = PositioningType;
				newObj.Left = Left;
				newObj.Top = Top;
				newObj.ReferenceParagraphID = ReferenceParagraphID;
			}
			if (Segments != null)
			{
				foreach (Segment eachSeg in Segments)
				{
					Segment newSeg = (Segment)eachSeg.CompleteClone();
					newObj.Segments.Add(newSeg);
				}
			}
			// Set through the property so the copy also gets its own opacity state.
			newObj.Opacity = Opacity;
			return newObj;
		}

		/// <summary>
		/// Performs a shallow copy of the current Text object.
		/// </summary>
		/// <returns>A shallowly copied Text object.</returns>
		public object Clone()
		{
			// No segments are copied, so the result has an empty Segments collection.
			Text n = new Text();
			CopyPropertiesTo(n);
			if (TextInfo != null)
			{
				n.TextInfo = (TextInfo) TextInfo.Clone();
			}
			// The field is assigned directly. Unlike CompleteClone, the copy carries only the
			// value and gets no opacity state object.
			n.opacity = opacity;
			return n;
		}
		/// <summary>
		/// Gets a text block height
		/// </summary>
		/// <returns></returns>
		public float GetTextHeight(Pdf doc, float width)
		{
			// A positive FixedHeight is returned without touching doc. Zero or negative falls
			// through to measuring at the given width, after doc.adop() has run.
			if (FixedHeight > 0)
			{
				return FixedHeight;
			}
			doc.adop();
            float retVal = cfd.vej(doc, this, width);
			return retVal;
		}

		/// <summary>
		/// Specifies whether the tag as SPAN or FONT must be supported, which is used by <i>ASCWHtmlHelper.doc.Text</i> class. Used to convert HTML and to create a paragraphed text element. This will replace the attributes from the HTML node while converting the HTML to PDF format.
		/// </summary>
		public bool IsHtmlTagSupported
		{
			get
			{
				return isHtmlTagSupported; 
			}
			set
			{
				isHtmlTagSupported = value; 
			}
		}
		/// <summary>
		/// Gets or sets whether the value of attributes or properties defined in the current Text class will take over instead of the HTML node while converting this text (paragraph) to PDF.
		/// </summary>
		public bool UseTextInfoStyle
		{
			get
			{
				return useTextInfoStyle; 
			}
			set
			{
				useTextInfoStyle = value; 
			}
		}

		/// <summary>
		/// <para>Gets or sets whether the current text instance is being used to support IsHtml5Supported properties while converting. If it is true, Section created will be usable in conversion where size of HTML object is defined</para>
		/// </summary>
		public bool IsHtml5Supported
		{
			get
			{
				return isHtml5Supported; 
			}
			set
			{
				isHtml5Supported = value; 
			}
		}

		/// <summary>
		/// True when any segment holds an inline paragraph.
		/// </summary>
		internal bool akfr()
		{
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.InlineParagraph != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True when there is nothing to render: Segments is null or empty, or no segment has
		/// non-empty text or an inline paragraph.
		/// </summary>
		internal bool aefo()
		{
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					string strContent = seg.Content;
					// && binds before ||. A segment counts as content when its text is non-null
					// and non-empty, or when it has an inline paragraph.
					if (strContent != null && strContent.Length > 0 || seg.InlineParagraph != null)
					{
						return false;
					}
				}
			}
			return true;
		}

		internal bool aefp()
		{
			return aeed;
		}
		internal void aefn(bool a)
		{
			aeed = a;
		}
		/// <summary>
		/// Measures the first word of the first segment with that segment's own style. Example:
		/// "Total: 42" is split at ' ' and ':', and "Total" is measured. Returns 0 when there is no
		/// first segment or it has no text.
		/// </summary>
		internal float aefm(auk a)
		{
			if (Segments == null || Segments.Count == 0)
			{
				return 0F;
			}
			Segment seg = Segments[0];
			if (seg.Content == null || seg.Content.Length == 0)
			{
				return 0F;
			}
			char[] chArr = new char[]{' ', ',', '.', ';', ':', '/'};
            string[] contents = seg.Content.Split(chArr);
			return a.owi(contents[0], seg.TextInfo);
		}
		/// <summary>
		/// Gets or sets the field name of the radio button object within an inline paragraph in Text.
		/// </summary>
		public string InlineRadioButtonFieldName
		{
			get
			{
				return inlineRadioButtonFieldName; 
			}
			set
			{
				inlineRadioButtonFieldName = value; 
			}
		}
		/// <summary>
		/// Gets or sets the checked index of the radio button object within an inline paragraph in Text.
		/// </summary>
		public int InlineRadioButtonCheckedIndex
		{
			get
			{
				return inlineRadioButtonCheckedIndex; 
			}
			set
			{
				// The index is stored even with no form field attached; an attached field is kept
				// in step.
				inlineRadioButtonCheckedIndex = value;
				if (akfo() != null)
				{
					akfo().RadioButtonCheckedIndex = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the backgound color for checkbox or radio button.
		/// </summary>
		public System.Drawing.Color InlineRadioButtonBackgroundColor
		{
			get
			{
				return inlineRadioButtonBackgroundColor; 
			}
			set
			{
				inlineRadioButtonBackgroundColor = value; 
			}
		}
		/// <summary>
		/// Gets or sets the text color for checkbox or radio button.
		/// </summary>
		public System.Drawing.Color InlineRadioButtonColor
		{
			get
			{
				return inlineRadioButtonColor; 
			}
			set
			{
				inlineRadioButtonColor = value; 
			}
		}
		internal FormField akfo()
		{
			return inlineFormField;
		}
		/// <summary>
		/// A non-null field is pointed back at this paragraph. Null only detaches and leaves the
		/// previous field untouched.
		/// </summary>
		internal void aefm(FormField a)
		{
			inlineFormField = a;
			if (inlineFormField != null)
			{
				inlineFormField.acux(this);
			}
		}

		internal bool aefq()
		{
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.InlineParagraph != null && seg.InlineParagraph is RadioButton)
					{
						return true;
					}
				}
			}
			return false;
		}
		internal bool aefr()
		{
			return extraFlag;
		}
		internal void aefo(bool a)
		{
			extraFlag = a;
		}
		/// <summary>
		/// True when some segment's text is exactly a lone carriage return; null entries and null
		/// text are skipped.
		/// </summary>
		internal bool aefs()
		{
			if (Segments == null || Segments.Count == 0)
			{
				return false;
			}
			foreach (Segment seg in Segments)
			{
				if (seg != null && seg.Content != null && seg.Content.Equals("\r"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Vertical extent of the rotated text, |aeev * sin(angle)|, cached in aefa. Example: aeev
		/// 100 at 30 degrees gives 50. The cache is reused only while positive, so a zero result is
		/// recomputed on each call. A later angle change is not seen until aefo(float) resets the
		/// cache.
		/// </summary>
		internal float akft()
		{
			if (aefa > 0)
			{
				return aefa;
			}
			double fAngle = rotatingAngle / 180f * (double) Math.PI;
			if (fAngle < 0)
			{
				fAngle = - fAngle;
			}
			aefa = Math.Abs(aeev * (float) Math.Sin(fAngle));
			return aefa;
		}

		internal void aefo(float a)
		{
			aefa = a;
		}

		/// <summary>
		/// Cached in aefb like akft, but computed only when the angle, normalised into [0, 360),
		/// lies from 90 to 270 and aede is 0. Otherwise the stored value is returned, which is 0
		/// unless set by aefp(float). Example: -120 becomes 240; cos of 120 degrees is -0.5, so
		/// aeev 100 gives 50.
		/// </summary>
		internal float akfu()
		{
			if (aefb > 0)
			{
				return aefb;
			}
			double fAngle = rotatingAngle / 180f * (double) Math.PI;
			if (fAngle < 0)
			{
				fAngle = - fAngle;
			}
			// C# % keeps the sign of the dividend, hence the correction; e.g. -450 % 360 is -90,
			// shifted to 270.
			float fGrad = rotatingAngle % 360f;
			if (fGrad < 0)
			{
				fGrad += 360f;
			}
			if (fGrad >= 90 && fGrad <= 270 && aede == 0)
			{
				aefb = Math.Abs(aeev * (float) Math.Cos(fAngle));
			}

			return aefb;
		}

		internal void aefp(float a)
		{
			aefb = a;
		}

		internal bool aeft()
		{
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.InlineParagraph != null && seg.InlineParagraph is Image)
					{
						return true;
					}
				}
			}
			return false;
		}
		internal bool aefu()
		{
			bool bRetVal = false;
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.advs)
					{
						return true;
					}
				}
			}
			return bRetVal;
		}
		internal bool aefv()
		{
			bool bRetVal = false;
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.advj)
					{
						return true;
					}
				}
			}
			return bRetVal;
		}
		internal bool aefw()
		{
			return secondaryFlag;
		}
		internal void aefp(bool a)
		{
			secondaryFlag = a;
		}
		internal bool aefx()
		{
			return enabledFlag;
		}
		internal void aefq(bool a)
		{
			enabledFlag = a;
		}
		/// <summary>
		/// Index of the first plain-text segment holding the page-number or total-pages
		/// placeholder, or -1 if none. Only paragraphs with an ID are searched, and segments with
		/// an inline paragraph are skipped.
		/// </summary>
		internal int akfp()
		{
			int index = - 1;
			if (ID != null && Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.InlineParagraph == null && seg.Content != null)
					{
						if (seg.Content.IndexOf(Page.STR_PageNumberComponent) > - 1 || seg.Content.IndexOf(Page.STR_TotalPagesComponent) > - 1)
						{
							return Segments.IndexOf(seg);
						}
					}
				}
			}
			return index;
		}

		internal bool aefy()
		{
			bool bRetVal = false;
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.advx)
					{
						return true;
					}
				}
			}
			return bRetVal;
		}
		/// <summary>
		/// Assumes every segment has a TextInfo. A single right-to-left segment makes the whole
		/// paragraph report true.
		/// </summary>
		internal bool aefz()
		{
			if (Segments != null)
			{
				foreach (Segment seg in Segments)
				{
					if (seg.TextInfo.IsRightToLeft)
					{
						return true;
					}
				}
			}
			return false;
		}
		public int ZIndex
		{
			get
			{
				return zIndex; 
			}
			set
			{
				zIndex = value; 
			}
		}
		internal int akfs()
		{
			return orderIndex;
		}
		internal void aefm(int a)
		{
			orderIndex = a;
		}

		#endregion

        /// <summary>
        /// Sets the font on the paragraph style and directly on each segment's own style. Unlike
        /// assigning TextInfo, this leaves the segments' other style settings intact. Segments must
        /// not be null.
        /// </summary>
        void global::ctw.__n38bb55d47e4e006b85c4741e(string fontName)
        {
            TextInfo.FontName = fontName;
            foreach (object segment in Segments)
                ((Segment)segment).TextInfo.FontName = fontName;
        }

        /// <summary>
        /// Same as the font name overload, applied to the size.
        /// </summary>
        void global::ctw.__n38bb55d47e4e006b85c4741e(float fontSize)
        {
            TextInfo.FontSize = fontSize;
            foreach (object segment in Segments)
                ((Segment)segment).TextInfo.FontSize = fontSize;
        }
    }
}
