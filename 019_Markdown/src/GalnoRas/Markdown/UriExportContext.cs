/*
 * Carries one resource's file name and URI, set by the internal constructor and read-only after
 * that, next to two output values that start null. The outputs change only through
 * SetResourceFileName and SetResourceFileUri, and a later call replaces an earlier one.
 */
namespace GalnoRas.Markdown
{
    public class UriExportContext
    {
        private readonly string resourceFileName;
        private readonly string resourceFileUri;
        private string resourceFileNameOutput;
        private string resourceFileUriOutput;

        internal UriExportContext(string resourceFileName, string resourceFileUri)
        {
            this.resourceFileName = resourceFileName;
            this.resourceFileUri = resourceFileUri;
        }

        public string ResourceFileName
        {
            get { return resourceFileName; }
        }

        public string ResourceFileUri
        {
            get { return resourceFileUri; }
        }

        /// <summary>
        /// Stays null until SetResourceFileName runs, because the private setter is reached only
        /// through that method.
        /// </summary>
        public string ResourceFileNameOutput
        {
            get { return resourceFileNameOutput; }
            private set
            {
                this.resourceFileNameOutput = value;
            }
        }

        public string ResourceFileUriOutput
        {
            get { return resourceFileUriOutput; }
            private set
            {
                this.resourceFileUriOutput = value;
            }
        }

        /// <summary>
        /// Writes only the output. Built with "a.png" and then given SetResourceFileName("b.png"),
        /// ResourceFileName stays "a.png" and ResourceFileNameOutput becomes "b.png".
        /// </summary>
        public void SetResourceFileName(string resourceFileName)
        {
            ResourceFileNameOutput = resourceFileName;
        }

        public void SetResourceFileUri(string resourceFileUri)
        {
            ResourceFileUriOutput = resourceFileUri;
        }

    }
}
