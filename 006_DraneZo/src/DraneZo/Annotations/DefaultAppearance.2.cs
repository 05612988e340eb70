using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using DraneZo.Operators;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the default data and directions for working with text
    /// </summary>
    public sealed class DefaultAppearance
    {
        /// <summary>
        /// The parser is per thread, so each thread builds its own instance on first use and no
        /// instance is shared between threads.
        /// </summary>
        [ThreadStatic]
        static ContentParser parser;

        private double fontSize;

        private string fontResourceName;

        private string fontName;

        private System.Drawing.Color textColor = System.Drawing.Color.Black;

        private System.Drawing.Color strokeColor = System.Drawing.Color.Black;

        private DraneZo.Text.Font font;

        private INamedNodeCollection resources;

        /// <summary>
        /// Initializes a new instance of the DefaultAppearance class.
        /// </summary>
        public DefaultAppearance()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DefaultAppearance class.
        /// </summary>
        internal DefaultAppearance(INamedNodeCollection dictionary)
        {
            // Colours start as black, so an appearance string with no colour operators leaves
            // black text and black stroke.
            textColor = System.Drawing.Color.Black;
            strokeColor = System.Drawing.Color.Black;
            resources = dictionary;
            // Parsing runs only when the dictionary already holds the appearance entry. Otherwise
            // the font name stays null and the size stays 0 until a setter runs.
            if (dictionary.Contains(StringTable5.Lookup(-844186240)))
            {
                // A [ThreadStatic] field is null on every new thread, so it is created here and
                // not in a static initializer.
                if (parser == null)
                {
                    parser = new ContentParser();
                }
                ParseAppearance(dictionary[StringTable5.Lookup(-844186240)]);
            }
        }

        /// <summary>
        /// Initializes a new instance of the DefaultAppearance class.
        /// </summary>
        internal DefaultAppearance(PdfObject appearance)
        {
            // The parent dictionary of the appearance string becomes the target of later writes
            // through UpdateResource.
            resources = appearance.GetParent().AsDictionary();
            if (parser == null)
            {
                parser = new ContentParser();
            }
            ParseAppearance(appearance);
        }

        /// <summary>
        /// Initializes a new instance of the DefaultAppearance class.
        /// </summary>
        /// <param name="fontName">Name of the font.</param>
        /// <param name="fontSize">Size of the font.</param>
        /// <param name="textColor">Color of the text.</param>
        public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color textColor)
        {
            // The looked-up text is removed from the given name before it is stored as the
            // resource name. A null name stays null.
            fontResourceName = fontName == null ? null : fontName.Replace(StringTable5.Lookup(-844756260), string.Empty);
            this.fontSize = fontSize;
            this.textColor = textColor;
        }

        /// <summary>
        /// Initializes a new instance of the DefaultAppearance class.
        /// </summary>
        /// <param name="font">The font, that will be used to create the default appearance.</param>
        /// <param name="fontSize">Size of the font.</param>
        /// <param name="textColor">Color of the text.</param>
        public DefaultAppearance(DraneZo.Text.Font font, double fontSize, System.Drawing.Color textColor)
        {
            this.font = font;
            this.fontSize = fontSize;
            this.textColor = textColor;
        }

        /// <summary>
        /// Size of the font used.
        /// </summary>
        public double FontSize
        {
            get
            {
                return fontSize;
            }

            set
            {
                fontSize = value;
                // Each setter rewrites the stored appearance string at once, so the resource
                // matches the latest size, colours and font names.
                UpdateResource();
            }
        }

        /// <summary>
        /// Font color.
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                textColor = value;
                UpdateResource();
            }
        }

        /// <summary>
        /// The color used for stroking.
        /// </summary>
        internal System.Drawing.Color GetStrokeColor()
        {
            return strokeColor;
        }

        /// <summary>
        /// Sets the stroke color.
        /// </summary>
        internal void SetStrokeColor(System.Drawing.Color color)
        {
            strokeColor = color;
            UpdateResource();
        }

        /// <summary>
        /// Update DA in resource.
        /// </summary>
        private void UpdateResource()
        {
            // Instances built by the public constructors have no resources, so for them the
            // setters only change fields.
            if (resources != null)
            {
                resources.Set(StringTable5.Lookup(-844186240), new PdfString((INodeContainer)resources, this.Text));
            }
        }

        /// <summary>
        /// Name of the font, used in annotation.
        /// </summary>
        /// <remarks>This property contains the path to the font, when the font is chosen from the list of <see cref="DraneZo.Text.FontRepository">Predefined Fonts</see></remarks>
        public string FontName
        {
            get
            {
                // An explicit font name wins. Without one, the resource name is returned.
                if (fontName != null)
                {
                    return fontName;
                }
                return fontResourceName;
            }
            set
            {
                // Setting FontName also overwrites FontResourceName with the same value, including
                // null.
                fontName = value;
                if (fontName != null)
                {
                    fontName = value;
                }
                fontResourceName = value;
                UpdateResource();
            }
        }

        /// <summary>
        /// Name of the font resource, used in document resources (Resources/Font)
        /// </summary>
        public string FontResourceName
        {
            get
            {
                return fontResourceName;
            }

            set
            {
                fontResourceName = value;
                UpdateResource();
            }
        }

        /// <summary>
        /// Font.
        /// </summary>
        public DraneZo.Text.Font Font
        {
            get
            {
                return font;
            }
        }

        /// <summary>
        /// Extract resource from existing DA.
        /// </summary>
        private void ParseAppearance(PdfObject appearance)
        {
            // Operator indices start at one and grow by one per parsed operator.
            int index = 1;
            List<IOperatorSink> sinks = parser.Parse(appearance, appearance as INodeContainer);
            foreach (IOperatorSink sink in sinks)
            {
                Operator op = Operator.Create(index++, sink);
                // Later operators overwrite earlier ones. With two font operators in one string,
                // the last sets the size and the name, and the last fill or stroke colour likewise
                // wins.
                if (op is DraneZo.Operators.SelectFont)
                {
                    fontSize = (op as DraneZo.Operators.SelectFont).Size;
                    fontResourceName = (op as DraneZo.Operators.SelectFont).Name;
                    continue;
                }
                if (op is SetRGBColor)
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
        /// Do not include other Font commands except for BT/ET.
        /// </summary>
        private List<Operator> GetOperators()
        {
            var value = new List<Operator>();
            // Output order is fixed: fill colour, then stroke colour, then font. A colour with
            // alpha 0, such as Color.Transparent, is left out of the string entirely.
            if (TextColor.A > 0)
            {
                value.Add(new DraneZo.Operators.SetRGBColor(TextColor));
            }
            if (GetStrokeColor().A > 0)
            {
                value.Add(new DraneZo.Operators.SetRGBColorStroke(GetStrokeColor()));
            }
            // A font operator is always written, even with no resource name, so the string always
            // selects a font at the current size. A size of 0 is written as is.
            if (FontResourceName != null)
            {
                value.Add(new DraneZo.Operators.SelectFont(FontResourceName, FontSize));
            }
            else
            {
                value.Add(new SelectFont(StringTable5.Lookup(-844769447), FontSize));
            }
            return value;
        }

        /// <summary>
        /// Get DA as text.
        /// </summary>
        private string GetText()
        {
            var sb = new StringBuilder();
            foreach (Operator op in GetOperators())
            {
                // Every operator is preceded by a space, so the result starts with a space. An
                // empty list would give an empty string, but the font operator means that never
                // happens.
                sb.Append(' ');
                sb.Append(op.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text of the annotation.
        /// </summary>
        public string Text
        {
            get
            {
                return GetText();
            }
        }

        /// <summary>
        /// Creates the DA string object.
        /// </summary>
        internal PdfObject CreateAppearanceStream(INodeContainer container)
        {
            return new PdfString(container, GetText());
        }
    }
}
