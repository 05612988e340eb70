/// <summary>
/// Holds four integer bounds, the minimum and maximum X and Y, fixed at construction and read
/// through getter methods that satisfy IBounds. The values are stored exactly as passed, and no
/// method changes them afterwards.
/// </summary>
internal sealed class Margins4 : IBounds
{
    private readonly int minX;
    private readonly int minY;
    private readonly int maxX;
    private readonly int maxY;

    public Margins4(int minX, int minY, int maxX, int maxY) { this.minX = minX; this.minY = minY; this.maxX = maxX; this.maxY = maxY; }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetMinX() { Margins4 self = this; int result = self.minX; return result; }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetMinY() { Margins4 self = this; int result = self.minY; return result; }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetMaxX() { Margins4 self = this; int result = self.maxX; return result; }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetMaxY() { Margins4 self = this; int result = self.maxY; return result; }

}
