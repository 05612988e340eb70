/*
 * Holds a field's default appearance (font name, font size, fill and stroke colours) and converts
 * it to and from the "DA" operator text. Instances made from PDF objects parse the existing "DA"
 * with a per-thread ContentStreamParser and keep the owning dictionary, so setting FontSize,
 * TextColor or FontName rewrites "DA" there at once. Public constructors make detached instances
 * whose text is written out later through ToPdfObject, as WidgetAnnotation's DefaultAppearance
 * setter does.
 */
using DorroNix;
using PdfConversion;
using PdfModel;
using PdfOperators;
using PdfText;
using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace DraneZo.InteractiveFeatures
{
    public sealed class DefaultAppearance
    {
        /// <summary>
        /// ThreadStatic gives each thread its own parser, null at first on every thread, which is
        /// why the value constructor and Parse both create it on demand.
        /// </summary>
        [ThreadStatic]
        private static ContentStreamParser parser;

        private double fontSize;

        private string fontName;

        private Color textColor = Color.Black;

        private Color strokeColor = Color.Black;

        private DraneZo.Text.Font font;

        /// <summary>
        /// Dictionary whose "DA" UpdateOwner rewrites; null for instances from public constructors,
        /// whose setters then change only the fields.
        /// </summary>
        private IPdfDictionary ownerDictionary;

        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                this.fontSize = value;
                this.UpdateOwner();
            }
        }

        public Color TextColor
        {
            get
            {
                return this.textColor;
            }
            set
            {
                this.textColor = value;
                this.UpdateOwner();
            }
        }

        /// <summary>
        /// Returns the stroke colour read by Parse; the text built by BuildOperators takes its
        /// stroke operator from TextColor instead.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal Color GetStrokeColor()
        {
            return this.strokeColor;
        }

        /// <summary>
        /// The whole "DA" string is rebuilt from the current fields on every setter call, as a
        /// PdfString in the owner dictionary's context.
        /// </summary>
        private void UpdateOwner()
        {
            if (this.ownerDictionary != null)
            {
                this.ownerDictionary.imethod_46("DA", new PdfString(this.ownerDictionary, this.Text));
            }
        }

        public string FontName
        {
            get
            {
                return this.fontName;
            }
            set
            {
                this.fontName = value;
                this.UpdateOwner();
            }
        }

        /// <summary>
        /// Set only by the font constructor; WidgetAnnotation registers it as a font resource when
        /// FontName is null.
        /// </summary>
        public DraneZo.Text.Font Font
        {
            get
            {
                return this.font;
            }
        }

        public DefaultAppearance()
        {
        }

        /// <summary>
        /// Parses only when the dictionary has "DA"; otherwise the fields keep their defaults.
        /// </summary>
        internal DefaultAppearance(IPdfDictionary dictionary)
        {
            this.ownerDictionary = dictionary;
            if (dictionary.imethod_47("DA"))
            {
                this.Parse(dictionary["DA"]);
            }
        }

        internal DefaultAppearance(IPdfValue value)
        {
            this.ownerDictionary = (value.imethod_2().imethod_18() as IPdfDictionary);
            if (DefaultAppearance.parser == null)
            {
                DefaultAppearance.parser = new ContentStreamParser();
            }
            this.Parse(value);
        }

        /// <summary>
        /// Each parsed operand becomes an Operator numbered from 1; font selection sets name and
        /// size, the fill RGB operator sets textColor, the stroke RGB operator sets strokeColor,
        /// and other operators are ignored. When an operator repeats, the last one wins.
        /// </summary>
        private void Parse(IPdfValue value)
        {
            if (DefaultAppearance.parser == null)
            {
                DefaultAppearance.parser = new ContentStreamParser();
            }
            ArrayList operands = DefaultAppearance.parser.vmethod_1(value, value as IPdfContext);
            int index = 1;
            System.Collections.IEnumerator enumerator = operands.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IContentOperand operand = (IContentOperand)enumerator.Current;
                    Operator op = Operator.smethod_2(index++, operand);
                    if (op as Operator.SelectFont != null)
                    {
                        this.fontSize = ((Operator.SelectFont)op).Size;
                        this.fontName = ((Operator.SelectFont)op).Name;
                    }
                    else if (op as Operator.SetRGBColor != null)
                    {
                        this.textColor = ((Operator.SetRGBColor)op).getColor();
                    }
                    else if (op as Operator.SetRGBColorStroke != null)
                    {
                        this.strokeColor = ((Operator.SetRGBColorStroke)op).getColor();
                    }
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Always emits three operators in this order: font selection, fill colour, stroke colour.
        /// A null FontName falls back to "Helv", and both colour operators use TextColor.
        /// </summary>
        private System.Collections.IList BuildOperators()
        {
            ArrayList arrayList = new ArrayList();
            if (this.FontName != null)
            {
                arrayList.Add(new Operator.SelectFont(this.FontName, this.FontSize));
            }
            else
            {
                arrayList.Add(new Operator.SelectFont("Helv", this.FontSize));
            }
            arrayList.Add(new Operator.SetRGBColor(this.TextColor));
            arrayList.Add(new Operator.SetRGBColorStroke(this.TextColor));
            return arrayList;
        }

        /// <summary>
        /// Each operator's ToString is passed in order to PdfDictionaryHelper.smethod_12 on one
        /// StringBuilder; Text and ToPdfObject rebuild the string on every call.
        /// </summary>
        private string BuildText()
        {
            System.Collections.IList list = this.BuildOperators();
            StringBuilder stringBuilder = new StringBuilder();
            System.Collections.IEnumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Operator op = (Operator)enumerator.Current;
                    PdfDictionaryHelper.smethod_12(stringBuilder, op.ToString());
                }
            }
            finally
            {
                IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return stringBuilder.ToString();
        }

        public string Text
        {
            get
            {
                return this.BuildText();
            }
        }

        /// <summary>
        /// The string is created in the given context; WidgetAnnotation passes its engine
        /// dictionary.
        /// </summary>
        internal IPdfValue ToPdfObject(IPdfContext context)
        {
            return new PdfString(context, this.BuildText());
        }

        /// <summary>
        /// Detached instance with no owner dictionary, so its setters write no "DA" until
        /// ToPdfObject is used.
        /// </summary>
        public DefaultAppearance(string fontName, double fontSize, Color textColor)
        {
            this.fontName = fontName;
            this.fontSize = fontSize;
            this.textColor = textColor;
        }

        public DefaultAppearance(DraneZo.Text.Font font, double fontSize, Color textColor)
        {
            this.font = font;
            this.fontSize = fontSize;
            this.textColor = textColor;
        }
    }
}
