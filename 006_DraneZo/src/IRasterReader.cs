/// <summary>
/// Reports a depth and computes bounds from dimensions, a region and an int array, with float or
/// int outputs.
/// </summary>
internal interface IRasterReader
{
    int GetDepth();

    void ReadBounds(int d, int width, int height, int x, int y, int w, int h, int[] g, out float xOut, out float yOut, out float wOut, out float hOut);

    void ReadBounds(int d, int width, int height, int x, int y, int w, int h, int[] g, out int xOut, out int yOut, out int wOut, out int hOut);
}
