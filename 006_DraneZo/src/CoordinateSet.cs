/// <summary>
/// Reads one record from a ReaderStream whose layout depends on the version that the stream's
/// context reports. One layout gives two three-element integer arrays, each taken from a separate
/// table read. The other gives three doubles read in sequence from the stream's buffer. Getters
/// expose both shapes, but only the shape that matches the version is filled in.
/// </summary>
internal sealed class CoordinateSet : Pair6
{
    private double valueA;
    private double valueB;
    private double valueC;
    private int[] firstArray;
    private int[] secondArray;

    public int[] FirstArray()
    {
        return this.firstArray;
    }

    public int[] SecondArray()
    {
        return this.secondArray;
    }

    public double ValueA()
    {
        return this.valueA;
    }

    public double ValueB()
    {
        return this.valueB;
    }

    public double ValueC()
    {
        return this.valueC;
    }

    public static CoordinateSet Read(ReaderStream reader)
    {
        CoordinateSet result = new CoordinateSet();
        // For Version1 or Version4, each CreateTableReader call yields a new image, and its first
        // three channels make one array. Each array goes to the context as soon as it is built,
        // the first through clia and the second through clic.
        if (phm.Version1 == reader.GetContext().clid() || phm.Version4 == reader.GetContext().clid())
        {
            ColorImage image = reader.CreateTableReader();
            result.firstArray = new int[3]
            {
                image.GetChannels()[0].dccr(),
                image.GetChannels()[1].dccr(),
                image.GetChannels()[2].dccr()
            };
            reader.GetContext().clia(result.FirstArray());
            image = reader.CreateTableReader();
            result.secondArray = new int[3]
            {
                image.GetChannels()[0].dccr(),
                image.GetChannels()[1].dccr(),
                image.GetChannels()[2].dccr()
            };
            reader.GetContext().clic(result.SecondArray());
        }
        else if (phm.Version2 == reader.GetContext().clid() || phm.Version3 == reader.GetContext().clid() || phm.Version5 == reader.GetContext().clid())
        {
            // The fields are filled in the order A, B, C, each by a new DoubleValueReader over the
            // same buffer and context, so this call order decides which value each field receives.
            result.valueA = new DoubleValueReader(reader.GetBuffer(), reader.GetContext()).GetValue();
            result.valueB = new DoubleValueReader(reader.GetBuffer(), reader.GetContext()).GetValue();
            result.valueC = new DoubleValueReader(reader.GetBuffer(), reader.GetContext()).GetValue();
        }

        // For any other version nothing is read: both arrays stay null and all three doubles stay
        // 0.
        return result;
    }
}
