/*
 * Data source that names a file by a path fixed at construction; its DataType is always File.
 */
namespace DraneZo.LowCode
{
    public sealed class FileDataSource : IDataSource
    {
        private readonly string _path;

        public FileDataSource(string path)
        {
            _path = path;
        }

        public DataType DataType => DataType.File;

		public string Path => _path;
	}
}
