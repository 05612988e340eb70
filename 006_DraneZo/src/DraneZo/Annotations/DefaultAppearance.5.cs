namespace DraneZo.Annotations
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using DraneZo.Text;

    /// <summary>
    /// Class for the default appearance.
    /// </summary>
    public sealed class DefaultAppearance
    {
		private double fontSize;
		private string fontResourceName;
		private string fontName;
		private DraneZo.Text.Font font;
		private IObjectDictionary dictionary;
		private Color textColor = System.Drawing.Color.Black;
		private Color strokeColor = System.Drawing.Color.Black;

		/// <summary>
		/// The parser is kept per thread, so instances on different threads never share one; each
		/// thread creates its own on first use.
		/// </summary>
		[System.ThreadStatic]
		private static ContentParser parser;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
		/// </summary>
		public DefaultAppearance()
		{
		}

		/// <summary>
		/// Font, size and colours are read from the existing appearance entry only when the
		/// dictionary has one; otherwise text and stroke stay black and no font is set.
		/// </summary>
		internal DefaultAppearance(IObjectDictionary dictionary)
		{
			this.textColor = System.Drawing.Color.Black;
			this.strokeColor = System.Drawing.Color.Black;
            this.dictionary = dictionary;
            if (dictionary.ContainsKey(StringTable2.GetString2(-1500236069)))
				this.ReadOperators(dictionary[StringTable2.GetString2(-1500236069)]);
		}

		/// <summary>
		/// The dictionary is taken from the stream's parent style, so later property changes write
		/// the rebuilt appearance string back there.
		/// </summary>
		internal DefaultAppearance(IDocumentNode2 stream)
		{
			this.dictionary = stream.GetParentStyle().GetCollection();
			if (DefaultAppearance.parser == null)
				DefaultAppearance.parser = new ContentParser();
			ReadOperators(stream);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
        /// </summary>
        /// <param name="fontName">The font name.</param>
        /// <param name="fontSize">Size of the font.</param>
        /// <param name="textColor">Color of the text.</param>
        public DefaultAppearance(string fontName, double fontSize, Color textColor)
		{
			// Every occurrence of the marker substring is removed from the name before it is
			// stored as the resource name; a null name stays null.
			this.fontResourceName = fontName?.Replace(StringTable2.GetString2(-1499668061), string.Empty);
			this.fontSize = fontSize;
			this.textColor = textColor;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultAppearance"/> class.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <param name="fontSize">Size of the font.</param>
		/// <param name="textColor">Color of the text.</param>
		public DefaultAppearance(DraneZo.Text.Font font, double fontSize, Color textColor)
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
                return this.fontSize;
            }

            set
            {
                this.fontSize = value;
                this.UpdateAppearanceString();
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
                return this.textColor;
            }

            set
            {
                this.textColor = value;
                this.UpdateAppearanceString();
            }
        }

        internal Color GetStrokeColor()
        {
            return this.strokeColor;
        }

        internal void SetStrokeColor(Color value)
        {
            this.strokeColor = value;
            this.UpdateAppearanceString();
        }

		/// <summary>
		/// Only instances bound to a dictionary write back. Instances from the public constructors
		/// keep changes in memory and expose them only through Text.
		/// </summary>
		private void UpdateAppearanceString()
		{
			if (this.dictionary != null)
			{
				AlternateTextObject appearance = new AlternateTextObject((IDocumentNode)this.dictionary, this.Text);

				this.dictionary.SetValue(StringTable2.GetString2(-1500236069), (IDocumentNode2)appearance);
			}
		}

		/// <summary>
		/// Gets or sets the name of the font.
		/// </summary>
		/// <value>The name of the font.</value>
		public string FontName
		{
			// A name set through this property takes precedence over the resource name read from
			// the appearance.
			get
			{
				if (this.fontName != null)
					return this.fontName;
				return this.fontResourceName;
			}
			set
			{
                this.fontName = value;
                if (this.fontName != null)
                {
                    this.fontName = value;
                }
                this.fontResourceName = value;
                this.UpdateAppearanceString();
            }
		}

		/// <summary>
		/// Gets or sets the name of the font resource
		/// </summary>
		public string FontResourceName
		{
			get
			{
				return this.fontResourceName;
			}
			set
			{
				this.fontResourceName = value;
				this.UpdateAppearanceString();
			}
		}

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <value>The font.</value>
		public DraneZo.Text.Font Font
		{
			get
			{
				return this.font;
			}
		}

		/// <summary>
		/// Later operators overwrite earlier ones, so with two font selections the last wins.
		/// Tokens are numbered from 1 in stream order. Colour operators other than the RGB fill and
		/// stroke ones are ignored.
		/// </summary>
		private void ReadOperators(IDocumentNode2 stream)
		{
			if (DefaultAppearance.parser == null)
				DefaultAppearance.parser = new ContentParser();
			int num = 0;
            foreach (ContentToken token in DefaultAppearance.parser.Parse(stream, stream as IDocumentNode))
            {
                ++num;
                Operator contentOperator = Operator.CreateOperator(num, token);
                if (contentOperator is DraneZo.Operators.SelectFont)
                {
                    this.fontSize = (contentOperator as DraneZo.Operators.SelectFont).Size;
                    this.fontResourceName = (contentOperator as DraneZo.Operators.SelectFont).Name;
                }
                else if (contentOperator is DraneZo.Operators.SetRGBColor)
                    this.textColor = (contentOperator as DraneZo.Operators.SetColorOperator).getColor();
                else if (contentOperator is DraneZo.Operators.SetRGBColorStroke)
                    this.strokeColor = (contentOperator as DraneZo.Operators.SetColorOperator).getColor();
            }
        }

        /// <summary>
        /// The order is fill colour, stroke colour, then font. Colours with alpha 0 are left out
        /// entirely. A font selection is always emitted, falling back to a fixed resource name when
        /// none is set.
        /// </summary>
        private List<Operator> BuildOperators()
        {
            List<Operator> operators = new List<Operator>();
            if (this.TextColor.A > byte.MinValue)
                operators.Add((Operator)new DraneZo.Operators.SetRGBColor(this.TextColor));
            if (this.GetStrokeColor().A > byte.MinValue)
                operators.Add((Operator)new DraneZo.Operators.SetRGBColorStroke(this.GetStrokeColor()));
            if (this.FontResourceName != null)
                operators.Add((Operator)new DraneZo.Operators.SelectFont(this.FontResourceName, this.FontSize));
            else
                operators.Add((Operator)new DraneZo.Operators.SelectFont(StringTable2.GetString2(-1499513626), this.FontSize));
            return operators;
        }

        /// <summary>
        /// Each operator is preceded by one space, so the result starts with a space, e.g. "
        /// &lt;fill&gt; &lt;stroke&gt; &lt;font&gt;".
        /// </summary>
        private string BuildText()
        {
            List<Operator> operators = this.BuildOperators();
            StringBuilder stringBuilder = new StringBuilder();
            foreach (Operator current in operators)
            {
                stringBuilder.Append(' ');
                stringBuilder.Append(current.ToString());
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            // Rebuilt on every read, so it always reflects the current properties.
            get
            {
                return this.BuildText();
            }
        }

        internal IDocumentNode2 ToPdfObject(IDocumentNode document)
        {
            return new AlternateTextObject(document, this.BuildText());
        }
    }
}
