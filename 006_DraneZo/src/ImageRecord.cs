/// <summary>
/// Reads an image record from a binary reader. The record holds three points, then width, height
/// and bits per pixel, then a compression kind, and finally pixel data. The reader context's color
/// model decides the storage: direct color fills a Color array, and indexed color fills an int
/// array of palette indices. Run-length data is decoded row by row, with an even-byte padding rule
/// at each row end. Raw data first adjusts the buffered bytes to the expected padded size. Each
/// branch then drains the reader to its end, so the next record starts cleanly.
/// </summary>
internal sealed class ImageRecord : NameBase3 {
    private System.Drawing.PointF firstPoint;
    private System.Drawing.PointF secondPoint;
    private System.Drawing.PointF thirdPoint;
    private int width;
    private int height;
    private int bitsPerPixel;
    private CompressionKind compression;
    private System.Drawing.Color[] colors;
    private int[] indices;
    public static ImageRecord Read(BinaryDataReader2 reader) {
        ImageRecord record = new ImageRecord();
        record.SetFirstPoint(reader.ReadPoint().ToPointF());
        record.SetSecondPoint(reader.ReadPoint().ToPointF());
        record.SetThirdPoint(reader.ReadPoint().ToPointF());
        // Width, height and depth are each read as a variable-length value and then reduced to an
        // int.
        record.SetWidth(reader.ReadHeadTable().GetValue());
        record.SetHeight(reader.ReadHeadTable().GetValue());
        record.SetBitsPerPixel(reader.ReadHeadTable().GetValue());
        // A depth of 0 means the record did not set one, so the context supplies it: the index
        // depth for indexed images and the color depth otherwise.
        if (record.GetBitsPerPixel() == 0) {
            if (reader.GetContext().GetColorModel() == ColorModel.Indexed) {
                record.SetBitsPerPixel(reader.GetContext().GetIndexBitDepth());
            } else {
                record.SetBitsPerPixel(reader.GetContext().GetColorBitDepth());
            }
        }
        record.SetCompression((CompressionKind)reader.ReadHeaderTable().GetValue());
        // The product is checked, so a width times height past int range throws OverflowException
        // instead of allocating a wrong-sized array.
        int pixelCount = checked(record.GetWidth() * record.GetHeight());
        // This bit reader is used only for indexed pixels under 8 bits, where several indices
        // share one byte.
        DataReader bits = reader.GetDataReader();
        if (reader.GetContext().GetColorModel() == ColorModel.Direct) {
            record.SetColors(new System.Drawing.Color[pixelCount]);
            if (record.GetCompression() == CompressionKind.RunLength) {
                // Each run is a repeat count followed by one color. remaining counts the pixels
                // left in the current row, and rowBytes counts the bytes consumed by that row.
                int index = 0;
                int remaining = record.GetWidth();
                int rowBytes = 0;
                while (index < pixelCount) {
                    VariableLengthValue run = reader.ReadHeadTable();
                    ChannelColorReader colorReader = new ChannelColorReader(reader.GetBuffer(), reader.GetContext(), record.GetBitsPerPixel());
                    int runLength = run.GetValue();
                    System.Drawing.Color color = colorReader.GetColor();
                    remaining -= runLength;
                    rowBytes += run.GetLength();
                    rowBytes += colorReader.GetLength();
                    // Stops at the array end, so a final run longer than the pixels left is cut
                    // short instead of overflowing.
                    for (int i = 0; i < runLength; i++) {
                        if (index >= record.GetColors().Length) {
                            break;
                        }
                        record.GetColors()[index++] = color;
                    }
                    // When a row ends exactly and its byte count is odd, one pad byte is read. For
                    // example, a 4-pixel row made of a single run with a 1-byte count and a 2-byte
                    // color consumes 3 bytes, so 1 pad byte follows.
                    if (remaining == 0) {
                        if (rowBytes % 2 == 1) {
                            BinaryDataReader2.ReadByte(reader.GetBuffer());
                        }
                        remaining = record.GetWidth();
                        rowBytes = 0;
                    }
                }
                while (!reader.IsAtEnd()) {
                    reader.ReadByte();
                }
            } else if (record.GetCompression() == CompressionKind.Raw) {
                // Each row is padded to whole 16-bit words. For example, width 10 at 24 bits is
                // 240 bits, so 1 + 239/16 = 15 words, or 30 bytes per row, and 60 bytes for height
                // 2.
                int skip = 2 * record.GetHeight() * (1 + (record.GetBitsPerPixel() * record.GetWidth() - 1) / 16);
                // Subtracts the bytes already buffered. A positive shortfall is copied into the
                // buffer, and a zero or negative result seeks the source back by that many bytes.
                skip = (int)(skip - (reader.GetBuffer().Length - reader.GetBuffer().Position));
                if (skip > 0) {
                    reader.CopyBytes(skip);
                } else {
                    reader.GetSource().Seek(skip, System.IO.SeekOrigin.Current);
                }
                int index = 0;
                while (index < pixelCount) {
                    record.GetColors()[index++] = reader.ReadNameTable().GetColor();
                }
                while (!reader.IsAtEnd()) {
                    reader.ReadByte();
                }
            }
        } else if (reader.GetContext().GetColorModel() == ColorModel.Indexed) {
            record.SetIndices(new int[pixelCount]);
            if (record.GetCompression() == CompressionKind.RunLength) {
                int index = 0;
                int remaining = record.GetWidth();
                int rowBytes = 0;
                // Packed indices below 8 bits do not report a byte length. Instead, each change in
                // the bit reader's position is counted as one more byte for the padding test.
                int lastPosition = 0;
                while (index < pixelCount) {
                    VariableLengthValue run = reader.ReadHeadTable();
                    int value;
                    if (record.GetBitsPerPixel() < 8) {
                        value = bits.ReadBits(record.GetBitsPerPixel());
                        if (lastPosition != bits.GetPosition()) {
                            lastPosition = bits.GetPosition();
                            rowBytes++;
                        }
                    } else {
                        PixelIndexReader indexReader = new PixelIndexReader(reader.GetBuffer(), reader.GetContext(), record.GetBitsPerPixel());
                        value = indexReader.GetIndex();
                        rowBytes += indexReader.GetLength();
                    }
                    int runLength = run.GetValue();
                    remaining -= runLength;
                    rowBytes += run.GetLength();
                    for (int i = 0; i < runLength; i++) {
                        if (index >= record.indices.Length) {
                            break;
                        }
                        record.indices[index++] = value;
                    }
                    if (remaining == 0) {
                        if (rowBytes % 2 == 1) {
                            BinaryDataReader2.ReadByte(reader.GetBuffer());
                        }
                        remaining = record.GetWidth();
                        rowBytes = 0;
                    }
                }
                while (!reader.IsAtEnd()) {
                    reader.ReadByte();
                }
            } else if (record.GetCompression() == CompressionKind.Raw) {
                int skip = 2 * record.GetHeight() * (1 + (record.GetBitsPerPixel() * record.GetWidth() - 1) / 16);
                skip = (int)(skip - (reader.GetBuffer().Length - reader.GetBuffer().Position));
                if (skip > 0) {
                    reader.CopyBytes(skip);
                } else {
                    reader.GetSource().Seek(skip, System.IO.SeekOrigin.Current);
                }
                int index = 0;
                // Raw indices are read back to back, with no run counts and no row padding checks
                // inside the loop.
                while (index < pixelCount) {
                    int value;
                    if (record.GetBitsPerPixel() < 8) {
                        value = bits.ReadBits(record.GetBitsPerPixel());
                    } else {
                        value = new PixelIndexReader(reader.GetBuffer(), reader.GetContext(), record.GetBitsPerPixel()).GetIndex();
                    }
                    record.indices[index++] = value;
                }
                while (!reader.IsAtEnd()) {
                    reader.ReadByte();
                }
            }
        }
        return record;
    }
    public System.Drawing.PointF GetFirstPoint() {
        return firstPoint;
    }
    public void SetFirstPoint(System.Drawing.PointF point) {
        firstPoint = point;
    }
    public System.Drawing.PointF GetSecondPoint() {
        return secondPoint;
    }
    public void SetSecondPoint(System.Drawing.PointF point) {
        secondPoint = point;
    }
    public System.Drawing.PointF GetThirdPoint() {
        return thirdPoint;
    }
    public void SetThirdPoint(System.Drawing.PointF point) {
        thirdPoint = point;
    }
    public int GetWidth() {
        return width;
    }
    public void SetWidth(int newWidth) {
        width = newWidth;
    }
    public int GetHeight() {
        return height;
    }
    public void SetHeight(int newHeight) {
        height = newHeight;
    }
    public int GetBitsPerPixel() {
        return bitsPerPixel;
    }
    public void SetBitsPerPixel(int newBitsPerPixel) {
        bitsPerPixel = newBitsPerPixel;
    }
    public CompressionKind GetCompression() {
        return compression;
    }
    public void SetCompression(CompressionKind newCompression) {
        compression = newCompression;
    }
    public System.Drawing.Color[] GetColors() {
        return colors;
    }
    public void SetColors(System.Drawing.Color[] newColors) {
        colors = newColors;
    }
    public int[] GetIndices() {
        return indices;
    }
    public void SetIndices(int[] newIndices) {
        indices = newIndices;
    }
}
