using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Specifies the text to be used for display purposes or, in some cases, appearance strings in other annotations.
    /// It can be used for annotation types FreeText and Widget.
    /// </summary>
    public sealed class DefaultAppearance
    {
        /// <summary>
        /// Font size, colors and names are plain fields; when this object was built from a
        /// dictionary, each setter also rewrites that dictionary's entry through UpdateDA.
        /// </summary>
        double font_size;
        System.Drawing.Color font_color = System.Drawing.Color.Black;
        System.Drawing.Color border_color = System.Drawing.Color.Black;

        string font_resource_name;
        string font_name;
        DraneZo.Text.Font font_obj;
        PdfDictionary dic;
        /// <summary>
        /// One parser per thread. A ThreadStatic field is null on each new thread, so every
        /// constructor that parses must create the parser itself before use.
        /// </summary>
        [ThreadStatic]
        private static ContentOperatorParser _parser;
        /// <summary>
        /// Instantiate <see cref="DefaultAppearance"/> object
        /// </summary>
        public DefaultAppearance() { }
        /// <summary>
        /// Get DA from dictionary
        /// </summary>
        /// <param name="d">Dictionary of field</param>
        internal DefaultAppearance(PdfDictionary d)
        {
            font_color = System.Drawing.Color.Black;
            border_color = System.Drawing.Color.Black;
            // The dictionary is kept so that later property setters write the rebuilt string back
            // into it. Instances made by the public constructors have no dictionary, so their
            // setters change only the fields.
            dic = d;
            //check for DA
            if (d.ContainsKey(StringTable.GetString(-292718116)))
            {
                if (_parser == null)
                {
                    _parser = new ContentOperatorParser();
                }
                // Fields not set by the parsed operators keep their defaults: black text and
                // stroke, font size 0, no font name.
                Parse(d[StringTable.GetString(-292718116)]);
            }

        }

        /// <summary>
        /// Get DA from annotation
        /// </summary>
        /// <param name="d">Annotation</param>
        internal DefaultAppearance(IStyleContext2 d)
        {
            dic = d.GetStyle().GetCanvas();
            if (_parser == null)
            {
                _parser = new ContentOperatorParser();
            }
            Parse(d);
        }

        /// <summary>
        /// Parse data from default appearance
        /// </summary>
        /// <param name="fontName">Name of default font</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="textColor">Font color</param>
        public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color textColor)
        {
            this.font_name = fontName;
            this.font_size = fontSize;
            font_color = textColor;
        }


        /// <summary>
        /// Parse data from default appearance
        /// </summary>
        /// <param name="font">Default font</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="textColor">Font color</param>
        public DefaultAppearance(DraneZo.Text.Font font, double fontSize, System.Drawing.Color textColor)
        {
            this.font_obj = font;
            this.font_size = fontSize;
            font_color = textColor;
        }
        /// <summary>
        /// Get or set font size
        /// </summary>
        public double FontSize
        {
            get { return font_size; }
            set
            {
                font_size = value;
                UpdateDA();
            }
        }
        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        /// <value>The text color.</value>
        public System.Drawing.Color TextColor
        {
            get { return this.font_color; }
            set
            {
                this.font_color = value;
                this.UpdateDA();
            }
        }
        internal System.Drawing.Color GetStrokeColor()
        {
            return border_color;
        }
        internal void SetStrokeColor(System.Drawing.Color color)
        {
            border_color = color;
            UpdateDA();
        }

        /// <summary>
        /// Rebuilds the whole string from the current fields and replaces the entry, so the order
        /// of earlier setter calls does not matter.
        /// </summary>
        private void UpdateDA()
        {
            if (dic != null)
            {
                dic.AddItem(StringTable.GetString(-292718116), new PdfContentString(dic, Text));
            }
        }
        /// <summary>
        /// Get or set name of the default font
        /// </summary>
        public string FontName
        {
            // Returns the value last set through FontName, if there was one, even after
            // FontResourceName has changed font_name.
            get { return font_resource_name != null ? font_resource_name : font_name; }
            set
            {
                font_resource_name = value;
                if (font_resource_name != null) font_resource_name = value;
                font_name = value;
                UpdateDA();
            }
        }
        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        /// <value>The name of the font.</value>
        public string FontResourceName {
            // Reads and writes only font_name, which is the name placed in the font operator of
            // the generated string.
            get { return this.font_name; }
            set
            {
                this.font_name = value;
                this.UpdateDA();
            }
        }
        /// <summary>
        /// Gets font object used in the annotation
        /// </summary>
        public DraneZo.Text.Font Font => font_obj;

        /// <summary>
        /// Only font selection and RGB fill and stroke operators are read; all other operators are
        /// ignored. A later operator of the same kind overwrites an earlier one.
        /// </summary>
        private void Parse(IStyleContext2 DA)
        {
            int i = 1;
            IContentProcessor operand = null;

            List<IContentProcessor> operators = _parser.ParseOperators(DA, DA as IDocumentNode);
            foreach (var oprnd in operators)
            {
                operand = oprnd;
                var oprtr = Operator.Create(i++, operand);
                if (oprtr is SelectFont)
                {
                    font_size = (oprtr as SelectFont).Size;//set text size

                    font_name = (oprtr as SelectFont).Name; //set font name

                    // A font operator never sets a color, so the color checks are skipped.
                    continue;
                }
                if (oprtr is SetRGBColor)
                {
                    font_color = (oprtr as SetColorOperator).getColor();//set font color
                }
                else if (oprtr is SetRGBColorStroke)
                {
                    border_color = (oprtr as SetColorOperator).getColor();//set border color
                }
            }
        }

        /// <summary>
        /// Order is fill color, stroke color, then font. A color with alpha 0 is left out, so a
        /// transparent TextColor writes no fill operator. The font operator is always present.
        /// </summary>
        private List<Operator> IntervalOperators()
        {
            List<Operator> operators = new List<Operator>();
            if (TextColor.A > 0)
            {
                operators.Add(new SetRGBColor(TextColor));
            }
            if (GetStrokeColor().A > 0)
            {
                operators.Add(new SetRGBColorStroke(GetStrokeColor()));
            }
            if (FontResourceName != null)
            {
                operators.Add(new SelectFont(FontResourceName, FontSize));
            }
            else
            {
                // Without a font name, a fixed fallback name is written, so the string always
                // selects a font.
                operators.Add(new SelectFont(StringTable.GetString(-293201287), FontSize));
            }
            return operators;
        }

        private string IntervalString()
        {
            List<Operator> operators = IntervalOperators();

            StringBuilder builder = new StringBuilder();

            foreach (Operator oper in operators)
            {
                // Every operator gets a leading space, so a non-empty result always starts with a
                // space. With red text, black stroke and size 12 there are three operators, each
                // preceded by one space.
                builder.Append(' ');
                builder.Append(oper.ToString());
            }
            return builder.ToString();
        }

        /// <summary>
        /// Get default appearance string for field
        /// </summary>
        public string Text
        {
            get { return IntervalString(); }
        }

        /// <summary>
        /// Builds a new string object owned by the given node; the stored dictionary is not
        /// touched.
        /// </summary>
        internal IStyleContext2 CreateAppearanceObject(IDocumentNode owner)
        {
            IDocumentNode node = owner;
            return new PdfContentString(node, IntervalString());
        }
    }
}
