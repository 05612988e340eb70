/*
 * Stores how one list level is formatted: left margin, margin details, tab leader, indent of
 * following lines and text settings. The constructor fills in a full set of text defaults, and
 * Copy produces an independent copy for use within the assembly.
 */
using System;

namespace DraneZo.Generator
{
    [Obsolete("DraneZo.Generator namespace is obsolete", false)]
    public class ListLevelFormat
    {
        #region fields

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        float leftMargin;

        TextInfo textInfo = new TextInfo();

        private MarginInfo margin = new MarginInfo();
        private TabLeaderType tabLeaderType = TabLeaderType.Dot;
        /// <summary>
        /// Starts at 6 for every new level; the setter accepts any int, including negative values.
        /// </summary>
        private int subsequentLinesIndent = 6;
        #endregion
        #region ctors
        /// <summary>
        /// Gives each new level Times New Roman at 12 points with Unicode identity encoding, not
        /// embedded, left aligned, filled black, no decoration, and zero character, word and line
        /// spacing.
        /// </summary>
        public ListLevelFormat()
        {
            this.textInfo.FontName = StringResources.Times_New_Roman;
            this.textInfo.IsUnicode = true;
            this.textInfo.FontEncoding = StringResources.IDENTITY_H;
            this.textInfo.IsFontEmbedded = false;
            this.textInfo.FontSize = 12F;
            this.textInfo.Alignment = AlignmentType.Left;
            this.textInfo.CharSpace = 0F;
            this.textInfo.IsOverline = false;
            this.textInfo.RenderingMode = RenderingMode.FillText;
            this.textInfo.IsStrikeOut = false;
            this.textInfo.IsUnderline = false;
            this.textInfo.WordSpace = 0F;
            this.textInfo.LineSpacing = 0F;
            this.textInfo.Color=new Color(System.Drawing.Color.Black );
        }
        #endregion
        #region Properties
        public TextInfo TextInfo
        {
            get { return textInfo; }
            set { this.textInfo = value; }
        }
        public float LeftMargin
        {
            get { return leftMargin; }
            set { this.leftMargin = value; }
        }
        public MarginInfo Margin
        {
            get { return this.margin; }
            set { this.margin = value; }
        }
        public TabLeaderType TabLeaderType
        {
            get { return this.tabLeaderType; }
            set { this.tabLeaderType = value; }
        }

        public int SubsequentLinesIndent
        {
            get { return this.subsequentLinesIndent; }
            set { this.subsequentLinesIndent = value; }
        }
        #endregion
        #region methods
        /// <summary>
        /// The new instance first gets the constructor defaults, which the following assignments
        /// then replace. The TextInfo object built by the constructor is discarded in favour of a
        /// clone. Both Margin and TextInfo must be non-null, because Clone is called on each of
        /// them.
        /// </summary>
        internal ListLevelFormat Copy()
        {
            ListLevelFormat _listLevelFormat = new ListLevelFormat();
            _listLevelFormat.LeftMargin = this.LeftMargin;
            _listLevelFormat.Margin = this.Margin.Clone() as MarginInfo;
            _listLevelFormat.TabLeaderType = this.TabLeaderType;
            _listLevelFormat.SubsequentLinesIndent = this.SubsequentLinesIndent;
            // Margin and TextInfo are cloned so changes to the copy's settings don't reach this instance.
            _listLevelFormat.TextInfo = (TextInfo)this.TextInfo.Clone();
            return _listLevelFormat;
        }
        #endregion
    }
}
