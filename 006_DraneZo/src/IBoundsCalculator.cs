/// <summary>
/// Reports a length and computes left, top, right and bottom edges from seven integers and a values
/// array, as floats or as ints.
/// </summary>
internal interface IBoundsCalculator
{
    int GetLength();

    void ComputeBounds(int first, int second, int third, int fourth, int fifth, int sixth, int seventh, int[] values, out float left, out float top, out float right, out float bottom);

    void ComputeBounds(int first, int second, int third, int fourth, int fifth, int sixth, int seventh, int[] values, out int left, out int top, out int right, out int bottom);
}
