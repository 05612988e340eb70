/*
 * A hyperlink that holds a file path and a NewWindow setting as plain mutable values. Neither
 * setter validates its input, and the constructor leaves newWindow at the default value of
 * ExtendedBoolean.
 */
namespace DraneZo
{
    public sealed class FileHyperlink : Hyperlink
    {
        private ExtendedBoolean newWindow;

        private string path;

        public FileHyperlink(string path)
        {
            this.path = path;
        }

        public ExtendedBoolean NewWindow
        {
            get
            {
                return this.newWindow;
            }

            set
            {
                this.newWindow = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
            }
        }
    }
}
