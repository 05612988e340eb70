/*
 * Loads the whole text of a file into the inherited chars buffer at construction and keeps the
 * file name for Path.
 */
using System.IO;
using System.Text;

internal sealed class FileTextSource : CharBufferBase
{
    protected string path;
    public FileTextSource(string fileName, Encoding encoding) : base()
	{
		path = fileName;
		this.ReadFile(fileName, encoding);
	}
    public override string Path()
	{
		return path;
	}
    public void ReadFile(string fileName, Encoding encoding)
	{
	    int num;
	
		if (fileName == null)
		{
			return;
		}
		StreamReader streamReader = null;
		try
		{
			// The buffer is sized by the file's byte length, or 0 if the file is missing;
			// charCount, not chars.Length, records how many chars Read filled.
			num = (int) FileTextSource.GetFileLength(new FileInfo(fileName));
			char[] ch = new char[num];
			this.chars = ch;
			if (encoding != null)
			{
				streamReader = new StreamReader(fileName, encoding);
			}
			else
			{
				streamReader = new StreamReader(fileName, Encoding.Default);
			}
			this.charCount = streamReader.Read(this.chars, 0, this.chars.Length);
		}
		finally
		{
			if (streamReader != null)
			{
				streamReader.Close();
			}
		}
	}
    private static long GetFileLength(FileInfo file)
	{
		if (file.Exists)
		{
			return file.Length;
		}
		return 0L;
	}
    
    
    
}
