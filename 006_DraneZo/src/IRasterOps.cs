/// <summary>
/// Counts items and measures a rectangle of int data given stride, channel and mode; the two
/// Measure overloads take identical inputs and differ only in float or int out bounds, chosen by
/// the variables the caller passes.
/// </summary>
internal interface IRasterOps
{
    int GetCount();

    void Measure(int x, int y, int width, int height, int stride, int channel, int mode, int[] data, out float left, out float top, out float right, out float bottom);

    void Measure(int x, int y, int width, int height, int stride, int channel, int mode, int[] data, out int left, out int top, out int right, out int bottom);
}
