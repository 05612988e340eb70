/// <summary>
/// Builds cost tables from a pixel histogram and prices colors against them. Build fills the main
/// table and the hue, value, saturation and chroma tables through ComputeCosts, and the cost
/// getters read those tables by decoded index or fixed offset. RelaxEdge and RelaxEdgeWide add a
/// cached-entry cost or a per-byte literal cost to the incoming error, then lower thresh and set
/// dir to 1 when the result beats the stored threshold.
/// </summary>
internal sealed class SampleTable
{
double[] costs;
double[] hueCosts = new double[0x100];
double[] saturationCosts = new double[0x100];
double[] chromaCosts = new double[0x28];
double[] valueCosts = new double[0x100];
int position = 0;
public SampleTable(long length)
{
SetTable(new double[length]);

}
#region internal methods

internal double[] GetTable()
{
return costs;
}

void SetTable(double[] val)
{
costs = val;
}

internal int GetPosition()
{
return position;
}

internal void SetPosition(int val)
{
position = val;
}
/// <summary>
/// color is read before gcor runs, so the cost uses the original value; cached costs are weighted
/// by 0.68 and literal costs by 0.82.
/// </summary>
public void RelaxEdge(int[] s, ContextModel input, ValueTable2 palette, int colorIndex, bool isRGB, bool quant, double xError, float[] thresh, short[] dir)
{
double xError0 = xError;
int color = s[colorIndex];
if (!isRGB)
input.gcor(s, colorIndex);
if (quant && palette.ceaw(color))
{
int pos = (int)palette.ceay(color);
xError0 += GetCachedCost(pos) * 0.68;
}
else
{
if (quant)
palette.ceaz(color);
xError0 += GetLiteralCost(color) * 0.82;
}
if (thresh[colorIndex] > xError0)
{
thresh[colorIndex] = (float)xError0;
dir[colorIndex] = 1;
}
}
public void RelaxEdgeWide(IIndexedValues s, ContextModel input, ValueTable2 palette, int colorIndex, bool isRGB, bool quant, double xError, IIndexedFloatList thresh, IShortIndexer dir)
{
double xError0 = xError;
int color = s[colorIndex];
if (!isRGB)
input.gcos(s, colorIndex);
if (quant && palette.ceaw(color))
{
int pos = (int)palette.ceay(color);
xError0 += GetCachedCost(pos) * 0.68;
}
else
{
if (quant)
palette.ceaz(color);
xError0 += GetLiteralCost(color) * 0.82;
}
if (thresh[colorIndex] > xError0)
{
thresh[colorIndex] = (float)xError0;
dir[colorIndex] = (short)1;
}
}
public bool Build(int width, ChunkedWriter pixels)
{
ColorHistogram pixelValues = new ColorHistogram(width);
pixelValues.Build(pixels, width);
ComputeCosts(ColorHistogram.CountSlots(pixelValues.get_Level()), pixelValues.get_LumaCounts(), this.GetTable());
ComputeCosts(256, pixelValues.get_ValueCounts(), this.valueCosts);
ComputeCosts(256, pixelValues.get_SatCounts(), this.saturationCosts);
ComputeCosts(256, pixelValues.get_HueCounts(), this.hueCosts);
ComputeCosts(40, pixelValues.get_ChromaCounts(), this.chromaCosts);
return true;
}
public double GetSmallCost(int p)
{
int index, sub4;
BitPairTables.DecodeIndex(p, out index, out sub4);
return chromaCosts[index] + sub4;
}
public double GetCost(int p)
{
int index, sub4;
BitPairTables.DecodeIndex(p, out index, out sub4);
return GetTable()[256 + index] + sub4;
}
#endregion

#region Private methods
/// <summary>
/// With one or no nonzero counts among the first osize entries, root is passed to MathHelpers.Fill
/// with 0.0; otherwise each entry becomes efau(total) minus efau of its own count.
/// </summary>
void ComputeCosts(int osize, long[] counts, double[] root)
{
long total = 0L;
int nonZeroCount = 0;
int i = 0;
for (; i < osize; i++)
{
total += counts[i];
if (counts[i] > 0L)
nonZeroCount++;
}
if (nonZeroCount <= 1)
{
MathHelpers.Fill(root, 0.0);
return;
}
double baseCost = Metrics2.efau(total);
i = 0;
for (; i < osize; i++)
{
root[i] = baseCost - Metrics2.efau(counts[i]);
}
}
double GetCachedCost(int index)
{
// Cached positions start at 280 (0x118) in the main table, past the 256 + index area that GetCost
// reads.
int location = 0x118 + index;
return this.GetTable()[location];
}
double GetLiteralCost(int color)
{
// Each byte of color selects one table: for 0x11223344 that is hue 0x11, value 0x22, main 0x33 and
// saturation 0x44.
double result = hueCosts[(byte)(color >> 24)]
+ valueCosts[color >> 16 & 0xff]
+ GetTable()[color >> 8 & 0xff]
+ saturationCosts[color & 0xff];
return result;
}
#endregion
}
