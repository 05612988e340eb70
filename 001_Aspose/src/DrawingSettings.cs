/*
 * Holds five mutable integer drawing settings, each with a field default and a plain get/set pair,
 * and gives them value equality. AreEqual compares all five values, and GetHashCode mixes the same
 * five values, so equal instances hash alike. Default() returns one static instance built when the
 * type loads, so setters called on it change what every later Default() caller sees.
 */
using System;
using System.Diagnostics;

#nullable disable
internal sealed class DrawingSettings : IEquatable<DrawingSettings>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int alpha = 255;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int gapWidth = 12;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int scaleFactor = 96;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int sampleCount = 10;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int bitDepth = 4;

  public DrawingSettings()
  {
  }

  /// <summary>
  /// Built with the field defaults: alpha 255, gap width 12, scale factor 96, sample count 10 and
  /// bit depth 4.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly DrawingSettings defaultSettings = new DrawingSettings();

  public int GetAlpha() => this.alpha;

  public void SetAlpha(int value) => this.alpha = value;

  public int GetGapWidth() => this.gapWidth;

  public void SetGapWidth(int value) => this.gapWidth = value;

  public int GetScaleFactor() => this.scaleFactor;

  public void SetScaleFactor(int value) => this.scaleFactor = value;

  public int GetSampleCount() => this.sampleCount;

  public void SetSampleCount(int value) => this.sampleCount = value;

  public int GetBitDepth() => this.bitDepth;

  public void SetBitDepth(int value) => this.bitDepth = value;

  public static DrawingSettings Default() => defaultSettings;

  public override bool Equals(object obj) => AreEqual(this, obj as DrawingSettings);

  public bool Equals(DrawingSettings other) => AreEqual(this, other);

  public static bool AreEqual(DrawingSettings first, DrawingSettings second)
  {
    // The reference check comes first, so the same instance, or two nulls, count as equal without
    // reading any value.
    if ((object) first == (object) second)
      return true;
    // Exactly one null makes the pair unequal. Equals(object) also arrives here with null when obj
    // is not a DrawingSettings.
    if (first == null || second == null)
      return false;
    return first.GetAlpha() == second.GetAlpha() && first.GetGapWidth() == second.GetGapWidth() && first.GetScaleFactor() == second.GetScaleFactor() && first.GetSampleCount() == second.GetSampleCount() && first.GetBitDepth() == second.GetBitDepth();
  }

  public override int GetHashCode()
  {
    // Multiply-adds all five values in a fixed order. The values are mutable, so changing one
    // after an instance is used as a hash key changes its hash.
    return ((((-8832819 + this.GetAlpha().GetHashCode()) * -1521134295 + this.GetGapWidth().GetHashCode()) * -1521134295 + this.GetScaleFactor().GetHashCode()) * -1521134295 + this.GetSampleCount().GetHashCode()) * -1521134295 + this.GetBitDepth().GetHashCode();
  }
}
