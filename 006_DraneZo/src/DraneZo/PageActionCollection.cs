using System;
using System.Text;
using DraneZo.Annotations;

namespace DraneZo
{
    /// <summary>
    /// Represents the actions in the PageActionCollection
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// The Action to be performed when the page is opened.
        /// </summary>
        /// 
        /// <value>The value is the <seealso cref="PdfAction"/> that provides the settings.</value>
        public PdfAction OnOpen
        {
            // The cast passes null through but throws InvalidCastException if the stored action is
            // not a PdfAction.
            get { return (PdfAction)TryGetAction(MessageLookup.GetString(1580565986)); }

            // Must use the same lookup id as the getter, or reads will miss what was written.
            set { SetAction(MessageLookup.GetString(1580565986), value); }
        }

        /// <summary>
        /// The Action to be performed when the page is closed.
        /// </summary>
        /// 
        /// <value>The value is the <seealso cref="PdfAction"/> that provides the settings.</value>
        public PdfAction OnClose
        {
            // Uses a different id from OnOpen, keeping the two actions apart.
            get { return (PdfAction)TryGetAction(MessageLookup.GetString(1580565778)); }

            set { SetAction(MessageLookup.GetString(1580565778), value); }
        }
    }
}
