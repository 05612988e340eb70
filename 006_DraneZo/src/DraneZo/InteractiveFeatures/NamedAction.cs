using System;
using PdfConversion;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// This action type provides an ability to execute actions that are aspecific to
    /// viewer application and therefore repeat of which is not guaranteed on arbitrary
    /// viewers
    /// </summary>
    public sealed class NamedAction : PdfAction
	{
        /// <summary>
        /// Gets or sets the string that contains name of viewer application operation to be executed.
        /// </summary>
        public String Name
        {
            get { return PdfDictionaryHelper.GetName(GetDictionary(), "N"); }
            set { GetDictionary().Update("N", new PdfName( value)); }
        }


        /// <summary>
        /// Creates an instance of NamedAction class.
        /// </summary>
        /// <param name="action">Predefined action.</param>
        public NamedAction(PredefinedAction action)
        {
            IPdfContext docImpl = new PdfContext();
            SetDictionary(new PdfDictionary(docImpl));

            // The print dialog is carried out as a JavaScript action calling print(true) instead
            // of a Named action.
            if (action == PredefinedAction.PrintDialog)
            {
                GetDictionary().Add("S", new PdfName("JavaScript"));
                GetDictionary().Add("JS", new PdfString(docImpl, "this.print(true);\r" ));
            }
            else
            {
                GetDictionary().Add("S", new PdfName("Named"));
                GetDictionary().Add("N", new PdfName(PredefinedActionNames.GetName(action)));
            }
        }

        internal NamedAction(IPdfDictionary d) { SetDictionary(d); }
    }
}
