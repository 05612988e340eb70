/*
 * Holds the raw bytes of a 3D model together with a format tag, which is PRC or U3D when the model
 * comes from a path, stream or array, or the value of a child entry when it is read from an
 * existing document object. Every Load method replaces both the tag and the bytes together.
 * SaveToFile, GetAsStream and GetAsByteArray all hand back those same bytes, so the tag is only as
 * correct as the caller's choice of loader.
 */
using System;
using System.IO;

namespace DraneZo.Annotations;

public class PDF3DContent
{
    internal PDF3DStream stream;
    
    private LayeredContent content;
    internal byte[] data;
    private string extension;
    
    /// <summary>
    /// Reads the whole decoded stream of the existing object into memory and takes the tag from one
    /// of its child entries, so no extension check applies on this path.
    /// </summary>
    internal PDF3DContent(LayeredContent helper)
    {
        content = helper;
        data = ReadToEnd(helper.Source().GetDecodedStream());
        extension = helper.GetChild(MessageLookup.DecodeString(1580230355)).GetYuv().GetValue();
    }
    public PDF3DContent(String filename)
    {
        // The comparison ignores case because of ToUpper: "model.u3d" gives ".U3D" and the tag
        // U3D, while any other extension, or none, throws before the file is read.
        var nExt = Path.GetExtension(filename).ToUpper();
        switch (nExt)
        {
            case ".PRC":
                extension = "PRC";
                break;
            case ".U3D":
                extension = "U3D";
                break;
            default:
                throw new ArgumentException("This type of file is not supported!");
        }
        data = File.ReadAllBytes(filename);
    }
    public String Extension
    {
        get
        {
            return extension;
        }
    }
    public void Load(String filename)
    {
        var nExt = Path.GetExtension(filename).ToUpper();
        switch (nExt)
        {
            case ".PRC":
                extension = "PRC";
                break;
            case ".U3D":
                extension = "U3D";
                break;
            default:
                throw new ArgumentException("This type of file is not supported!");
        }
        data = File.ReadAllBytes(filename);
    }
    /// <summary>
    /// Sets the tag without looking at the file name, so any file can be stored as PRC.
    /// </summary>
    public void LoadAsPRC(String filename)
    {
        extension = "PRC";
        data = File.ReadAllBytes(filename);
    }
    public void LoadAsU3D(String filename)
    {
        extension = "U3D";
        data = File.ReadAllBytes(filename);
    }
    /// <summary>
    /// Copies from the stream's current position in 16 KB chunks until Read returns 0, then returns
    /// the collected bytes; the caller's stream is not closed here.
    /// </summary>
    private static byte[] ReadToEnd(Stream stream)
    {
        var nBytesRead = 0;
        var buffer = new byte[16 * 1024];
        using (var memoryStream = new MemoryStream())
        {
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                nBytesRead = read;
                memoryStream.Write(buffer, 0, nBytesRead);
            }

            return memoryStream.ToArray();
        }
    }
    public void LoadAsPRC(Stream stream)
    {
        extension = "PRC";
        data = ReadToEnd(stream);
    }
    public void LoadAsU3D(Stream stream)
    {
        extension = "U3D";
        data = ReadToEnd(stream);
    }
    /// <summary>
    /// Keeps the caller's array itself, so later changes to that array show through GetAsByteArray
    /// and GetAsStream.
    /// </summary>
    public void LoadAsPRC(byte[] stream)
    {
        extension = "PRC";
        data = stream;
    }
    public void LoadAsU3D(byte[] stream)
    {
        extension = "U3D";
        data = stream;
    }

    public void SaveToFile(String filename)
    {

         var nExt = Path.GetExtension(filename);
        // The file name must end in a dot plus the current tag, ignoring case: PRC data saves to
        // "out.prc" but throws for "out.u3d".
        if( "."+ extension == nExt.ToUpper())
        {
            File.WriteAllBytes(filename, data);
        }
        else
        {
            throw new ArgumentException("The current file extension is "+extension);
        }
    }
    public Stream GetAsStream()
    {
        // Each call wraps the data in a new MemoryStream at position 0, over the same array and
        // without room to grow.
        var stream = new MemoryStream(data);
        return stream;
    }
    public byte[] GetAsByteArray()
    {
        return data;
    }
}
