/*
 * Reads a collection header from a font data stream and exposes each entry as an ImageFrameSource
 * face, with the first face serving as the primary one. Both constructors set the data stream
 * first, then call Initialize, which fills the shared header, width, height, faces and primaryFace
 * fields, and only then attach a FaceLoader. Most public operations fan out to every face in array
 * order, while the primary-only ones forward to faces[0]. The bulk setters call EnsureOpen first
 * and wrap any per-face failure in an ImageCommandException that carries the face index.
 */
using System;
using System.IO;

internal sealed partial class FontCollection : FontSourceBase
{
    public FontCollection(string file)
    {
        FileStream fileStream = File.OpenRead(file);
        try
        {
            // The BinaryReader's BaseStream is the same FileStream, so the face data is read
            // straight from the opened file.
            SetDataStream(new FontDataStream(new BinaryReader(fileStream).BaseStream));
            Initialize();
        }
        catch
        {
            // If the header cannot be read, the file handle opened above is released before the
            // exception propagates, so a failed construction does not leave the file locked.
            fileStream.Dispose();
            throw;
        }
        // The loader is attached only after Initialize succeeds, so it always sees a populated
        // faces array.
        SetLoader(new FaceLoader(this, 0));
    }

	public FontCollection(Stream fileStream)
	{
		// Unlike the path constructor, a failure in Initialize here leaves the passed stream open,
		// and disposing it stays with the caller.
		SetDataStream(new FontDataStream(fileStream));
		Initialize();
		SetLoader(new FaceLoader(this, 0));
	}

    public sealed override bool IsValid()
    {
        ImageFrameSource[] blocks = GetFaces();
        bool allBlocksSucceeded = true;
        // The loop stops at the first invalid face. Initialize always creates at least one face,
        // so the result reflects at least one real check.
        for (int index = 0; index < blocks.Length; index++)
        {
            allBlocksSucceeded = blocks[index].IsValid();
            if (!allBlocksSucceeded)
            {
                break;
            }
        }
        return allBlocksSucceeded;
    }

    public CollectionHeader GetHeader()
    {
        return header;
    }

    public ImageFrameSource[] GetFaces()
    {
        return faces;
    }

    public ImageFrameSource GetPrimaryFace()
    {
        return primaryFace;
    }

    public int GetPrimaryFaceValue()
    {
        // After Initialize the primary face is faces[0], created with index 0.
        return GetPrimaryFace().GetIndex();
    }

    public override int Width()
    {
        return width;
    }

    public override int Height()
    {
        return height;
    }

    public override int PrimaryFaceFlags()
    {
        return GetPrimaryFace().Depth();
    }

    public Stream OpenStream()
    {
        return GetDataStream().GetStream();
    }

    public void PropagateWithIndex(string name, ResourceTarget target)
    {
        int index = 1;
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource item in faceArray)
        {
            // An int plus a string concatenates, so the names are prefixed with a 1-based
            // position: name "g" yields "1g", "2g" and so on.
            item.Process(index + name, target);
            index++;
        }
    }

    public override void ProcessPrimary(string name, ResourceTarget target)
    {
        GetPrimaryFace().Process(name, target, PixelRegion.CreateDefault());
    }

    public override void RenderAll(RenderDevice device, int page, RenderOptions options)
    {
        // Reads the field directly, so this behaves exactly like the GetFaces() loops elsewhere.
        ImageFrameSource[] faceArray = faces;
        foreach (ImageFrameSource face in faceArray)
        {
            face.Render(device, page, options);
        }
    }

    public override void NotSupportedOffset(double x, double y)
    {
        throw new NotImplementedException("SetInitialPosition (double, double) is not imiplemented!");
    }

    public sealed override void FlushAll()
    {
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.Flush();
        }
    }

    public override void ApplyToPrimary(TransformInfo transform)
    {
        GetPrimaryFace().Apply(transform);
    }

    public void ApplyToFaces(TransformInfo transform)
    {
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.Apply(transform);
        }
    }

    public override void SetAllOptions(float value, bool enabled, ScaleMode mode)
    {
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.SetOptions(value, enabled, mode);
        }
    }

    public override void SetAllSize(int newWidth, int newHeight, ImageParams imageParams)
    {
        // Each bulk setter calls EnsureOpen before touching any face.
        EnsureOpen();
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.SetSize(newWidth, newHeight, imageParams);
        }
    }

    public override void SetAllSize(int newWidth, int newHeight, ImageSettings settings)
    {
        EnsureOpen();
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.SetSize(newWidth, newHeight, settings);
        }
    }

    public override void SetAllRow(int rowsOfBlock, ImageParams imageParams)
    {
        EnsureOpen();
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.SetRows(rowsOfBlock, imageParams);
        }
    }

    public override void SetAllColumn(int rowsOfBlock, ImageParams imageParams)
    {
        EnsureOpen();
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            face.SetColumns(rowsOfBlock, imageParams);
        }
    }

    public void DrawScaled(int targetWidth, int targetHeight, ImageParams imageParams)
    {
        // The ratios come from the collection-wide size, not from each face. For example, a
        // collection 200 wide drawn at 100 gives a ratio of 0.5.
        double widthRatio = (double)targetWidth / (double)Width();
        double heightRatio = (double)targetHeight / (double)Height();
        ImageFrameSource[] faceArray = GetFaces();
        foreach (ImageFrameSource face in faceArray)
        {
            // Adding 0.5 before the int cast rounds non-negative values half up. With a ratio of
            // 0.5, a face 75 wide gives 37.5 + 0.5 = 38.
            int scaledWidth = (int)(widthRatio * (double)face.Width() + 0.5);
            int scaledHeight = (int)(heightRatio * (double)face.Height() + 0.5);
            face.SetSize(scaledWidth, scaledHeight, imageParams);
        }
    }

    public override void WriteRecordToFaces(PixelRegion region)
    {
        EnsureOpen();
        // The region is checked once, before any face is written, so a rejected region leaves
        // every face unchanged.
        if (region.IsEmpty() || region.GetLeft() < 0 || region.GetTop() < 0 || region.GetRight() < 0 || region.GetBottom() < 0)
        {
            throw new ArgumentException("Null or invalid color", "cs");
        }
        // Faces are written in order, and a failure stops the loop. Faces before the failing index
        // keep the new record, and the index in the message identifies where it stopped.
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].WriteRecord(region);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't set color in the ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void CloseAllFaces()
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].Close();
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't restore color space in ImageCommand, block:" + index, ex);
            }
        }
    }

    public override void WriteByteToFaces(byte value)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].WriteByte(value);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't set color component in ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void ResetAllFaces()
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].Reset();
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't set color component in ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void SetAllScale(double opacity)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].SetScale(opacity);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't set color component in ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void SetAllBounds(int width, int height, int bpc, int decodeType)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].SetBounds(width, height, bpc, decodeType);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't set color in the ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void SetAllIndex(int type)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].SetIndex(type);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't write color space name in ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void SetAllWeight(float value)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].SetWeight(value);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't write color space array in ImageCommand, block: " + index, ex);
            }
        }
    }

    public override void SetAllColor(float first, float second, float third)
    {
        EnsureOpen();
        for (int index = 0; index < GetFaces().Length; index++)
        {
            try
            {
                GetFaces()[index].SetColor(first, second, third);
            }
            catch (Exception ex)
            {
                throw new ImageCommandException("Couldn't write z-index in ImageCommand, block " + index, ex);
            }
        }
    }

    public override void SetAllUniform(float decodeType)
    {
        // Sends the same value as all three components, so 0.5 becomes SetColor(0.5, 0.5, 0.5).
        SetAllColor(decodeType, decodeType, decodeType);
    }

    protected override void LoadPrimaryRecord(PixelRegion region, int[] values)
    {
        EnsureOpen();
        // Only the primary face loads the record. The other faces are not touched.
        GetPrimaryFace().LoadRecord(region, values);
    }

    protected override void NotSupportedLoad(Stream stream)
    {
        throw new NotImplementedException("SetInitialPosition (double, double) is not imiplemented!");
    }

    private void Initialize()
    {
        // The data stream must already be set by the constructor. A stream that yields null fails
        // here, before any field is filled.
        if (GetDataStream().GetStream() == null)
        {
            throw new ArgumentNullException("Content");
        }
        // The header is parsed only if the shared field is still empty, so an already-read header
        // is reused rather than read again from the stream.
        if (header == null)
        {
            header = new CollectionHeader(GetDataStream().GetStream());
            header.Read();
        }
        height = GetHeader().GetHeight();
        width = GetHeader().GetWidth();
        // A header count of zero or less still produces a single face. A count of 3 produces faces
        // with indexes 0, 1 and 2.
        int count = 1;
        if (header.GetCount() > 0)
        {
            count = header.GetCount();
        }
        faces = new ImageFrameSource[count];
        for (int i = 0; i < count; i++)
        {
            faces[i] = new ImageFrameSource(this, i);
        }
        // faces always has at least one element here, so indexing 0 cannot go out of range.
        primaryFace = faces[0];
    }
}
