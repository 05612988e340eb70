/// <summary>
/// Walks each row in the inclusive range and reads its destination scanline. For every column whose
/// fourth pixel byte is nonzero, it finds the top layer, then blends and writes that pixel.
/// ProcessRow then receives whether any pixel in the row changed.
/// </summary>
internal sealed class ScanlineRenderer : LayerBlender
{
  public override void __n9ee795095abdee6b544e280b(int firstRow, int lastRow, int firstColumn, int lastColumn)
  {
    for (int row = firstRow; row <= lastRow; ++row)
    {
      byte[] destinationPixelData = LayerCompositor.ReadScanLine(this.LockedBitmap, this.ScanLine, row);
      bool rowChanged = false;
      for (int index = firstColumn; index <= lastColumn; ++index)
      {
        int num2 = index * 4;
        if (destinationPixelData[num2 + 3] != (byte) 0)
        {
          rowChanged = true;
          LayerCompositor.LockedLayer layer;
          bool isTop;
          this.FindTopLayer(index, row, out layer, out isTop);
          layer.SetCurrentRow(row);
          this.BlendRow(num2, layer, isTop, num2, destinationPixelData);
          this.WritePixel(num2, row);
        }
      }
      this.ProcessRow(rowChanged, row);
    }
  }
}
