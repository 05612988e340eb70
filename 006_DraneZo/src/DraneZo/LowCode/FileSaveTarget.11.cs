/*
 * Save target that holds a file path, stored without checks, and always reports File as its
 * SaveTarget kind.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string path;

        public FileSaveTarget(string path)
        {
            this.path = path;
        }

        public DataType SaveTarget { get { return DataType.File; } }

        public string Path { get { return path; } }
    }
}
