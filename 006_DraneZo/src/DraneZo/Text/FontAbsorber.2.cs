using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Text
{
	/// <summary>
	/// Provides ability to retrieve fonts from the document.
	/// </summary>
	public class FontAbsorber
	{
        /// <summary>
        /// Null until a Visit call gets past its page loop; each completed Visit replaces it with a
        /// new collection.
        /// </summary>
        private FontCollection fonts;

        /// <summary>
        /// Collection of fonts in a document of page.
        /// </summary>
        /// <example>This example shows how to use FontAbsorber.
        /// <code lang="cs">
        ///     Document doc = new Document(inputFile);
        ///     doc.Pages[1].Resources.Fonts[0].IsEmbedded = false;
        ///     doc.Pages[1].Resources.Fonts[0].IsSubset = false;
        /// 
        /// doc.Pages[1].Accept(new FontAbsorber());
        /// dof.Save(outPutPdfFile);
        /// </code></example>
        public FontCollection Fonts 
        { 
            get
            {
                return fonts;
            }
        }

        /// <summary>
        /// Visits the document fonts using the spanning according to parameters.
        /// </summary>
        /// <param name="pdf">Document to visit.</param>
        /// <param name="startPage">Start page index.</param>
        /// <param name="pageCount">Pages count.</param>
        public virtual void Visit(Document pdf, int startPage, int pageCount)
        {
            // startPage is one-based, and pages startPage through startPage + pageCount - 1 must
            // exist. Example: with 10 pages, startPage 4 and pageCount 7 ends at 10 and passes,
            // while pageCount 8 ends at 11 and throws.
            if (startPage < 1)
                throw new ArgumentOutOfRangeException("startPage", String.Format("Must be greater or equal to 1. Value: {0}", startPage));

            if (pageCount < 0)
                throw new ArgumentOutOfRangeException("pageCount", String.Format("Must be greater than or equal to 0 (0 = (all pages)). Value: {0}", pageCount));

            if ((startPage + pageCount - 1) > pdf.Pages.Count)
                throw new ArgumentOutOfRangeException("startPage + pageCount", String.Format("The sum of startPage and pageCount ({0}) is greater then document's page count ({1})", startPage + pageCount - 1, pdf.Pages.Count));

            ContentParser parser = new ContentParser();

            IRenderContext2 renderContext = pdf.coreDocument.GetRootContainer().GetOwner().GetRenderContext();
            // The render context is held for the whole walk and released in finally, even if a
            // page fails to parse.
            renderContext.BeginUse();
            try
            {
                for (int i = startPage; i < startPage + pageCount; ++i)
                {
                    Page page = pdf.Pages[i];

                    GraphicsState4 state = new GraphicsState4(pdf.coreDocument, page.EnginePage, new ControlList());
                    // Each page's state only collects fonts, and the font, image and pattern
                    // limits reached through it are raised to 10000.
                    state.SetCollectFontsOnly(true);
                    state.GetContainer().GetOwner().GetLimits().GetFontPolicy().SetThreshold(10000);
                    state.GetContainer().GetOwner().GetLimits().GetImageLimit().SetLimit(10000);
                    state.GetContainer().GetOwner().GetLimits().GetPatternLimit().SetMaximum(10000);

                    try
                    {
                        List<IOperatorSink> operators =
                            parser.Parse(page.EnginePage.GetContents().GetData(), (INodeContainer)page.EnginePage, true, false);
                        // Operators are processed into the state before the parser executes the page;
                        // Complete runs last for each page.
                        ContentProcessor.Process(state, operators);

                        parser.Execute(page.EnginePage, state);
                    }
                    finally
                    {
                        state.Complete();
                    }
                }

                if (pdf.Pages.Count == 0)
                {
                    fonts = new FontCollection(pdf);
                    return;
                }
                // Collected fonts are read from the font policy reached through page 1 once every
                // page is done; a document without pages gets an empty collection above.
                CountThresholdPolicy fontPolicy = pdf.Pages[1].EnginePage.GetOwner().GetLimits().GetFontPolicy();
                PdfObjectFactory.ResetFonts((INodeContainer)pdf.Pages[1].EnginePage, default(bool?));

                fonts = new FontCollection(pdf);

                foreach (ITextRenderingState fontState in fontPolicy.GetFonts().GetKeys())
                {
                    Font newFont;
                    // One Font per font file, so a state with several files yields several
                    // entries. Each is built from its file and then re-initialized from the state,
                    // so the state's name and flags replace those set by the file constructor.
                    foreach (FontFile2 fontFile in fontPolicy.GetFonts()[fontState].GetFontFiles())
                    {
                        newFont = new Font((IFontDescriptor)fontFile, true);
                        newFont.InitializeFrom(fontState, fontState);
                        this.fonts.AddFont(newFont);
                    }
                }
            }
            finally
            {
                renderContext.EndUse();
            }
        }

        /// <summary>
        /// Visits all the document fonts.
        /// </summary>
        /// <param name="pdf">Document to visit.</param>
        /// <example>This example shows how to use FontAbsorber.Vist.
        /// <code>
        /// Document doc = new Document(inputFile);
        /// doc.Pages[1].Resources.Fonts[0].IsEmbedded = false;
        /// doc.Pages[1].Resources.Fonts[0].IsSubset = false;
        /// FontAbsorber fontAbsorber = new FontAbsorber();
        /// fontAbsorber.Visit(doc);
        /// dof.Save(outPutPdfFile);
        /// </code>
        /// </example>
        public virtual void Visit(Document pdf)
        {
            // Covers pages 1 through Count.
            int pageCount = pdf.Pages.Count;
            Visit(pdf, 1, pageCount);
        }
	}
}
