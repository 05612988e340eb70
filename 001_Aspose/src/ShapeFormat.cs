/*
 * Holds a drawing object's fill, line, 3-D and effect settings and creates each part only when it
 * is first requested. The Ensure methods build a missing part for this owner and workbook and
 * apply shape defaults to new fills and lines. The type getters report Automatic for a part that
 * does not exist, so reading a type never creates a part. The 3-D and effect parts can carry XML
 * that is parsed when SyncThreeDFormat or EnsureEffects is called, and the copy methods rebuild
 * parts from another instance.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;

internal sealed class ShapeFormat
{

    /// <summary>
    /// Null until EnsureFillFormat or a fill-type change needs it; a null fill reads as Automatic.
    /// </summary>
    internal FillFormat Fill;

    internal LineFormat Line;

    internal ThreeDFormat ThreeD;

    internal EffectList Effects;

    internal string Note;

    /// <summary>
    /// Passed to new fill and line formats, and supplies the color theme when the owner is not a
    /// chart.
    /// </summary>
    [FieldFlag]
    internal Workbook Workbook;

    //Indicates an object that contains this format.
    [FieldFlag]
    internal object Target;
    internal string Name;

    internal ShapeFormat(Workbook wbook, object owner)
    {
        this.Workbook = wbook;

        this.Target = owner;
    }

    /// <summary>
    /// A chart shape uses its chart's color theme; any other owner, or a chart whose theme is null,
    /// falls back to the workbook's theme.
    /// </summary>
    internal ColorTheme GetDataSource()
    {
        ColorTheme theTheme = null;

        if (this.Target is Shape)
        {
            Shape shape = (Shape)this.Target;
            if (shape.IsChart())
            {
                theTheme = ((Chart)shape.GetShapes().GetChart()).GetColorTheme();
            }
        }

        if (theTheme == null)
        {
            theTheme = this.Workbook.GetColorTheme();
        }

        return theTheme;
    }

    internal Aspose.Cells.Drawing.Fill GetFillInfo()
    {
        return null;
    }

    public FillFormat EnsureFillFormat()
    {
        if (this.Fill == null)
        {
            this.Fill = new FillFormat(this, this.Workbook);

            // Defaults from the owning shape are applied only when the fill is created, never to
            // an existing fill.
            if (this.Target is Shape)
                ArcMath.ApplyShapeDefaults((Shape)this.Target, this.Fill);
        }
        return this.Fill;
    }

    internal FillType GetFillType()
    {
        if (this.Fill == null)
        {
            return FillType.Automatic;
        }
        else
        {
            return this.Fill.FillType;
        }
    }

    internal void SetFillType(FillType value)
    {
        // Returning early when the type already matches means that setting Automatic on a format
        // with no fill does not create one.
        if (this.GetFillType() == value)
        {
            return;
        }

        this.EnsureFillFormat().FillType = value;
    }

    public LineFormat EnsureLineFormat()
    {
        if (this.Line == null)
        {
            this.Line = new LineFormat(this, this.Workbook);

            if (this.Target is Shape)
                ArcMath.ApplyShapeDefaults((Shape)this.Target, this.Line);
        }
        return this.Line;
    }

    internal FillType GetLineFillType()
    {
        if (this.Line == null)
        {
            return FillType.Automatic;
        }
        else
        {
            return this.Line.FillType;
        }
    }

    internal void SetLineFillType(FillType value)
    {
        if (this.GetLineFillType() == value)
        {
            return;
        }

        this.EnsureLineFormat().FillType = value;
    }

    internal ThreeDFormat EnsureThreeDFormat()
    {
        if (this.ThreeD == null)
        {
            this.ThreeD = new ThreeDFormat(this);
        }
        return this.ThreeD;
    }

    internal ThreeDFormat SyncThreeDFormat()
    {
        if (this.ThreeD == null)
        {
            this.ThreeD = new ThreeDFormat(this);
        }

        // Pending XML is loaded into the 3-D part first. A group then copies its perspective into
        // every child's 3-D part, which syncs each child in turn. A grouped shape with no
        // backdrop, camera or light rig of its own takes all three from its group when the group
        // has 3-D settings.
        if (this.ThreeD.PendingSceneXml != null || this.ThreeD.PendingShapeXml != null)
        {
            ShapeXmlReader.LoadThreeDParts(this.ThreeD);
            if (this.Target is Shape)
            {
                Shape sh = (Shape)this.Target;

                if (sh.IsGroup && sh.Group != null)
                {
                    foreach (Shape shape in sh.Group.GetShapes())
                    {
                        shape.GetShapeFormat().SyncThreeDFormat().Perspective = this.ThreeD.Perspective;
                    }
                }
                else if (sh.IsInGroup && this.ThreeD.BackdropNode == null && this.ThreeD.CameraNode == null && this.ThreeD.LightRigNode == null)
                {
                    ThreeDFormat tf = sh.Group.GetThreeDFormat();

                    if (tf != null)
                    {
                        this.ThreeD.BackdropNode = tf.BackdropNode;
                        this.ThreeD.CameraNode = tf.CameraNode;
                        this.ThreeD.LightRigNode = tf.LightRigNode;
                    }
                }
            }
        }

        return this.ThreeD;
    }

    public ShadowEffect GetShadow()
    {
        // Goes through EnsureEffects, so the list is created and any pending effect XML is parsed
        // first.
        return this.EnsureEffects().ApplyShadowEffect();
    }

    internal ReflectionEffect GetReflection()
    {
        return this.EnsureEffects().ApplyReflectionEffect();
    }

    internal EffectList EnsureEffects()
    {
        if (this.Effects == null)
        {
            this.Effects = new EffectList(this);
        }

        // Unparsed effect XML is read into the list here, so every effect getter that goes through
        // this method sees parsed values.
        if (this.Effects.PendingXml != null)
        {
            ShapeXmlReader.ParseEmbeddedEffects(this.Effects.PendingXml, this.Effects);
        }

        return this.Effects;
    }

    /// <summary>
    /// Copies only effects and 3-D settings, into new instances; when the source lacks one of these
    /// parts, this object's existing part is kept.
    /// </summary>
    internal void CopyFrom(ShapeFormat fmt, Aspose.Cells.CopyOptions options)
    {
        if (fmt.Effects != null)
        {
            this.Effects = new EffectList(this);
            this.Effects.CopyFrom(fmt.Effects, options);
        }
        if (fmt.ThreeD != null)
        {
            this.ThreeD = new ThreeDFormat(this);
            this.ThreeD.CopyFrom(fmt.ThreeD, options);
        }
    }

    internal void CloneFormatFrom(ShapeFormat fmt, Aspose.Cells.CopyOptions options)
    {
        this.CopyFrom(fmt, options);
        // The fill type is set first, so a fill exists whenever the source type differs. Fill
        // contents are then copied only when both sides have a fill, so if both read Automatic and
        // this format has none, the source's fill is not copied.
        this.SetFillType(fmt.GetFillType());
        if (fmt.Fill != null && this.Fill != null)
        {
            this.Fill.CopyFrom(fmt.Fill, options);
        }

        if (fmt.Line != null)
        {
            // The line is always replaced, by a fresh copy of the source line or by null when the
            // source has none, before its fill type is matched.
            this.Line = new LineFormat(this, this.Workbook);
            this.Line.CopyFrom(fmt.Line, options);
        }
        else
        {
            this.Line = null;
        }
        this.SetLineFillType(fmt.GetLineFillType());
        this.Note = fmt.Note;
    }


    /// <summary>
    /// Gets the glow effect of the shape.
    /// </summary>
    public GlowEffect GetGlow()
    {
        return this.EnsureEffects().ApplyGlowEffect();
    }

    /// <summary>
    /// Removes the glow effects of the shape.
    /// </summary>
    public void ClearGlow()
    {
        if (this.Effects != null)
        {
            this.Effects.SetGlow(null);
        }
    }

    /// <summary>
    /// Indicates whether a shape has glow applied.
    /// </summary>
    public bool HasGlow()
    {
        if (this.Effects != null && this.Effects.GetGlow() != null && this.Effects.GetGlow().IsVisible())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Indicates whether a shape has three-dimensional formatting applied.
    /// </summary>
    public bool HasThreeDEffect()
    {
        return this.ThreeD != null && this.ThreeD.IsThreeD();
    }

    /// <summary>
    /// Remove three-dimensional formatting.
    /// </summary>
    public void ResetThreeD()
    {
        this.ThreeD = null;
    }

    /// <summary>
    /// Gets the radius of the edge glow.
    /// </summary>
    public double GetEffectAmount()
    {
        // Returns 0 without creating an effect list.
        if (this.Effects == null)
            return 0;

        return this.EnsureEffects().GetGlowRadius();
    }

    /// <summary>
    /// Sets the radius of the edge glow.
    /// </summary>
    public void SetEffectAmount(double value)
    {
        this.EnsureEffects().SetGlowRadius(value);
    }

    public void ResetEffects()
    {
        if (this.Effects != null)
        {
            this.Effects.RemoveShadow();
        }
    }

    /// <summary>
    /// Counts only a shadow as an effect; glow is checked separately by HasGlow.
    /// </summary>
    public bool HasEffects()
    {
        if (this.Effects == null)
        {
            return false;
        }

        return this.Effects.HasShadow();
    }

    internal void OnFormatChanged(FormatChange area, object value)
    {
        object owner = this.Target;

        // Only a change to this format's own fill object on an Area owner is passed on; other
        // areas and values are ignored.
        if (area == FormatChange.Fill && value == this.Fill
            && owner != null && owner is Aspose.Cells.Drawing.Area)
        {
            ((Aspose.Cells.Drawing.Area)owner).OnFillChanged();
        }

    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Fill and line types must match, then fill and line objects are compared. When this has no
    /// fill and the other has none, the line and effect checks still follow. Any 3-D, glow or
    /// shadow on either side makes the two unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        ShapeFormat b = obj as ShapeFormat;
        if (b == null)
            return false;

        if (this.GetFillType() != b.GetFillType())
            return false;

        if (this.GetLineFillType() != b.GetLineFillType())
            return false;

        if (this.Fill != null)
        {
            if (!this.Fill.Equals(b.Fill))
                return false;
        }
        else
        {
            // When only b has a fill, b's Equals decides against a null fill; when both are null
            // the fills count as equal.
            if (b.Fill != null)
            {
                if (!b.Fill.Equals(this.Fill))
                    return false;
            }
        }

        if (this.Line != null)
        {
            if (!this.Line.Equals(b.Line))
                return false;
        }
        else
        {
            if (b.Line != null)
            {
                if (!b.Line.Equals(this.Line))
                    return false;
            }
        }

        if (this.HasThreeDEffect() || this.HasGlow() || this.HasEffects())
            return false;

        if (b.HasThreeDEffect() || b.HasGlow() || b.HasEffects())
            return false;

        return true;

    }
}
