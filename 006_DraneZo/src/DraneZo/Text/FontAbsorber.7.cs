using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a visitor implementation which is able to obtain all fonts from the document.
	/// Font information can be reached after the visitor will process the document (using Page.Accept() or Document.Accept()). 
	/// To obtain all the fonts without visitor one can use property Document.FontUtilities.Fonts.
	/// Based on Visitor design pattern.
    /// </summary>
    public class FontAbsorber
	{
		private FontCollection _fonts;
		
		/// <summary>
		/// Gets the collection of fonts found on pages absorbed
		/// </summary>
		public FontCollection Fonts
		{
			// Null until Visit runs; each Visit replaces the collection.
			get { return _fonts; }
		}

		/// <summary>
		/// Allows to visit the specified range of pages
		/// </summary>
		/// <param name="pdf">Document to visit</param>
		/// <param name="startPage">First page number</param>
		/// <param name="pageCount">Number of pages</param>
		public virtual void Visit(Document pdf, int startPage, int pageCount)
		{
			// Pages are numbered from 1.
			if (startPage < 1)
			{
                throw new ArgumentOutOfRangeException("startPage", string.Format("Must be greater than 0, passed value {0}", startPage));
			}

			// A page count of zero is accepted and visits no pages.
			if (pageCount < 0)
			{
				throw new ArgumentOutOfRangeException("count", string.Format("Must be greater than 0, passed value {0}", pageCount));
			}

            // The last page visited is startPage + pageCount - 1. For example, startPage 3 and
            // pageCount 2 visit pages 3 and 4 and need at least 4 pages.
            if (startPage + pageCount - 1 > pdf.Pages.Count)
			{
				throw new ArgumentOutOfRangeException("startPage + count", string.Format("Must be not greater than document page count. page={0} count={1}", startPage + pageCount - 1, pdf.Pages.Count));
			}

            ContentParser textFragmentsHandler = new ContentParser();

			zwg lockObject = pdf.gymj.__n01bd5ed8f42494dc1225eb63().__nf4dd115b3da96813f2aba9b4().__n9c5e8862d26d08fe54161ccd();
			// The lock covers every page and the font collection step, and finally releases it
			// even if a page throws.
			lockObject.gomn();
			try
			{
                for (int pageNumber = startPage; pageNumber < startPage + pageCount; pageNumber++)
				{
					Page page = pdf.Pages[pageNumber];
					ContentStream visitor = new ContentStream(pdf.gymj, page.hcxv, (ISessionContext)new aamd());

                    visitor.cdfh(true);
                    visitor.cdeo().__nf4dd115b3da96813f2aba9b4().__n169ce646ba79f77eaa9bdb1f().emxw().blhi(10000);
                    visitor.cdeo().__nf4dd115b3da96813f2aba9b4().__n169ce646ba79f77eaa9bdb1f().emxx().bpdy(10000);
                    visitor.cdeo().__nf4dd115b3da96813f2aba9b4().__n169ce646ba79f77eaa9bdb1f().emxv().dbrn(10000);

					try
					{
                        List<IContentOperator> fragments = textFragmentsHandler.__n73c96029fe46732b3f0d8db6(page.hcxv.__ndefea20e584aeee236a05dce().__nd3ee10b6239bbd1801c76f62(), (IChildCollection)page.hcxv, true, false);
                        cpl.ayox(visitor, fragments);
                        textFragmentsHandler.aynz(page.hcxv, visitor);
					}
					finally
					{
						visitor.cdfk();
					}
				}

				if (pdf.Pages.Count == 0)
				{
					_fonts = new FontCollection(pdf);
					return;
				}
				// Fonts are collected only after all pages are processed, through the resources
				// reached from page 1.
				evj textResources = pdf.Pages[1].hcxv.__nf4dd115b3da96813f2aba9b4().__n169ce646ba79f77eaa9bdb1f().emxw();
                NativeConverter.fzqw((IChildCollection)pdf.Pages[1].hcxv, default(bool?));

                // Fill availible fonts
                _fonts = new FontCollection(pdf);

                foreach (IGraphicsContext fontKey in textResources.emyk().esoz())
                {
                   foreach (MergeResult imagingTrueTypeFont in textResources.emyk()[fontKey].ejzu())
                   {
                       // Initialize then overwrites the embedding and subset flags set by this
                       // constructor with fontKey's own state.
                       Font font = new Font((IDocumentNode2)imagingTrueTypeFont, true);
                       font.Initialize(fontKey, fontKey);
                       _fonts.hech(font);
                   }
                }
			}
			finally
			{
				lockObject.gomp();
			}
		}

		/// <summary>
		/// Allows to visit whole document
		/// </summary>
		/// <param name="pdf"></param>
		public virtual void Visit(Document pdf)
		{
            int pageCount = pdf.Pages.Count;
            // Covers pages 1 through the current page count.
            Visit(pdf, 1, pageCount);
		}
	}
}
