/// <summary>
/// Reports a count and computes a layout from seven integers and an array. The result is returned
/// as left, top, right and bottom edges, in either int or float form.
/// </summary>
internal interface ITextLayout
{
    int GetCount();
    void Layout(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int[] values, out int left, out int top, out int right, out int bottom);
    void Layout(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int[] values, out float left, out float top, out float right, out float bottom);

}
