/*
 * Holds a resource's file name and URI, given by an internal constructor and fixed afterwards,
 * plus two output properties that start null. Only the URI output has a public method that writes
 * it.
 */
namespace GalnoRas.Markdown
{
    public class UriSavingArgs
    {
        private readonly string resourceFileName;
        private readonly string resourceFileUri;
        private string resourceFileName_output;
        private string resourceFileUri_output;

        internal UriSavingArgs(string resourceFileName, string resourceFileUri)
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

        public string ResourceFileNameOutput
        {
            get { return resourceFileName_output; }
            private set
            {
                this.resourceFileName_output = value;
            }
        }

        public string ResourceFileUriOutput
        {
            get { return resourceFileUri_output; }
            private set
            {
                this.resourceFileUri_output = value;
            }
        }

        /// <summary>
        /// Changes only ResourceFileUriOutput, and ResourceFileUri keeps its constructor value. A
        /// second call overwrites the first output.
        /// </summary>
        public void SetResourceFileUri(string resourceFileUri)
        {
            ResourceFileUriOutput = resourceFileUri;
        }
    }
}
