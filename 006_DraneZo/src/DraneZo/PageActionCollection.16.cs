using System;
using DraneZo.Annotations;

namespace DraneZo
{
    ///<summary>
    /// The collection of page actions attached to section, paragraph in pages etc.
    ///</summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// PDF Action when the page is opened. 
        /// </summary>
		/// <value>It is a dictionary typed action of PdfAction class which is assigned to page. </value>	
		/// <remarks>A cast to exact action is needed to be done by a user. 
		/// <see cref="DraneZo.Annotations.PdfAction"/>
        public PdfAction OnOpen
        {
            get
            {
                // The getter and setter must both use "O"; if they differed, an action stored
                // through OnOpen would never be read back.
                return Get("O");
            }
            set
            {
                Set("O", value);
            }
        }

        /// <summary>
        /// PDF Action when the page is closed. 
        /// </summary>
		/// <value>It is a dictionary typed action of PdfAction class which is assigned to page. </value>	
		/// <remarks>A cast to exact action is needed to be done by a user. 
		/// <see cref="DraneZo.Annotations.PdfAction"/>
        public PdfAction OnClose
        {
            get
            {
                // "C" must stay distinct from "O", or setting OnClose would overwrite the page's
                // open action in the shared store.
                return Get("C");
            }
            set
            {
                Set("C", value);
            }
        }
    }
}
