using System;
namespace Aspose.Diagram
{
    /// <summary>
    /// Reads a Text element from a .vsdx file.

    /// This class is internal and generally should not be used.
	/// </summary>
    internal class TextMapperVsdx : sr
    {
        /// <summary>
        /// Reference to the Text for which this is mapping.
        /// </summary>
        private Text m_Text;

        /// <summary>
        /// Reference to the Shape for which this is contains this Text.
        /// </summary>

        private Shape m_Shape;

        /// <summary>
        /// The text of the shape is both the mapping target and the base node; the shape itself is
        /// kept so field markers can refer to it.
        /// </summary>
        public TextMapperVsdx(Shape shape, bji xmlHelper)
            : base (shape.Text.usf(), xmlHelper)
        {
            m_Text = shape.Text;
            m_Shape = shape;
            FillKeyFunc();
        }

        /// <summary>

        /// Register the Keyword functions with base class for easier mapping.

        /// i.e the right functions get called for each Keyword.

        /// </summary>

        protected void FillKeyFunc()
        {
            //add _elements
            gmq().nlf(afj.ivy(-248707749), new zg[] { new zg(this, afj.ivy(-248568243)) });
            // The character, paragraph, tab and field markers each get their own handler; plain
            // text between them is handled in the reading loop below.
            gmq().nlf(afj.ivy(-248568194), new zg[] { new zg(this, afj.ivy(-248568201)) });
            gmq().nlf(afj.ivy(-248568216), new zg[] { new zg(this, afj.ivy(-248568223)) });
            gmq().nlf(afj.ivy(-248567918), new zg[] { new zg(this, afj.ivy(-248567928)) });
        }

        protected override void ReadChildElements()
        {
            // Holds the name of the current element, or the text content when the reader returns
            // text.
            bhd sValue = new bhd();
            sValue.nyx(string.Empty);

            amw info = new amw();

            info.kib(false);
            // Puts the reader into the mode that also returns text nodes; it is switched back on
            // error and after the loop.
            gms().qtu(true);

            // Reads until the closing tag of this text element, returning text runs and child
            // elements in document order.
            while (gms().qtu(info, sValue, m_Text.usf().dkz()))
            {
                try
                {
                    if (info.kib())
                    {
                        // A text run becomes a Txt entry, so the order of runs and markers in the
                        // value list matches the file.
                        m_Text.Value.Add(new Txt(sValue.nyx()));
                    }
                    else
                    {
                        // An element is dispatched by its name to the handler registered for it.
                        gmq().nlf(sValue.nyx(), 0, new object[0]);
                    }
                }
                catch (Exception e)
                {
                    // A failing entry is logged with its name and the element it belongs to, and
                    // then reading goes on with the next item rather than stopping.
                    bed.noc(bpw.pkt(afj.ivy(-248699500), new string[] { sValue.nyx(), m_Text.usf().dkx() })
                        + e.Message);
                    gms().qtu(false);
                }
            }

            // Restores the normal reading mode so that later mappers do not get text nodes.
            gms().qtu(false);
        }

        public void LoadCp()
        {
        // read the Cp
            int IX = gms().qtu(afj.ivy(-248692817), int.MinValue);
            
            // A marker without an index is skipped, so it adds no entry to the text.
            if (IX != int.MinValue)
            {
                m_Text.Value.Add(new Cp(IX));
            }
        }

        public void LoadPp()
        {
            // read the Pp
            int IX = gms().qtu(afj.ivy(-248692817), int.MinValue);

            if (IX != int.MinValue)
            {
                m_Text.Value.Add(new Pp(IX));
            }
        }

        public void LoadTp()
        {
            // read the Tp
            int IX = gms().qtu(afj.ivy(-248692817), int.MinValue);

            if (IX != int.MinValue)
            {
                m_Text.Value.Add(new Tp(IX));
            }
        }
        
        /// <summary>
        /// A field marker also holds the shape, which the field may need to resolve its value.
        /// </summary>
        public void LoadFld()
        {
            int IX = gms().qtu(afj.ivy(-248692817), int.MinValue);

            if (IX != int.MinValue)
            {
                m_Text.Value.Add(new Fld(IX, this.m_Shape));
            }

            bhd inValue = new bhd();
            inValue.nyx(string.Empty);

            amw info = new amw();

            // Reads past the rest of the field element so the reading loop goes on after it.
            gms().qtu(info, inValue, afj.ivy(-248567918));

        }

    }
}
