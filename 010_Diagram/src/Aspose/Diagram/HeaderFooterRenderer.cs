/*
 * Draws a page's header and footer texts as text shapes. The constructor picks the font once: from
 * the header/footer font settings, then the given face name, then a fixed face, the last two at a
 * default size. Render places up to six strings, left, center and right for header and footer,
 * expanding each through InputString and measuring center and right ones for alignment.
 * drawPageHeaderFooter adds each string as a TextShape to one of two drawings held by the
 * PageSetup.
 */
using System;
using Aspose.Diagram;
using System.Drawing;

namespace Aspose.Diagram
{
    internal sealed class HeaderFooterRenderer : UnitConverter
	{
		private float popWidth;
		private TextMeasurer popFont;
        private HeaderFooter _hfProps;
        private Page _page;

        public HeaderFooterRenderer(Page page, float w,double hr, HeaderFooter _hfProps, string hf_font_facename) : base(w, hr)
		{
			this._hfProps = _hfProps;
            this._page = page;
            parseHFFont(hf_font_facename);
		}

        public void Render(PageSetup path)
        {

            // When _hfProps.adzf() is true, nothing is drawn.
            if (_hfProps.adzf())
                return;

            float width = ToScaledOffset(path.GetWidth());
            float height = ToScaledOffset(path.GetHeight());


            // Positions below use the page sheet's width and height.
            width = (float)_page.PageSheet.PageProps.PageWidth.Value;
            height = (float)_page.PageSheet.PageProps.PageHeight.Value;

            float sw = 0f;
            float x = 0f,y= 0f;
            Color color;

            // Header
            color = _hfProps.HeaderFooterColor;
            if (_hfProps.HeaderLeft.Length > 0)
            {
                x = (float)_hfProps.HeaderMargin.Value;
                // Header baseline: margin minus page height plus 0.1; e.g. height 11 and margin
                // 0.25 give -10.65.
                y = (float)_hfProps.HeaderMargin.Value - height + 0.1f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString(_hfProps.HeaderLeft));
            }

            if (_hfProps.HeaderCenter.Length > 0)
            {
                sw = popFont.MeasureString(this.InputString(_hfProps.HeaderCenter));
                // Centered: half the width minus half the text width; e.g. width 8.5 and text 2
                // give 3.25. The string is expanded once to measure it and again to draw it.
                x = (float)(width / 2.0f - sw / 2.0f);
                y = (float)_hfProps.HeaderMargin.Value - height + 0.1f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString((string)_hfProps.HeaderCenter));
            }

            if (_hfProps.HeaderRight.Length > 0)
            {
                sw = popFont.MeasureString(this.InputString(_hfProps.HeaderRight));
                // Right-aligned so the text ends at the margin; e.g. 8.5 - 2 - 0.25 = 6.25.
                x = width - sw - (float)_hfProps.HeaderMargin.Value;
                y = (float)_hfProps.HeaderMargin.Value - height + 0.1f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString(_hfProps.HeaderRight));
            }
            // Footer
            if (_hfProps.FooterLeft.Length > 0)
            {
                x = (float)_hfProps.FooterMargin.Value;
                // Footer baseline: negative margin minus 0.05; e.g. margin 0.25 gives -0.3.
                y = -(float)_hfProps.FooterMargin.Value - 0.050f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString(_hfProps.FooterLeft));
            }

            if (_hfProps.FooterCenter.Length > 0)
            {
                sw = popFont.MeasureString(this.InputString(_hfProps.FooterCenter));
                x = (float)(width / 2.0f - sw / 2.0f);
                y = -(float)_hfProps.FooterMargin.Value -0.050f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString(_hfProps.FooterCenter));
            }

            if (_hfProps.FooterRight.Length > 0)
            {
                sw = popFont.MeasureString(this.InputString(_hfProps.FooterRight));
                x = width - sw - (float)_hfProps.FooterMargin.Value;
                y = -(float)_hfProps.FooterMargin.Value -0.050f;
                this.drawPageHeaderFooter(path, color, new PointF(x, y), this.InputString(_hfProps.FooterRight));
            }



        }

        private void drawPageHeaderFooter(PageSetup path, Color color, PointF pt, string text)
        {

            //
            // path is device context to draw
            // 1. draw the text 
            //
            Drawing2 temp_path = path[0] as Drawing2;
            Diagram doc = _page.aeou();
            // The second drawing is used when the document's adjp test holds; if the chosen entry
            // is not a Drawing2, the text is dropped.
            if (doc != null && doc.adjp(doc.adjm(), doc.adjo()))
                temp_path = path[1] as Drawing2;

            if (temp_path == null)
                return;

            //
            // request a text device node, draw the text
            //
            ArgbColor font_color = ColorConverter.ToStoredColor(color);
            // An empty color falls back to black.
            if (font_color.IsEmpty())
                font_color = ArgbColor.Black;

            TextShape textDev = new TextShape(this.popFont, font_color, ArgbColor.Empty, pt, text, default(SizeF), 0f);

            float height = ToScaledOffset(path.GetHeight());
            // Scales y by -1, flipping the vertical axis for the text shape.
            TransformMatrix trans = new TransformMatrix(1, 0, 0, -1, 0, 0);


            textDev.SetBrush(trans);
            temp_path.Add2(textDev);



        }
        

        private string InputString(string strValue)
        {

            // A fresh SessionInfo per call: Major is aeos() plus one, Minor is the document's page
            // count, and Author is the page Name or NameU when Name is null; Localize expands the
            // text with these.
            SessionInfo page_para = new SessionInfo();
            page_para.SetMajor(_page.aeos()+1);
            page_para.SetMinor(_page.aeou().Pages.Count);

            page_para.SetTitle(_page.aeou().adjv());
            page_para.SetAuthor(_page.Name == null ? _page.NameU : _page.Name);

            string nstr = ElementRegistry.Localize(strValue, page_para);

            return nstr;
        }


        private void parseHFFont(string PopStrFont)
        {
            // Default size: 1/12 divided by scale, e.g. about 0.0833 at scale 1.
            this.popWidth =(float)(2.0 * 0.5 / 12.0 / this.scale);
            // Height in device units becomes points via 72/dpi, then /72/scale; e.g. Height -16 at
            // 96 dpi gives 12 points, so 0.1667 at scale 1.
            float sz = (float)Math.Abs(_hfProps.HeaderFooterFont.Height*72.0d / this.GetDpi());
            float fs = (float)(sz / 72.0d / this.scale);
            // An unset height (int.MinValue) or a size below 0.001 falls back to the default.
            if (_hfProps.HeaderFooterFont.Height == int.MinValue || fs < 0.001f)            
                fs = this.popWidth;
            
            int fd =0;
            // Weight 700 or more is bold; strikeout, underline and italic are then added as flags.
            if(_hfProps.HeaderFooterFont.Weight >=700)
                fd = (int)FontStyle.Bold;
            else
                fd = (int)FontStyle.Regular;

            System.Drawing.FontStyle fFont = (System.Drawing.FontStyle)fd ;
            
            if (_hfProps.HeaderFooterFont.StrikeOut == BOOL.True)
                fFont = fFont | FontStyle.Strikeout;
            if(_hfProps.HeaderFooterFont.Underline == BOOL.True)
                fFont = fFont | FontStyle.Underline;
            if(_hfProps.HeaderFooterFont.Italic == BOOL.True)
                fFont = fFont | FontStyle.Italic;

                
            this.popFont = FontCatalog.GetInstance().mst(_hfProps.HeaderFooterFont.FaceName, fs, fFont);
            if(this.popFont == null)
            {
                // The given face name is tried only when the configured face yields no font and
                // the name is not empty.
                if(PopStrFont!=null && PopStrFont.Length>0)
                    this.popFont = FontCatalog.GetInstance().mst(PopStrFont, this.popWidth, System.Drawing.FontStyle.Regular);
            }
            if (this.popFont == null)
                this.popFont = FontCatalog.GetInstance().mst(StringTable.GetString2(-231461047),
                    this.popWidth, System.Drawing.FontStyle.Regular);
        }

    }




}
