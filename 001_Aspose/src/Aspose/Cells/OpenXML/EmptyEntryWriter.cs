/*
 * A writer whose Write does nothing, so it adds no zip entry.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directives

    using Aspose.Cells.Zip;

    #endregion Using Directives

    internal class EmptyEntryWriter : AbstractEntryWriter {
        internal override void Write(ZipOutputStream s) { }
    }
}
