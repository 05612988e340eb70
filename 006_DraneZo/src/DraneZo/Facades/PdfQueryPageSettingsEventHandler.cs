/*
 * Declares a callback that receives the sender, the page settings query arguments and the current
 * page information.
 */
using DraneZo.Printing;

namespace DraneZo.Facades
{
    public delegate void PdfQueryPageSettingsEventHandler(object sender, PdfQueryPageSettingsEventArgs queryPageSettingsEventArgs, PdfPrintPageInfo currentPageInfo);
}
