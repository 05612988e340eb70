/*
 * Binds to the SheetElement behind a BlockSource: the constructor takes the context from
 * source.bxqz() and keeps it only if it is a SheetElement.
 */
using System.IO;

internal sealed class WorkbookBinding : ICustomElement
{
    private readonly SheetElement element;

    internal WorkbookBinding(BlockSource source)
    {
        ContextBase2 context = source.bxqz();
        SheetElement sheetElement = context as SheetElement;
        // Any other context, including null, throws an IOException whose message is a fixed text
        // followed by the context's ToString text, or by nothing when the context is null.
        if (sheetElement == null)
        {
            string message = StringTable.xjd(-301780050);
            string contextText;
            if (context == null)
            {
                contextText = null;
            }
            else
            {
                contextText = context.ToString();
            }
            throw new IOException(message + contextText);
        }
        element = sheetElement;
    }
}
