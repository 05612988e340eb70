/// <summary>
/// Holds four corner values, the first as a bmw and the other three as CodecStream, built from four
/// separate values or from one four-element CodecStream, and written back out as a new CodecStream.
/// </summary>
internal sealed class BoundingBox
{
    private readonly bmw firstCorner;
    private readonly CodecStream secondCorner;
    private readonly CodecStream thirdCorner;
    private readonly CodecStream fourthCorner;

    public BoundingBox(bmw first, CodecStream second, CodecStream third, CodecStream fourth)
    {
        this.firstCorner = first;
        this.secondCorner = second;
        this.thirdCorner = third;
        this.fourthCorner = fourth;
    }

    public BoundingBox(CodecStream values)
    {
        // The array form must hold exactly four elements; any other count throws ila before any
        // field is set.
        if (values.bmzv() != 4L)
        {
            throw new ila(ResourceStrings.gjzz(1336242903));
        }

        this.firstCorner = new bmw(values[0]);
        this.secondCorner = new CodecStream(values[1]);
        this.thirdCorner = new CodecStream(values[2]);
        this.fourthCorner = new CodecStream(values[3]);
    }

    public bmw GetFirstCorner() => this.firstCorner;
    public CodecStream GetSecondCorner() => this.secondCorner;
    public CodecStream GetThirdCorner() => this.thirdCorner;
    public CodecStream GetFourthCorner() => this.fourthCorner;

    public CodecStream ToPdfArray()
    {
        CodecStream array = new CodecStream(48L);
        // Corners are appended in the same order the array constructor reads them, indexes 0 to 3.
        array.bnat(this.firstCorner);
        array.bnat(this.secondCorner);
        array.bnat(this.thirdCorner);
        array.bnat(this.fourthCorner);
        return array;
    }
}
