/*
 * Prepares a save of a DocumentSession to either a stream or a file path. Both constructors first
 * call ValidateActive on the document's sheet collection, then build a ValidationContext with the
 * given target, leaving the other null. Save hands that context and the path, null in the stream
 * case, to a TablePrinter.
 */
using System.IO;

internal sealed class PackageLoader {
    private ValidationContext context;
    private string path;
    internal PackageLoader(DocumentSession model, Stream stream, string formatType, DocumentWriter settings) : base() {
        SheetCollection addendaCollection = model.GetItems();
        addendaCollection.ValidateActive();
        this.context = new ValidationContext(model, null, formatType, stream, settings);
    }
    internal PackageLoader(DocumentSession model, string address, string formatType, DocumentWriter settings) : base() {
        SheetCollection addendaCollection = model.GetItems();
        addendaCollection.ValidateActive();
        this.path = address;
        this.context = new ValidationContext(model, address, formatType, null, settings);
    }
    internal void Save() {
        TablePrinter printer = new TablePrinter(this.context, this.path);
        printer.PrintToFile();
    }
}
