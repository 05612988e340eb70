/*
 * Maps an input through a power curve onto one or more output ranges. Each output is lower plus t
 * raised to the exponent, times (upper minus lower), where t is the input after ClampToLower. Each
 * result then passes through ClampToUpper. Bounds and exponent are read from the owner on first
 * use and cached, and missing bound entries default to the range 0 to 1.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

internal sealed class PowerScaleMapper : BoundedParameterBase
{
  /// <summary>
  /// These stay null until first read, after which the cached arrays are reused.
  /// </summary>
  private double[] lowerBounds;
  private double[] upperBounds;
  private double exponent;
  /// <summary>
  /// Loading is tracked apart from the value, since any double, zero included, may be a loaded
  /// exponent.
  /// </summary>
  private bool exponentLoaded;

  [SpecialName]
  public override FunctionSplitKind GetDescriptor() => FunctionSplitKind.Exponential;

  public override double[] __n827b1a57beed31a61b0cc4d3(double[] a)
  {
    double a1 = ClampToLower(a[0], 0);
    // Output length follows the lower-bound array. With bounds [0,10] and [1,20], exponent 2 and
    // input 0.5, the outputs are 0.25 and 12.5 before ClampToUpper.
    double[] numArray = new double[this.LowerBounds2().Length];
    for (int index = 0; index < this.LowerBounds2().Length; ++index)
    {
      double a2 = this.LowerBounds2()[index] + Math.Pow(a1, this.Exponent()) * (this.UpperBounds2()[index] - this.LowerBounds2()[index]);
      numArray[index] = ClampToUpper(a2, index);
    }
    return numArray;
  }

  /// <summary>
  /// The scalar form uses only the first range.
  /// </summary>
  public override double __n827b1a57beed31a61b0cc4d3(double a)
  {
    double a1 = ClampToLower(a, 0);
    double a2 = this.LowerBounds2()[0] + Math.Pow(a1, this.Exponent()) * (this.UpperBounds2()[0] - this.LowerBounds2()[0]);
    return ClampToUpper(a2, 0);
  }

  public double[] LowerBounds2()
  {
    if (this.lowerBounds == null)
    {
      if (this.GetOwner().__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1580232542)))
      {
        IMutableNodeList list = this.GetOwner().__nae9f593968630850d909212d(StringDecoder2.GetString(1580232542)).GetSdl();
        if (list != null)
        {
          int index = 0;
          // The array is sized by the list count but filled only from items that have a value, so
          // any skipped items leave trailing zeros.
          this.lowerBounds = new double[list.GetCount()];
          foreach (IStreamObject item in list)
          {
            if (item.HasSm())
              this.lowerBounds[index++] = item.GetSm().__n8549ee6e18d3331b8a3c17ba();
          }
        }
      }
      // Falls back to [0] when the owner lacks the key or its list is null.
      if (this.lowerBounds == null)
      {
        this.lowerBounds = new double[1];
        this.lowerBounds[0] = 0.0;
      }
    }
    return this.lowerBounds;
  }

  public double[] UpperBounds2()
  {
    if (this.upperBounds == null)
    {
      if (this.GetOwner().__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1580474102)))
      {
        IMutableNodeList list = this.GetOwner().__nae9f593968630850d909212d(StringDecoder2.GetString(1580474102)).GetSdl();
        if (list != null)
        {
          int index = 0;
          this.upperBounds = new double[list.GetCount()];
          foreach (IStreamObject item in list)
          {
            if (item.HasSm())
              this.upperBounds[index++] = item.GetSm().__n8549ee6e18d3331b8a3c17ba();
          }
        }
      }
      // The upper default of 1 pairs with the lower default of 0 to give the unit range.
      if (this.upperBounds == null)
      {
        this.upperBounds = new double[1];
        this.upperBounds[0] = 1.0;
      }
    }
    return this.upperBounds;
  }

  public double Exponent()
  {
    if (!this.exponentLoaded)
    {
      // Unlike the bounds, this value gets no presence check or default and is read directly on
      // first call.
      this.exponent = this.GetOwner().__nae9f593968630850d909212d(StringDecoder2.GetString(1580565994)).GetSm().__n8549ee6e18d3331b8a3c17ba();
      this.exponentLoaded = true;
    }
    return this.exponent;
  }
}
