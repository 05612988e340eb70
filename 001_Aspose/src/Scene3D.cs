/*
 * Holds a shape's 3D formatting: two optional bevels, a preset material, a fill color and a second
 * color, width, height and thickness in whole EMU, and a child list. Bevels stay null until a
 * GetOrCreate method builds them. The color getters wrap the stored CellColor2 in a new
 * CellsColor, or wrap a black RGB color when none is set. CopyFrom and IsEquivalentTo walk the
 * same fields in the same order, so any field added to one belongs in the other.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class Scene3D
{
  [FieldFlagAttribute]
  private object parent;
  
  [FieldFlagAttribute]
  internal Workbook OwnerWorkbook;
  internal string ReferenceName;
  private Bevel primaryBevel;
  private Bevel secondaryBevel;
  private PresetMaterialType material;
  internal CellColor2 FillColorValue;
  internal CellColor2 SecondColorValue;
  internal int WidthEmu;
  internal int HeightEmu;
  private ArrayList children;
  internal int ThicknessEmu;
  
  /// <summary>
  /// The material starts as WarmMatte rather than the enum's default, so an untouched instance
  /// compares as WarmMatte.
  /// </summary>
  internal Scene3D(Workbook workbook, object owner)
  {
    OwnerWorkbook = workbook;
    this.parent = owner;
    material = PresetMaterialType.WarmMatte;
  }
  
  internal Bevel GetPrimaryBevel()
  {
    return primaryBevel;
  }
  
  /// <summary>
  /// Lazily creates the bevel on the first call and returns that same instance afterwards, whereas
  /// GetPrimaryBevel returns null until this has run.
  /// </summary>
  public Bevel GetOrCreatePrimaryBevel()
  {
    if (primaryBevel == null)
    {
      primaryBevel = new Bevel();
    }
    return primaryBevel;
  }
  
  internal Bevel GetSecondaryBevel()
  {
    return secondaryBevel;
  }
  
  internal Bevel GetOrCreateSecondaryBevel()
  {
    if (secondaryBevel == null)
    {
      secondaryBevel = new Bevel();
    }
    return secondaryBevel;
  }
  
  public PresetMaterialType GetMaterial()
  {
    return material;
  }
  
  public void SetMaterial(PresetMaterialType value)
  {
    material = value;
  }
  
  /// <summary>
  /// When no color is set, a new black RGB color is built on each call and FillColorValue stays
  /// null, so editing the returned object does not change this instance.
  /// </summary>
  internal CellsColor GetFillColor()
  {
    if (FillColorValue == null) {
      return new CellsColor(OwnerWorkbook, new CellColor2(false, ColorType.RGB, Color.Black.ToArgb()));
    }
    return new CellsColor(OwnerWorkbook, FillColorValue);
  }
  
  internal void SetFillColor(CellsColor value)
  {
    FillColorValue = value.InnerColor;
  }
  
  internal CellsColor GetSecondColor()
  {
    if (SecondColorValue == null)
    {
      CellsColor defaultColor = new CellsColor(OwnerWorkbook, new CellColor2(false, ColorType.RGB, Color.Black.ToArgb()));
      return defaultColor;
    }
    return new CellsColor(OwnerWorkbook, SecondColorValue);
  }
  
  internal void SetSecondColor(CellsColor value)
  {
    SecondColorValue = value.InnerColor;
  }
  
  public double GetWidth()
  {
    return WidthEmu / UnitConverter3.EmuPerPoint;
  }
  
  public void SetWidth(double value)
  {
    // The cast truncates toward zero, so if value times EmuPerPoint is 12700.9, WidthEmu becomes
    // 12700 and GetWidth no longer returns exactly the value set.
    WidthEmu = (int)(value * UnitConverter3.EmuPerPoint);
  }
  
  public double GetHeight()
  {
    return HeightEmu / UnitConverter3.EmuPerPoint;
  }
  
  public void SetHeight(double value)
  {
    HeightEmu = (int)(value * UnitConverter3.EmuPerPoint);
  }
  
  internal ArrayList GetChildren()
  {
    return children;
  }
  
  internal void SetChildren(ArrayList value)
  {
    children = value;
  }
  
  internal double GetThickness()
  {
    return ThicknessEmu / UnitConverter3.EmuPerPoint;
  }
  
  internal void SetThickness(double value)
  {
    ThicknessEmu = (int)(value * UnitConverter3.EmuPerPoint);
  }
  
  internal void CopyFrom(Scene3D other)
  {
    // When the source has a ReferenceName, only that name is copied and every other field here
    // keeps its current value.
    this.ReferenceName = other.ReferenceName;
    if (this.ReferenceName == null)
    {
      this.ThicknessEmu = other.ThicknessEmu;
      // Source fields that are null leave the matching fields here untouched rather than clearing
      // them; this holds for the child list, both colors and both bevels.
      if (other.children != null)
      {
        // The list is new, but AddRange adds the same element references, so both instances share
        // the child objects.
        this.children = new ArrayList();
        this.children.AddRange(other.children);
      }
      this.WidthEmu = other.WidthEmu;
      this.HeightEmu = other.HeightEmu;
      if (other.FillColorValue != null)
      {
        this.FillColorValue = new CellColor2(true);
        this.FillColorValue.CopyFields(other.FillColorValue);
      }
      if (other.SecondColorValue != null)
      {
        this.SecondColorValue = new CellColor2(true);
        this.SecondColorValue.CopyFields(other.SecondColorValue);
      }
      material = other.material;
      if (other.secondaryBevel != null)
      {
        this.secondaryBevel = new Bevel();
        this.secondaryBevel.CopyFrom(other.secondaryBevel);
      }
      if (other.primaryBevel != null)
      {
        this.primaryBevel = new Bevel();
        this.primaryBevel.CopyFrom(other.primaryBevel);
      }
    }
  }
  
  /// <summary>
  /// Returns false at the first differing field and throws if other is null. ReferenceName is not
  /// compared. A field that is null on one side only is unequal, while null on both sides is equal.
  /// </summary>
  internal bool IsEquivalentTo(Scene3D other)
  {
    if (ThicknessEmu != other.ThicknessEmu)
    {
      return false;
    }
    if ((children != null) || (other.children != null)) {
      if ((children != null) && (other.children != null))
      {
        // Child lists are compared by Count alone, so two lists of three different elements still
        // match.
        if (children.Count != other.children.Count)
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    if (WidthEmu != other.WidthEmu)
    {
      return false;
    }
    if (HeightEmu != other.HeightEmu)
    {
      return false;
    }
    if ((FillColorValue != null) || (other.FillColorValue != null)) {
      if ((FillColorValue != null) && (other.FillColorValue != null))
      {
        if (!FillColorValue.IsEqualTo(other.FillColorValue))
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    if ((SecondColorValue != null) || (other.SecondColorValue != null)) {
      if ((SecondColorValue != null) && (other.SecondColorValue != null))
      {
        if (!SecondColorValue.IsEqualTo(other.SecondColorValue))
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    if (material != other.material)
    {
      return false;
    }
    // Bevels are compared through Bevel.IsEquivalentTo, not by reference, so two separately
    // created bevels with matching settings are equal.
    if ((secondaryBevel != null) || (other.secondaryBevel != null)) {
      if ((secondaryBevel != null) && (other.secondaryBevel != null))
      {
        if (!secondaryBevel.IsEquivalentTo(other.secondaryBevel))
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    if ((primaryBevel != null) || (other.primaryBevel != null)) {
      if ((primaryBevel != null) && (other.primaryBevel != null))
      {
        if (!primaryBevel.IsEquivalentTo(other.primaryBevel))
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    // Every compared field matched or was null on both sides.
    return true;
  }
}
