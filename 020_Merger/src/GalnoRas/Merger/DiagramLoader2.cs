/*
 * Wraps a diagram as a document source that is either opened from a stream with load options or
 * created empty. The stream constructor opens the diagram at once. It chooses between building it
 * directly and loading it through DiagramLoader, based on two runtime checks. A DiagramException
 * during opening becomes a FileCorruptedException that carries the path. Load counts the pages
 * once and caches the count.
 */
using GalnoRas.Merger.Exceptions;
using Aspose.Diagram;
using System;
using System.IO;

namespace GalnoRas.Merger
{
    internal sealed class DiagramLoader2 : DocumentSourceBase<Diagram, DiagramLoadOptions>
    {
        private int pageCount;

        internal DiagramLoader2(Stream stream, DiagramLoadOptions loadOptions)
            : base(loadOptions.FileName, stream, loadOptions)
        {
            if (loadOptions == null)
            {
                throw new ArgumentNullException("loadOptions");
            }
            OpenDiagram();
        }
        
        internal DiagramLoader2()
          : this(License.CheckLicense())
        {
        }

        internal DiagramLoader2(bool isLicensed)
           : base(string.Format("{0} (Aspose.Diagram v{1})", TokenGenerator.GenerateToken(), GetVersionInfo()))
        {
            // The empty diagram is passed through ValidateDiagram along with the license flag
            // supplied by the chaining constructor.
            this.document = DiagramLoader.ValidateDiagram(new Diagram(), isLicensed);
        }
        
        private DiagramLoadOptions GetLoadOptions()
        {
            return this.source as DiagramLoadOptions;
        }

        internal static string GetVersionInfo()
        {
            return "21.6";
        }

        internal override int Load()
        {
            // Zero also means "not counted yet", so a diagram with no pages is counted again on
            // every call.
            if (pageCount != 0) return pageCount;
            pageCount = ((Aspose.Diagram.Collection)this.document.Pages).Count;
            return pageCount;
        }

        private void OpenDiagram()
        {
            try
            {
                // Requires source to hold a DiagramLoadOptions; otherwise the as-cast gives null
                // and this line throws.
                var options = GetLoadOptions().LoadOptions;
                if (DeferredValue.TertiaryInstance.Validate() &&
                    (ReflectionInvoker.InvokeNamed(typeof(Metered).FullName) & 0x258000B) != 0x100009)
                {
                    this.document = new Diagram(this.stream, options);
                }
                else
                {
                    this.document = DiagramLoader.LoadDiagramFrom(this.stream, options, License.CheckLicense());
                }
            }
            catch (DiagramException)
            {
                // Only DiagramException is translated; other exceptions, such as I/O errors, pass
                // through unchanged.
                throw new FileCorruptedException(this.path);
            }
        }
    }
}
