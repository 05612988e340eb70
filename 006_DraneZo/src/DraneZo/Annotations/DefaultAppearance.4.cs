using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the default appearance of a <see cref="FreeTextAnnotation"/> used for formatting text.
    /// </summary>
    public sealed class DefaultAppearance
    {
        private double fontSize;
        private string fontName;
        private string fontResourceName;
        private Font font;
        private INameValueMap obj;

        /// <summary>
        /// ThreadStatic gives each thread its own parser. It has no initializer, so it is null on
        /// every new thread, and the constructors create it on first use.
        /// </summary>
        [ThreadStatic] 
        private static ContentParser parser;

        private System.Drawing.Color color = System.Drawing.Color.Black;
        private System.Drawing.Color strokingColor = System.Drawing.Color.Black;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        public DefaultAppearance()
        {
        }

        /// <summary>
        /// Binds to the annotation dictionary, so later setters write the rebuilt DA string back
        /// into it. Without a DA entry the defaults stay: black colors, size 0 and no font name.
        /// </summary>
        internal DefaultAppearance(INameValueMap obj) : this()
        {
            this.obj = obj;
            if (obj.ContainsKey("DA"))
            {
                if (parser == null)
                {
                    parser = new ContentParser();
                }
                _Init(obj["DA"]);
            }
        }

        /// <summary>
        /// Parses the given DA content directly, and the parent's dictionary becomes the place that
        /// _Flush writes to.
        /// </summary>
        internal DefaultAppearance(INode2 str) : this()
        {
            this.obj = str.GetParent().ToDictionary();

            if (parser == null)
            {
                parser = new ContentParser();
            }
            _Init(str);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        /// <param name="fontName">The name of a font.</param>
        /// <param name="fontSize">The text font size.</param>
        /// <param name="textColor">The text color.</param>
        /// <remarks>
        /// <para>
        /// Use this constructor when a document doesn't have any form fields.
        /// </para>
        /// </remarks>
        /// <example>
        /// This example shows how to set the default appearance for all of the annotations in a document.
        /// <code>
        /// var doc = new Document(@"c:\temp\freetext-annotations.pdf");
        /// var page = doc.Pages[1];
        ///
        /// foreach (var item in page.Annotations)
        /// {
        ///     if (item is FreeTextAnnotation)
        ///     {
        ///         var fta = (item as FreeTextAnnotation);
        ///         fta.DefaultAppearance = new DefaultAppearance("Helvetica", 20, System.Drawing.Color.LightBlue);
        ///     }
        /// }
        ///
        /// doc.Save(@"c:\temp\FinancialReport-Default.pdf");
        /// </code>
        /// </example>
        public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color textColor)
        {
            // Slashes are stripped, so "/Helv" is stored as "Helv". A null name stays null, and
            // the built text then falls back to Helv.
            this.fontResourceName = fontName?.Replace("/", string.Empty);
            this.fontSize = fontSize;
            this.color = textColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        /// <param name="font">The text font.</param>
        /// <param name="fontSize">The text font size.</param>
        /// <param name="textColor">The text color.</param>
        /// <example>
        /// This example shows how to set the default appearance of a <see cref="FreeTextAnnotation"/>.
        /// <code>
        /// Please see the sample code in <see cref="DefaultAppearance(string, double, System.Drawing.Color)"/>.
        /// </code>
        /// </example>
        public DefaultAppearance(Font font, double fontSize, System.Drawing.Color textColor) 
        {
            this.font = font;
            this.fontSize = fontSize;
            this.color = textColor;
        }

        /// <summary>
        /// Gets the text font size.
        /// </summary>
        public double FontSize
        {
            get { return this.fontSize; }
            set
            {
                this.fontSize = value;
                this._Flush();
            }
        }

        /// <summary>
        /// Gets the text color.
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get { return this.color; }
            set 
            {
                this.color = value;
                this._Flush();
            }
        }

        internal System.Drawing.Color GetStrokeColor()
        {
            return this.strokingColor;
        }

        internal void SetStrokeColor(System.Drawing.Color color)
        {
            this.strokingColor = color;
            this._Flush();
        }

        /// <summary>
        /// Only instances bound to a dictionary keep their changes. Objects made with the public
        /// constructors have none, so their setters only change fields. The bound dictionary must
        /// also be an IDocumentContext for the cast to succeed.
        /// </summary>
        private void _Flush()
        {
            if (this.obj != null)
            {
                this.obj.Set("DA", new ContentStream2((IDocumentContext)this.obj, this.Text));
            }
        }

        /// <summary>
        /// Gets the name of the font.
        /// </summary>
        public string FontName {
            // A font name set explicitly takes precedence over the resource name read from DA.
            get { return fontName != null ? this.fontName : this.fontResourceName;  }
            set
            {
                this.fontName = value;
                if (fontName != null)
                    fontName = value;

                this.fontResourceName = value;
                this._Flush();
            }
        }

        /// <summary>
        /// Gets the resource name of the font.
        /// </summary>
        /// <value>The name of the font reosurce.</value>
        public string FontResourceName
        {
            get { return this.fontResourceName; }
            set
            {
                this.fontResourceName = value;
                this._Flush();
            }
         }

        /// <summary>
        /// Gets the text font.
        /// </summary>
        /// <value>The font.</value>
        public Font Font
        {
            get { return this.font; }
        }

        /// <summary>
        /// Later operators overwrite earlier ones, so with two font selections the last font and
        /// size win. Only RGB fill color, RGB stroke color and font selection are read; other
        /// operators are ignored.
        /// </summary>
        private void _Init(INode2 str)
        {
            var i = 1;
            Operator op;
            foreach (var token in parser.GetTokens(str, str as IDocumentContext))
            {
                op = Operator.Create(i++, token);
                if (op is SelectFont)
                {
                    fontSize = (op as SelectFont).Size;
                    fontResourceName = (op as SelectFont).Name;
                }
                else if(op is SetRGBColor)
                {
                    color = (op as SetColorOperator).getColor();
                }
                else if (op is SetRGBColorStroke)
                {
                    strokingColor = (op as SetColorOperator).getColor();
                }
            }
        }

        /// <summary>
        /// The order is fill color, stroke color, then font. A color with alpha 0, such as
        /// Color.Transparent, emits no operator. After the string is parsed again, that color reads
        /// back as the default black.
        /// </summary>
        private List<Operator> _Operators()
        {
            var res = new List<Operator>();
            if (TextColor.A > 0)
            {
                res.Add(new SetRGBColor(TextColor));
            }
            if (GetStrokeColor().A > 0)
            {
                res.Add(new SetRGBColorStroke(GetStrokeColor()));
            }          
            if (this.FontResourceName != null)
            {
                res.Add(new SelectFont(this.FontResourceName, this.FontSize));
            } else
            {
                // A font operator is always emitted; without a resource name it uses Helv at the
                // current size.
                res.Add(new SelectFont("Helv", this.FontSize));
            }
            return res;
        }

        private string _BuildDAstring()
        {
            var res = new StringBuilder();
            foreach (var op in _Operators())
            {
                // Each operator is preceded by a space, so the text always starts with one and is
                // never empty.
                res.Append(' ');
                res.Append(op.ToString());
                
            }
            return res.ToString();
        }

        /// <summary>
        /// Gets the text of the appearance.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return _BuildDAstring(); }
        }

        /// <summary>
        /// Unlike _Flush, this changes no dictionary; the caller decides where the stream goes.
        /// </summary>
        internal INode2 ToAppearanceStream(IDocumentContext obj)
        {
             return new ContentStream2(obj, _BuildDAstring());
        }
    }
}
