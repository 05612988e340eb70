/*
 * Attribute list for one node; duplicates stay in insertion order.
 */
using System.Collections.Generic;

namespace Aspose.Cells.HTML
{
    class HtmlNodeAttibuteCollection : List<HTMLImpAttribute>
    {
        public HtmlNodeAttibuteCollection()
        {
        }
    }
}
