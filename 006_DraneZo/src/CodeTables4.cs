/// <summary>
/// Holds a bundle of integer, double and array values with no logic of its own, and every field is
/// reached only through its paired getter and setter. The constructor preallocates every array:
/// three ints for leftCodes, two each for lengthCodes and bitLengths, five doubles for weights, a
/// jagged matrix of three rows of four, and four ints each for rowCodes, columnCodes and
/// scratchCodes. The scalars start at zero. Getters hand back the stored array itself and setters
/// replace the reference, so callers share the same arrays and change them in place.
/// </summary>
internal sealed class CodeTables4
{
    private int modeIndex;
    private int[] leftCodes;
    private int rightCodes;
    private int pairCount;
    private int[] lengthCodes;
    private int matchLength;
    private int matchDistance;
    private int literalCount;
    private int distanceCount;
    private int codeCount;
    private int bitCount;
    private int[] bitLengths;
    private int phase;
    private double[] weights;
    private int[][] matrix;
    private int[] rowCodes;
    private int[] columnCodes;
    private int[] scratchCodes;
    private int checksum;

    public CodeTables4()
    {
        SetLeftCodes(new int[3]);
        SetLengthCodes(new int[2]);
        SetBitLengths(new int[2]);
        SetWeights(new double[5]);
        SetMatrix(new int[3][]);
        for (int i = 0; i < 3; i++)
        {
            GetMatrix()[i] = new int[4];
        }
        SetRowCodes(new int[4]);
        SetColumnCodes(new int[4]);
        SetScratchCodes(new int[4]);
    }

    internal int GetModeIndex()
    {
        return modeIndex;
    }

    internal void SetModeIndex(int value)
    {
        modeIndex = value;
    }

    internal int[] GetLeftCodes()
    {
        return leftCodes;
    }

    internal void SetLeftCodes(int[] value)
    {
        leftCodes = value;
    }

    internal int GetRightCodes()
    {
        return rightCodes;
    }

    internal void SetRightCodes(int value)
    {
        rightCodes = value;
    }

    internal int GetPairCount()
    {
        return pairCount;
    }

    internal void SetPairCount(int value)
    {
        pairCount = value;
    }

    internal int[] GetLengthCodes()
    {
        return lengthCodes;
    }

    internal void SetLengthCodes(int[] value)
    {
        lengthCodes = value;
    }

    internal int GetMatchLength()
    {
        return matchLength;
    }

    internal void SetMatchLength(int value)
    {
        matchLength = value;
    }

    internal int GetMatchDistance()
    {
        return matchDistance;
    }

    internal void SetMatchDistance(int value)
    {
        matchDistance = value;
    }

    internal int GetLiteralCount()
    {
        return literalCount;
    }

    internal void SetLiteralCount(int value)
    {
        literalCount = value;
    }

    internal int GetDistanceCount()
    {
        return distanceCount;
    }

    internal void SetDistanceCount(int value)
    {
        distanceCount = value;
    }

    internal int GetCodeCount()
    {
        return codeCount;
    }

    internal void SetCodeCount(int value)
    {
        codeCount = value;
    }

    internal int GetBitCount()
    {
        return bitCount;
    }

    internal void SetBitCount(int value)
    {
        bitCount = value;
    }

    internal int[] GetBitLengths()
    {
        return bitLengths;
    }

    internal void SetBitLengths(int[] value)
    {
        bitLengths = value;
    }

    internal int GetPhase()
    {
        return phase;
    }

    internal void SetPhase(int value)
    {
        phase = value;
    }

    internal double[] GetWeights()
    {
        return weights;
    }

    internal void SetWeights(double[] value)
    {
        weights = value;
    }

    internal int[][] GetMatrix()
    {
        return matrix;
    }

    internal void SetMatrix(int[][] value)
    {
        matrix = value;
    }

    internal int[] GetRowCodes()
    {
        return rowCodes;
    }

    internal void SetRowCodes(int[] value)
    {
        rowCodes = value;
    }

    internal int[] GetColumnCodes()
    {
        return columnCodes;
    }

    internal void SetColumnCodes(int[] value)
    {
        columnCodes = value;
    }

    internal int[] GetScratchCodes()
    {
        return scratchCodes;
    }

    internal void SetScratchCodes(int[] value)
    {
        scratchCodes = value;
    }

    internal int GetChecksum()
    {
        return checksum;
    }

    internal void SetChecksum(int value)
    {
        checksum = value;
    }
}
