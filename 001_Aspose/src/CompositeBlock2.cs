using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents a block structure with a type code and a list of data elements.
/// </summary>
sealed class CompositeBlock2
{
    /// <summary>
    /// Type code written first by Write and validated by Read; the constructor only accepts codes
    /// that StatusCodes.IsValidCode passes.
    /// </summary>
    readonly short typeCode;
    readonly IList<NameToken> items;

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeBlock2"/> class.
    /// </summary>
    /// <param name="surface">The surface code.</param>
    /// <param name="data">The list of data elements.</param>
    public CompositeBlock2(short surface, IList<NameToken> data)
    {
        if (!StatusCodes.IsValidCode(surface))
        {
            throw new ArgumentException("Invalid surface code. It must be 1, 2, 3, or 4", "surface");
        }
        // An empty list is rejected so that Read, which refuses a zero-length body, can always
        // parse what Write produced.
        if (data == null || data.Count < 1)
        {
            throw new ArgumentException("Data list cannot be null or empty.", "data");
        }
        // Code 1 carries exactly one element; Read enforces the same rule on parsed data.
        if (surface == 1 && data.Count != 1)
        {
            throw new ArgumentException("The count of data must be only one, when the surface code is " + StatusCodes.FormatCode(surface), "d");
        }
        this.typeCode = surface;
        this.items = data;
    }

    /// <summary>
    /// Gets the surface code of the block.
    /// </summary>
    /// <returns>The surface code of the block.</returns>
    public short GetTypeCode()
    {
        return typeCode;
    }

    /// <summary>
    /// Gets the list of data elements.
    /// </summary>
    /// <returns>The list of data elements.</returns>
    public IList<NameToken> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Writes the block to the specified stream.
    /// </summary>
    /// <param name="stream">The stream to write to.</param>
    public void Write(Stream stream)
    {
        BinaryHelper3.bhlu(typeCode, stream);
        // The stream starts with four reserved bytes, so the body is buffered first and written
        // through axso after all elements are in place.
        using (PrefixWriteStream mstream = new PrefixWriteStream())
        {
            foreach (NameToken data in items)
            {
                data.WriteTo(mstream);
            }
            mstream.axso(stream);
        }
    }

    /// <summary>
    /// Reads a block from the specified stream.
    /// </summary>
    /// <param name="book">The context based on which the stream is parsed.</param>
    /// <param name="stream">The stream to read from.</param>
    /// <returns>The parsed block.</returns>
    public static CompositeBlock2 Read(ReadContext book, Stream stream)
    {
        short surfaceCode = BinaryHelper3.bhlu(stream);
        if (!StatusCodes.IsValidCode(surfaceCode))
        {
            throw new ShortCodeException(50);
        }

        // Body length in bytes; zero or negative is treated as corrupt input rather than an empty
        // block.
        int length = BinaryHelper3.bhlv(stream);
        if (length < 1)
        {
            throw new ShortCodeException(50);
        }

        // The body is read into its own buffer so element parsing cannot run past the block into
        // the following data.
        MemoryStream innerStream = new MemoryStream(BinaryHelper3.bhly(length, stream), false);
        List<NameToken> datas = new List<NameToken>();

        // Elements are read until the buffer is used up; an element that overruns the length fails
        // inside NameToken.ReadFrom rather than here.
        while (innerStream.Position < innerStream.Length)
        {
            NameToken subroutineData = NameToken.ReadFrom(book, innerStream);
            datas.Add(subroutineData);
        }

        if (surfaceCode == 1 && datas.Count != 1)
        {
            throw new ShortCodeException(50);
        }

        return new CompositeBlock2(surfaceCode, datas);
    }

    /// <summary>
    /// A memory stream that initializes with 4 reserved bytes.
    /// </summary>
    internal sealed class PrefixWriteStream : MemoryStream
    {
        /// <summary>
        /// Reserves four bytes at the start of the buffer by writing a zero int.
        /// </summary>
        internal PrefixWriteStream() : base()
        {
            BinaryHelper3.bhlv(0, this);
        }
    }
}
