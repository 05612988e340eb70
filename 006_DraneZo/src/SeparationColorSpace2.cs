/*
 * Wraps a PDF Separation color space array [/Separation, colorant name, alternate space, tint
 * transform] and converts single tint values into the alternate space. The constructor checks that
 * there are exactly four elements and that the first is the Separation name. The alternate space
 * and the tint function are built on first request and kept. Convert runs a tint through the
 * function and then through the alternate space, and memoizes results in a cache. ConvertBatch
 * repeats this for each value.
 */
using System;

internal sealed class SeparationColorSpace2 : ColorConverterBase, IDescriptorSource
{
  private readonly IMutableNodeList array;
  private IImageProcessor alternateSpace;
  private IDoubleSeries tintTransform;
  private ResultCache2 cache;

  public SeparationColorSpace2(IMutableNodeList cs)
  {
    if (cs == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581161655));
    if (cs.GetCount() != 4)
      throw new ArgumentException();
    if (cs[0].GetYuv() == null || cs[0].GetYuv().GetValue() != PdfUtility.ColorSpaceName(ColorSpaceKind.Separation))
      throw new ArgumentException();
    this.array = cs;
  }

  public SeparationColorSpace2(IMutableNodeList cs, INamedValue strategy)
    : this(cs)
  {
    this.lookupTable = strategy;
  }

  public IImageProcessor GetDescriptor()
  {
    if (this.alternateSpace == null)
    {
      // Slot 2 may be a name, which is resolved to a built-in space kind, or an array, which is
      // parsed into a full color space; if it is neither, the field stays null and is tried again
      // on the next call.
      IStreamObject p0 = this.array[2];
      if (p0.GetYuv() != null)
      {
        ColorSpaceKind kind = PdfUtility.ResolveColorSpace(p0.GetYuv());
        if (kind != ColorSpaceKind.Unknown)
          this.alternateSpace = PdfObjectFactory.CreateColorSpaceByKind(kind);
        else
          throw new InvalidOperationException(StringDecoder2.GetString(1581161499));
      }
      else if (p0.GetSdl() != null)
        this.alternateSpace = PdfObjectFactory.CreateColorSpaceFromArray(p0.GetSdl(), null);
    }
    return this.alternateSpace;
  }

  public IDoubleSeries GetTintTransform()
  {
    if (this.tintTransform == null)
    {
      IChannelState p0 = this.array[3].GetWav();
      // When slot 3 is not already a dictionary, it is wrapped in a new dictionary that takes a
      // fresh object number, so CreateFunction always receives a dictionary.
      if (p0 == null)
        p0 = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext) this.array, this.array.GetOwner().GetNextObjectNumber(), 0, this.array[3]);
      this.tintTransform = PdfObjectFactory.CreateFunction(p0);
    }
    return this.tintTransform;
  }

  public INamedValue GetColorantName() => this.array[1].GetYuv();

  public override double[] Convert(double[] value, double[] result)
  {
    if (this.cache == null)
      this.cache = new ResultCache2();
    // On a miss, the input is evaluated by the tint transform, then converted by the alternate
    // space, and the output is saved under that input.
    if (!this.cache.TryLookup(value, result))
    {
      double[] z = this.GetTintTransform().Evaluate(value);
      result = this.GetDescriptor().Convert(z, result);
      this.cache.Save(value, result);
    }
    return result;
  }

  /// <summary>
  /// Each input value yields three outputs, so rgb needs at least 3 * count entries; for example,
  /// count 2 writes rgb[0] through rgb[5].
  /// </summary>
  public override double[] ConvertBatch(double[] values, double[] rgb, int count)
  {
    double[] sourceArray = this.scalarBuffer;
    double[] destinationArray = this.tripleBuffer;
    int num = 0;
    for (int index = 0; index < count; ++index)
    {
      sourceArray[0] = values[index];
      // The shared buffers are reused for every value, and destinationArray is replaced by
      // whatever Convert returns.
      destinationArray = this.Convert(sourceArray, destinationArray);
      rgb[num++] = destinationArray[0];
      rgb[num++] = destinationArray[1];
      rgb[num++] = destinationArray[2];
    }
    return rgb;
  }

  public override ColorSpaceKind2 GetHeader() => ColorSpaceKind2.Separation;

  public override ColorSpaceKind GetFilter() => ColorSpaceKind.Separation;

  public override int GetBitsPerComponent() => 1;

  public override IDataSource2 GetDecodeParms() => new SeparationColorSpace(1.0);

  public override IStreamObject GetResources() => this.array;

  protected override bool IsValidInput(double[] value)
  {
    if (!base.IsValidInput(value))
      return false;
    // Only the first component is range-checked: a tint outside 0.0 to 1.0, such as 1.2, is
    // rejected.
    if (value[0] < 0.0 || value[0] > 1.0)
      return false;
    return true;
  }
}
