/*
 * Keeps a disk cache under one root folder. Per-document FileData is stored as XML in a subfolder
 * named by the description's Guid, and temporary PDFs sit directly in the root, named after their
 * source file. Both FileData methods resolve their path through GetFileDataPath, which creates the
 * subfolder on demand, so even a read leaves an empty folder behind.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Helper;

sealed class FileDataStore : IFileDataStore
{
    # region private fields

    private readonly string cacheFolderPath;

    # endregion

    #region .ctor

    /// <summary>
    /// Only null or empty paths are rejected; the folder is neither checked nor created here, so a
    /// missing root shows up later as an I/O error.
    /// </summary>
    public FileDataStore(string diskCachePath)
    {
        if (string.IsNullOrEmpty(diskCachePath))
        {
            throw new ArgumentNullException();
        }
        cacheFolderPath = diskCachePath;
    }

    #endregion

    #region IFileDataStore Members

	/// <summary>
	/// Gets the file data from cache
	/// </summary>
	/// <param name="fd">The file description</param>
	/// <returns></returns>
    public FileData GetFileData(FileDescription fd)
    {
        string filePath = GetFileDataPath(fd);
		
        if (!File.Exists(filePath))
        {
            return null;
        }
        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            return DeserializeFileData(fs);
        }
       
    }

    /// <summary>
    /// Saves the file data of file
    /// </summary>
    /// <param name="fd">The file description</param>
    /// <param name="fileData">The file data</param>
    public void SaveFileData(FileDescription fd, FileData fileData)
    {
        string filePath = GetFileDataPath(fd);

        // Existing data is never overwritten: the first save for a Guid wins, and later calls
        // return without writing.
        if (!File.Exists(filePath))
        {
			using (FileStream fs = new FileStream(filePath, FileMode.Create))
			{
				SerializeFileData(fs, fileData);
			}
        }
	}

	#endregion

	#region private methods

	private string GetFileDataPath(FileDescription fd)
	{
		string folder = Path.Combine(cacheFolderPath, fd.Guid);
        if (!Directory.Exists(folder))
        {
           Directory.CreateDirectory(folder);
        }
		return Path.Combine(folder, "fd.xml");
	}

	private FileData DeserializeFileData(Stream sm)
	{
		using (XmlTextReader reader = new XmlTextReader(sm))
		{
			// Clearing the resolver stops the reader from fetching external DTDs or entities named
			// in the cached file.
			reader.XmlResolver = null;
			XmlSerializer serializerFd = new XmlSerializer(typeof(FileData));
			// When the root element does not match FileData, null is returned, just as for a
			// missing file.
			if (serializerFd.CanDeserialize(reader))
			{
				return (FileData)serializerFd.Deserialize(reader);
			}
		}
		return null;
	}
	private void SerializeFileData(FileStream fs, FileData fileData)
	{
		XmlSerializer serializerFd = new XmlSerializer(typeof(FileData));
		serializerFd.Serialize(fs, fileData);
	}

    #endregion
    #region IFileDataStore Members

    /// <summary>
    /// Saves the temp pdf.
    /// </summary>
    /// <param name="sm">The temp pdf stream.</param>
    /// <param name="fileName">Name of the corresponding file to temp pdf</param>
    public void SaveTempPDF(Stream sm, string fileName)
    {
        string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
        // Only the extension is dropped, so report.docx becomes report.pdf, and report.xlsx would
        // map to the same file.
        string filePath = Path.Combine(cacheFolderPath, fileNameWithoutExt + ".pdf");
       
        try
        {
            // The source is rewound first, so it must be seekable; the last loop pass writes zero
            // bytes and ends the copy.
            sm.Position = 0;
			using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                var buff = new byte[32768];
                int read;
                do
                {
                    read = sm.Read(buff, 0, buff.Length);
                    fs.Write(buff, 0, read);
                }
                while (read > 0);
            }
        }
        catch (IOException ex)
        {
            // Only the message is carried over to the domain exception.
            throw new GalnoRas.Annotation.Exception.IOException(ex.Message);
        }
        
    }

    /// <summary>
	/// Gets the temp pdf.
	/// </summary>
	/// <param name="fileName">Name of the file.</param>
	/// <returns>The requested pdf document</returns>
	/// <exception cref="Annotation.Exception.IOException"></exception>
	public Stream GetTempPDF(string fileName)
	{
		Stream fs = new MemoryStream();
		string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
		string filePath = Path.Combine(cacheFolderPath, fileNameWithoutExt + ".pdf");

		try
		{

			// FileShare.ReadWrite lets the file be read while another writer still has it open.
			using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				var buff = new byte[32768];
				int read;
				do
				{
					read = file.Read(buff, 0, buff.Length);
					fs.Write(buff, 0, read);
				}
				while (read > 0);
			}
		}
		catch (IOException ex)
		{
			// FileNotFoundException and DirectoryNotFoundException derive from IOException, so a
			// missing PDF lands here rather than in the corrupted-file branch.
			throw new GalnoRas.Annotation.Exception.IOException(ex.Message);
		}
		catch (System.Exception ex)
		{
			throw new GalnoRas.Annotation.Exception.CorruptedOrDamagedFileException(string.Format("Cannot open temp pdf. Details:{0}", ex));
		}
		// The copy leaves Position at the end of the memory stream, so a caller must seek to 0
		// before reading.
		return fs;
	}
    #endregion
}
