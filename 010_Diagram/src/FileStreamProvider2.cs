/*
 * Opens the output file for a save, creating its directory first when the path includes one.
 * File.Create replaces any existing file. Closing only happens when a stream was actually opened.
 */
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class FileStreamProvider2 : IStreamProvider
{
	public void InitStream(StreamProviderOptions options)
	{
		string directory = Path.GetDirectoryName(options.FilePath);
		if (!string.IsNullOrEmpty(directory))
		{
			Directory.CreateDirectory(directory);
		}
		options.OutputStream = File.Create(options.FilePath);
	}

	public void CloseStream(StreamProviderOptions options)
	{
		if (options.OutputStream != null)
		{
			options.OutputStream.Close();
		}
	}
}
