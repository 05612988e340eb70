namespace DraneZo.Annotations
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;

    /// <summary>
    /// Class holds default appearance for the annotation.
    /// </summary>
    public sealed class DefaultAppearance
    {
        /// <summary>
        /// One parser per thread. A [ThreadStatic] initializer runs on only one thread, so other
        /// threads see null here. The constructors must keep their lazy null checks.
        /// </summary>
        [ThreadStatic]
        private static OperatorParser parser = null;

        private double fontSize;
        private string fontResourceName;
        private string fontName;
        private DraneZo.Text.Font font;
        private Color textColor = Color.Black;
        private Color strokeColor = Color.Black;
        private INamedNodeCollection dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        public DefaultAppearance()
        {
        }

        /// <summary>
        /// The dictionary is kept so that later setters can write the appearance string back into
        /// it. If the entry is absent, nothing is parsed and the defaults stay: black colours, size
        /// 0 and no font name.
        /// </summary>
        internal DefaultAppearance(INamedNodeCollection dictionary)
        {
            this.dictionary = dictionary;
            if (dictionary.Contains(StringTable.bcuv(516503073)))
            {
                // Lazy creation is required because the thread-static field starts out null on
                // every other thread.
                if (parser == null)
                {
                    parser = new OperatorParser();
                }

                ParseAppearance(dictionary[StringTable.bcuv(516503073)]);
            }
        }

        internal DefaultAppearance(IDocumentNode appearance)
        {
            dictionary = appearance.GetAttributes().GetOwner2();
            if (parser == null)
            {
                parser = new OperatorParser();
            }

            ParseAppearance(appearance);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        /// <param name="fontName">The name of the font.</param>
        /// <param name="fontSize">The size of the font.</param>
        /// <param name="textColor">Color of the text.</param>
        public DefaultAppearance(string fontName, double fontSize, Color textColor)
        {
            // A fixed substring is stripped before the name is stored as a resource name. A null
            // name stays null. fontName is left null, so FontName returns this stripped value.
            fontResourceName = (fontName == null) ? null : fontName.Replace(StringTable.bcuv(515998045), String.Empty);
            this.fontSize = fontSize;
            this.textColor = textColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <param name="fontSize">The size of the font.</param>
        /// <param name="textColor">Color of the text.</param>
        public DefaultAppearance(Text.Font font, double fontSize, Color textColor)
        {
            this.font = font;
            this.fontSize = fontSize;
            this.textColor = textColor;
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public double FontSize
        {
            get
            {
                return fontSize;
            }
            set
            {
                fontSize = value;
                // Each setter re-serialises the whole appearance into the owning dictionary.
                // Instances built by the public constructors have no dictionary, so the change
                // stays local.
                UpdateDefaultAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
                UpdateDefaultAppearance();
            }
        }

        internal Color GetStrokeColor()
        {
            return strokeColor;
        }

        internal void SetStrokeColor(Color color)
        {
            strokeColor = color;
            UpdateDefaultAppearance();
        }

        /// <summary>
        /// This does nothing when the instance is detached. Otherwise it replaces the entry with a
        /// new content stream built from Text.
        /// </summary>
        private void UpdateDefaultAppearance()
        {
            if (dictionary != null)
            {
                dictionary.Set(StringTable.bcuv(516503073), new ContentStream2((INodeBase)dictionary, this.Text));
            }
        }

        /// <summary>
        /// Gets the name of the font.
        /// </summary>
        /// <value>The name of the font.</value>
        public string FontName
        {
            get
            {
                if (fontName != null)
                {
                    return fontName;
                }
                else
                {
                    return fontResourceName;
                }
            }
            // Both fields receive the same value, so FontName and FontResourceName agree after any
            // assignment here.
            set
            {
                fontName = value;

                if (fontName != null)
                {
                    fontName = value;
                }

                fontResourceName = value;

                UpdateDefaultAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the name of the font resource.
        /// </summary>
        /// <value>The name of the font resource.</value>
        public string FontResourceName
        {
            get
            {
                return fontResourceName;
            }
            set
            {
                fontResourceName = value;
                UpdateDefaultAppearance();
            }
        }

        /// <summary>
        /// Gets the font.
        /// </summary>
        /// <value>The font.</value>
        public Text.Font Font
        {
            get
            {
                return font;
            }
        }

        /// <summary>
        /// Operators are taken in stream order, so the last font or colour operator of each kind
        /// wins. Every other operator is ignored.
        /// </summary>
        private void ParseAppearance(IDocumentNode appearance)
        {
            int index = 0;
            IContentNode node = null;
            List<IContentNode> nodes = parser.__n7406589761c4fb3a6bc55e43(appearance, appearance as INodeBase);

            index = 1;

            foreach (IContentNode item in nodes)
            {
                node = item;

                Operator op = Operator.hgwp(index++, node);

                if (op is DraneZo.Operators.SelectFont)
                {
                    fontSize = (op as DraneZo.Operators.SelectFont).Size;
                    fontResourceName = (op as DraneZo.Operators.SelectFont).Name;
                }
                else if (op is DraneZo.Operators.SetRGBColor)
                {
                    textColor = (op as DraneZo.Operators.SetColorOperator).getColor();
                }
                else if (op is DraneZo.Operators.SetRGBColorStroke)
                {
                    strokeColor = (op as DraneZo.Operators.SetColorOperator).getColor();
                }
            }
        }

        /// <summary>
        /// The output order is fill colour, stroke colour, then font. A colour with alpha 0 is left
        /// out. A font operator is always written, and a fixed fallback resource name is used when
        /// none is set.
        /// </summary>
        private List<Operator> BuildOperators()
        {
            List<Operator> list = new List<Operator>();

            if (TextColor.A > 0)
            {
                list.Add(new Operators.SetRGBColor(TextColor));
            }

            if (GetStrokeColor().A > 0)
            {
                list.Add(new Operators.SetRGBColorStroke(GetStrokeColor()));
            }

            if (FontResourceName != null)
            {
                list.Add(new Operators.SelectFont(FontResourceName, FontSize));
            }
            else
            {
                list.Add(new Operators.SelectFont(StringTable.bcuv(516054477), FontSize));
            }

            return list;
        }

        /// <summary>
        /// Every operator gets a leading space, so the result starts with a space, e.g. " op1 op2
        /// op3".
        /// </summary>
        private string FormatText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var op in BuildOperators())
            {
                sb.Append(' ');
                sb.Append(op.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                return FormatText();
            }
        }

        /// <summary>
        /// This builds a new stream on every call and does not touch the attached dictionary.
        /// </summary>
        internal IDocumentNode CreateAppearance(INodeBase owner)
        {
            return new ContentStream2(owner, FormatText());
        }
    }
}
