/*
 * Presents pages as the items of a form field, reachable by index or by name. The page count comes
 * from the entry in bwpg keyed by a resource string, or is zero when that key is absent. A name
 * lookup scans every page twice with two different matchers, cjlk then cjlj.
 */
using DraneZo.Forms;

      internal sealed class PageFieldCollection : FormFieldBase
      {
         internal PageFieldCollection(PdfDocument document, Field field)
            : base(document, field)
         {
         }

         // Properies
         public override int PageCount
         {
            get
            {
               // If the key is missing, the count is zero.
               if (bwpg.aezb(ResourceStrings.coij(1979030231)))
               {
                  return bwpg[ResourceStrings.coij(1979030231)].aeyw().bycx();
               }
               return 0;
            }
         }

         // Methods
         public override IFieldItem awfe
         (int pageIndex)
         {
            // The index is not range-checked here, so a widget is built for any value.
            return new PageWidget(bwpg, pageIndex, bwph);
         }

         public override IFieldItem awfe
         (string name)
         {
            return FindByName(name);
         }

         private IFieldItem FindByName
         (string name)
         {
            IFieldItem result = null;

            PageCollection pages = bwpg[ResourceStrings.coij(1979030231)].aeyw();

            // Page numbers run from 1 to the count inclusive.
            for (int i = 1; i <= pages.bycx(); i++)
            {
               if (PageWidget.cjlk(bwpg, i) == name)
               {
                  result = new PageWidget(bwpg, i, bwph);
                  return result;
               }
            }

            // This pass runs only when no page matched cjlk. If page 5 matches cjlk and page 2
            // matches cjlj, page 5 is returned.
            for (int i = 1; i <= pages.bycx(); i++)
            {
               if (PageWidget.cjlj(bwpg, i) == name)
               {
                  result = new PageWidget(bwpg, i, bwph);
                  return result;
               }
            }

            // This is null when neither pass finds a match.
            return result;
         }
      }
