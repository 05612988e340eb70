using System;
using System.Collections;
using System.Drawing;
using DraneZo.Text;
using DraneZo.DOM;

namespace DraneZo.InteractiveFeatures.Forms
{
    /// <summary>
    /// Provides function for managing question field - list box field.
    /// </summary>
    public sealed class ListBoxField : ChoiceField
    {
        /// <summary>
        /// Gets or sets the index of the first visible item in a list box.
        /// </summary>
        public int TopIndex
        {
            get { return PdfConversion.PdfDictionaryHelper.smethod_6(GetEngineDictionary(), "TI", 0); }
            set 
            {
                // TI is only written; nothing here checks it against the option count, and reading
                // defaults to 0 when absent.
                GetEngineDictionary().imethod_46("TI", new DorroNix.PdfNumber(value));
            }
        }
        /// <summary>
        /// Gets or sets list box field selected item.
        /// </summary>
        /// <value>Entry position within list of items. Starts from one.</value>
        public override int Selected
        {
            set 
            {
                base.Selected = value;
                // Changing selection redraws the highlight bars, so the appearance is rebuilt.
                NotifyChanged();
            }
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal ListBoxField(PdfModel.IAnnotationDictionary ifieldDict, Document pdfDoc)
            : base(ifieldDict, pdfDoc)
        {

        }
        /// <summary>
        /// Gets or sets array of selected items.
        /// </summary>
        /// <value>Array of entry positions within list of items. Items starts from one.</value>
        public override int[] SelectedItems
        {
            set 
            {
                base.SelectedItems = value;
                NotifyChanged();
            }
        }
        /// <summary>
        /// Creates a new list box field.
        /// </summary>
        /// <param name="page">Page to which to add list box.</param>
        /// <param name="rect">Position of list box field on page.</param>
        /// <remarks>
        /// <para>
        /// Coordinates of lower-left and upper-right corners of rect 
        /// respectively. Values are measured in points where 72 points 
        /// equals 1 inch.
        /// </para>
        /// </remarks>
        public ListBoxField(Page page, Rectangle rect)
            : base(page, rect)
        {

        }
        /// <summary>
        /// Initializes newly created listbox object, setting default values for parameters.
        /// </summary>
        /// <param name="page">Page to which to add list box.</param>
        protected override void Initialize(Page page)
        {
            base.Initialize(page);

            // F=4 makes the annotation printable; Ff is not set, so the field is a plain list box
            // rather than a combo.
            GetEngineDictionary().imethod_50("FT", new DorroNix.PdfName("Ch"));
            GetEngineDictionary().imethod_50("F", new DorroNix.PdfNumber(4));
            
            GetEngineDictionary().imethod_50("Opt", new PdfModel.PdfArray(page.interface31_0));

            PdfModel.IPdfDictionary bsobj = new PdfModel.PdfDictionary(page.interface31_0);
            bsobj.imethod_46("S", new DorroNix.PdfName("S"));
            bsobj.imethod_46("W", new DorroNix.PdfNumber(0));

            GetEngineDictionary().imethod_50("BS", bsobj);

            PdfModel.IPdfDictionary mkobj = new PdfModel.PdfDictionary(page.interface31_0);
            PdfModel.IPdfArray bgcol = new PdfModel.PdfArray(page.interface31_0);
            mkobj.imethod_46("BG", bgcol);
            bgcol.imethod_40(new DorroNix.PdfNumber(1));

            GetEngineDictionary().imethod_50("MK", mkobj);

            NotifyChanged();
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal override void OnChanged(Annotations.Annotation annotation)
        {
            base.OnChanged(annotation);

            Annotations.AppearanceDictionary mAppearance = annotation.Appearance;
            XForm form = mAppearance["N"];

            // The normal appearance is cleared and fully regenerated, so any manual edits to it
            // are lost.
            form.Contents.Clear();
                       
            // Enter and leave calls bracket appearance generation, and finally makes sure the
            // leave call runs even if generation throws.
            Document.smethod_7();
            try
            {
                form.Contents.Add(createAppearanceProgram(new Annotations.Annotation.AppearanceParameters("N"), annotation));
            }
            finally
            {
                Document.smethod_8();
            }
            
        }
        /// <summary>
        /// Internal API. Creates default normal appearance program for list box field.
        /// </summary>
        protected internal override IList createAppearanceProgram(Annotations.Annotation.AppearanceParameters parameters, Annotations.Annotation annotation)
        {
            IList ops = base.createAppearanceProgram(parameters, annotation);
            
            Rectangle rect = annotation.RotatedRect;
            // Default row is 14 points for a 12-point font; with a default appearance the row is
            // font size plus 2.
            double rowHeight = 14;
            double fontSize = 12;
            string fontName = "Helv";
            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                    fontSize = DefaultAppearance.FontSize;

                if (DefaultAppearance.FontName != "" && DefaultAppearance.FontName != null)
                    fontName = DefaultAppearance.FontName;
                rowHeight = fontSize + 2;
            }
            
           

            ops.Add(new Operator.GSave());
            ops.Add(new Operator.BMC("Tx"));
            ops.Add( new Operator.SelectFont(fontName, fontSize));
            
            ops.Add(new Operator.SetRGBColor(System.Drawing.Color.Black));
           
            double border = 0;
            if (Border != null)
                border = Border.Width;

            if (SelectedItems != null)
            {
                foreach (int selectitem in SelectedItems)
                {
                    // An entry of -1 means no selection and draws no highlight.
                    if (selectitem != -1)
                    {
                        // Items are one-based, so item 1 is highlighted from Height-rowHeight-2
                        // up; in a 100-point box with 14-point rows, y = 84.
                        double y = rect.Height - rowHeight * selectitem - 2;
                        ops.Add(new Operator.SetRGBColor(0.6, 0.75, 0.8));
                        ops.Add(new Operator.Re(0, y, rect.Width, rowHeight));
                        ops.Add(new Operator.Fill());
                    }
                }
            }
                       
            // The first row's baseline is one row below the top; each later option moves down by
            // rowHeight.
            double counter = rect.Height - rowHeight;
            ops.Add(new Operator.SetRGBColor(System.Drawing.Color.Black));
            foreach (Option option in Options)
            {
                ops.Add(new Operator.BT());
                System.Drawing.Color color = System.Drawing.Color.Black;
                if (Color != null)
                    color = Color.ToRgb();
                //calculate actual string width and allign it
                DraneZo.Text.Font f = null;
                if (States["N"] != null && States["N"].Resources.Fonts != null && States["N"].Resources.Fonts.Contains(fontName))
                    f = States["N"].Resources.Fonts[fontName];
                else
                {
                    ownerDocument.Form.method_1();
                    if (ownerDocument.Form.DefaultResources.Fonts.Contains(fontName))
                        f = ownerDocument.Form.DefaultResources.Fonts[fontName];
                }
                // If the font is found in neither resource set, "Helv" is named instead and the
                // width is measured with the default "Helv" resource when one is available.
                if (f == null)
                {
                    fontName = "Helv";
                    if (ownerDocument.Form.DefaultResources.Fonts.Contains(fontName))
                        f = ownerDocument.Form.DefaultResources.Fonts[fontName];
                }

                double width = GetTextWidth(option.Name, f, fontSize) ;

                double x = 0;
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        x = border * 2 + 1;
                        break;
                    case HorizontalAlignment.Center:
                        x = (rect.Width - width) / 2;
                        break;
                    case HorizontalAlignment.Right:
                        x = rect.Width - border - width;
                        break;
                }
                              
                ops.Add(new Operator.SetRGBColor(color));
                ops.Add(new Operator.SelectFont(fontName, fontSize));
                ops.Add(new Operator.MoveTextPosition(x, counter));
                ops.Add(new Operator.ShowText(option.Name));
                counter -= rowHeight;
                ops.Add(new Operator.ET());
            }
            ops.Add(new Operator.EMC());
            ops.Add(new Operator.GRestore());
            return ops;
        }

        /// <summary>
        /// Returns 0 when the font is null or measuring fails, instead of throwing.
        /// </summary>
        private double GetTextWidth(string str, DraneZo.Text.Font font, double fontSize) 
        {
            double width = 0;
            try{
            width = font.method_2().imethod_61(str, fontSize);
            }catch{}
            return width ; 
        }
       
    }
}
