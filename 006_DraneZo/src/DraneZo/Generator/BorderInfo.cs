/*
 * Holds up to five per-side line formats as GraphInfo objects (left, right, top, bottom, round)
 * plus a border type. The constructors read borderSide as a bit mask of BorderSide flags and give
 * a format only to the sides whose bit is set, leaving the others null. Clone copies each non-null
 * side through GraphInfo.Clone, SetBorderStyle restyles chosen sides, and SetBorderAndCheck
 * compares the sides that two objects both have. The border type changes only through
 * SetBorderType, which accepts 0 to 3.
 */
using System;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Used for define the borders.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public partial class BorderInfo : ICloneable
    {
        /// <summary>
        /// Each side stays null until a constructor, a property setter or SetBorderStyle assigns
        /// it, and Clone, SetBorderStyle and SetBorderAndCheck all skip null sides.
        /// </summary>
        private GraphInfo m_Left;
        private GraphInfo m_Right;
        private GraphInfo m_Top;
        /// <summary>
        /// None of the constructors set Round; only its setter assigns it and Clone copies it.
        /// </summary>
        private GraphInfo m_Round;
        private GraphInfo m_Bottom;
        /// <summary>
        /// Kept in range by SetBorderType, which ignores values outside 0 to 3; Clone copies it as
        /// it is.
        /// </summary>
        internal BorderType borderType;

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
        public BorderInfo()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
        public BorderInfo(int borderSide)
        {
            // Each flag is tested on its own. For example, BorderSide.Left | BorderSide.Top
            // creates separate Left and Top formats and leaves Right and Bottom null, so changing
            // one side later does not affect another.
            if ((borderSide & (int)BorderSide.Left) != 0)
            {
                this.Left = new GraphInfo();
            }

            if ((borderSide & (int)BorderSide.Top) != 0)
            {
                this.Top = new GraphInfo();
            }

            if ((borderSide & (int)BorderSide.Right) != 0)
            {
                this.Right = new GraphInfo();
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0)
            {
                this.Bottom = new GraphInfo();
            }
        }

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
        public BorderInfo(int borderSide, float borderWidth)
        {
            // Same per-bit selection as above, and every created side also gets the same line
            // width; all other GraphInfo settings keep their defaults.
            if ((borderSide & (int)BorderSide.Left) != 0)
            {
                this.Left = new GraphInfo();
				this.Left.LineWidth = borderWidth;
            }

            if ((borderSide & (int)BorderSide.Top) != 0)
            {
                this.Top = new GraphInfo();
				this.Top.LineWidth = borderWidth;
            }

            if ((borderSide & (int)BorderSide.Right) != 0)
            {
                this.Right = new GraphInfo();
				this.Right.LineWidth = borderWidth;
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0)
            {
                this.Bottom = new GraphInfo();
				this.Bottom.LineWidth = borderWidth;
            }
        }

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
		/// <param name="borderSide">The side of the border</param>
		/// <param name="borderWidth">The border's width</param>
		/// <param name="borderColor">The border's color</param>
        public BorderInfo(int borderSide, float borderWidth, Color borderColor)
        {
            // Width and color are both applied to every selected side; sides whose bit is clear
            // stay null.
            if ((borderSide & (int)BorderSide.Left) != 0)
            {
                this.Left = new GraphInfo();
				this.Left.LineWidth = borderWidth;
				this.Left.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Top) != 0)
            {
                this.Top = new GraphInfo();
				this.Top.LineWidth = borderWidth;
				this.Top.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Right) != 0)
            {
                this.Right = new GraphInfo();
				this.Right.LineWidth = borderWidth;
				this.Right.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0)
            {
                this.Bottom = new GraphInfo();
				this.Bottom.LineWidth = borderWidth;
				this.Bottom.Color = borderColor;
            }
        }

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
        public BorderInfo(int borderSide, GraphInfo borderFormat)
        {
            // Unlike the other constructors, every selected side receives the same borderFormat
            // object rather than its own copy, so a later change made through Left is also seen
            // through Top, Right and Bottom. Clone breaks this sharing because it clones each side
            // separately.
            if ((borderSide & (int)BorderSide.Left) != 0)
            {
                this.Left = borderFormat;
            }

            if ((borderSide & (int)BorderSide.Top) != 0)
            {
                this.Top = borderFormat;
            }

            if ((borderSide & (int)BorderSide.Right) != 0)
            {
                this.Right = borderFormat;
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0)
            {
                this.Bottom = borderFormat;
            }
        }

        /// <summary>
        /// Initializes a new instance of the BorderInfo class.
        /// </summary>
		/// <param name="borderSide">The side of the border</param>
		/// <param name="borderColor">The border's color</param>
        public BorderInfo(int borderSide, Color borderColor)
        {
            // Only the color is set here, so the line width keeps the GraphInfo default.
            if ((borderSide & (int)BorderSide.Left) != 0)
            {
                this.Left = new GraphInfo();
                this.Left.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Top) != 0)
            {
                this.Top = new GraphInfo();
                this.Top.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Right) != 0)
            {
                this.Right = new GraphInfo();
				this.Right.Color = borderColor;
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0)
            {
                this.Bottom = new GraphInfo();
				this.Bottom.Color = borderColor;
            }
        }
       
        /// <summary>
        /// Gets or sets left border.
        /// </summary>
        public GraphInfo Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        /// <summary>
        /// Gets or sets right border.
        /// </summary>
        public GraphInfo Right
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        /// <summary>
        /// Gets or sets top border.
        /// </summary>
        public GraphInfo Top
        {
            get { return m_Top; }
            set { m_Top = value; }
        }

        /// <summary>
        /// Gets or sets rounded border.
        /// </summary>
        public GraphInfo Round
        {
            get { return m_Round; }
            set { m_Round = value; }
        }

        /// <summary>
        /// Gets or sets bottom border.
        /// </summary>
        public GraphInfo Bottom
        {
            get { return m_Bottom; }
            set { m_Bottom = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public object Clone()
        {
            // Sides that are null in the source stay null in the copy. Each non-null side, Round
            // included, is cloned independently, so the copy shares no GraphInfo with the
            // original.
            BorderInfo objBorder = new BorderInfo();
            if (Left != null)
            {
                objBorder.Left = Left.Clone() as GraphInfo;
            }

            if (Right != null)
            {
                objBorder.Right = Right.Clone() as GraphInfo;
            }

            if (Top != null)
            {
                objBorder.Top = Top.Clone() as GraphInfo;
            }

            if (Bottom != null)
            {
                objBorder.Bottom = Bottom.Clone() as GraphInfo;
            }

            if (Round != null)
            {
                objBorder.Round = Round.Clone() as GraphInfo;
            }

            objBorder.borderType = borderType;
            return objBorder;
        }

        /// <summary>
        /// Returns the same result as Clone, cast to BorderInfo for internal callers.
        /// </summary>
        internal BorderInfo DeepClone()
        {
            return (BorderInfo)Clone();
        }

        #endregion

        /// <summary>
        /// Sets the border style for the table.
        /// </summary>
        /// <param name="borderSide">Side of the table.</param>
        /// <param name="style">Border style.</param>
        public void SetBorderStyle(int borderSide, BorderStyle style)
        {
            // The four per-side checks only restyle sides that already exist; a set bit on a null
            // side does nothing at this stage.
            if ((borderSide & (int)BorderSide.Left) != 0 && this.Left != null)
            {
                this.Left.SetBorderStyle(style);
            }

            if ((borderSide & (int)BorderSide.Top) != 0 && this.Top != null)
            {
                this.Top.SetBorderStyle(style);
            }

            if ((borderSide & (int)BorderSide.Right) != 0 && this.Right != null)
            {
                this.Right.SetBorderStyle(style);
            }

            if ((borderSide & (int)BorderSide.Bottom) != 0 && this.Bottom != null)
            {
                this.Bottom.SetBorderStyle(style);
            }

            // Missing sides are created only when borderSide equals exactly the four flags
            // combined. For example, Left | Right restyles only existing sides, while all four
            // flags create any missing side and then style every side; sides that already existed
            // get SetBorderStyle a second time.
            if ((int)(BorderSide.Bottom | BorderSide.Right | BorderSide.Left | BorderSide.Top) == borderSide)
            {
                if (this.Left == null)
                    this.Left = new GraphInfo();
                this.Left.SetBorderStyle(style);
                if (this.Top == null)
                    this.Top = new GraphInfo();
                this.Top.SetBorderStyle(style);
                if (this.Right == null)
                    this.Right = new GraphInfo();
                this.Right.SetBorderStyle(style);
                if (this.Bottom == null)
                    this.Bottom = new GraphInfo();
                this.Bottom.SetBorderStyle(style);

            }
        }

        internal int GetBorderType()
        {
            return (int)borderType;
        }

        /// <summary>
        /// Values outside 0 to 3 are ignored without an error. For example, passing 5 leaves the
        /// current border type unchanged.
        /// </summary>
        internal void SetBorderType(int type)
        {
            if (type >= 0 && type <= 3)
                borderType = (BorderType)type;
        }

        /// <summary>
        /// Changes neither object. It returns false at the first side that both objects have whose
        /// style, color or line width differ. A side missing on either object is not compared, so
        /// two objects with no sides in common return true.
        /// </summary>
        internal bool SetBorderAndCheck(BorderInfo borderInfo)
        {
            if (this.Left != null && borderInfo.Left != null)
            {
                if ((this.Left.GetBorderStyle() != borderInfo.Left.GetBorderStyle()) ||
                    !this.Left.Color.Equals(borderInfo.Left.Color) ||
                    this.Left.LineWidth != borderInfo.Left.LineWidth)
                {
                    return false;
                }
            }

            if (this.Right != null && borderInfo.Right != null)
            {
                if ((this.Right.GetBorderStyle() != borderInfo.Right.GetBorderStyle()) ||
                    !this.Right.Color.Equals(borderInfo.Right.Color) ||
                    this.Right.LineWidth != borderInfo.Right.LineWidth)
                {
                    return false;
                }
            }

            if (this.Top != null && borderInfo.Top != null)
            {
                if ((this.Top.GetBorderStyle() != borderInfo.Top.GetBorderStyle()) ||
                    !this.Top.Color.Equals(borderInfo.Top.Color) ||
                    this.Top.LineWidth != borderInfo.Top.LineWidth)
                {
                    return false;
                }
            }

            if (this.Bottom != null && borderInfo.Bottom != null)
            {
                if ((this.Bottom.GetBorderStyle() != borderInfo.Bottom.GetBorderStyle()) ||
                    !this.Bottom.Color.Equals(borderInfo.Bottom.Color) ||
                    this.Bottom.LineWidth != borderInfo.Bottom.LineWidth)
                {
                    return false;
                }
            }

            // Reached when every side that both objects have matches.
            return true;
        }
    }
}
