/*
 * Input or output source that holds a file path; its DataType is always File, which selects
 * DocConverter's file-saving branch.
 */
namespace DraneZo.LowCode
{
    public sealed class FileDataSource : IDataSource
    {
        private readonly string path;

        public FileDataSource(string path)
        {
            this.path = path;
        }

        public DataType DataType
        {
            get { return DataType.File; }
        }

        public string Path { get { return path; } }        
    }   
}
