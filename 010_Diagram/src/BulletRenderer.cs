/// <summary>
/// Draws a paragraph's bullet as vector geometry and maps bullet styles to name strings. DrawBullet
/// reads the paragraph's bullet value, picks one of seven private routines and passes each a size
/// factor from GetSizeFactor. That factor divides by the static sizeScale field, which DrawBullet
/// sets first, so the scale must be stored before any factor is computed. Only the circle style
/// yields a non-zero return, and only that branch passes the geometry to the drawing. BulletSymbol
/// and BulletFontName are independent lookups that return string.Empty for unmatched values.
/// </summary>
internal sealed class BulletRenderer
{
    /// <summary>
    /// Returns 0.04 times the size factor for Style1 and 0 for Style2 to Style7; any other bullet
    /// value matches no case, draws nothing and returns 0. Example: scale 2 gives a factor of 1 / 2
    /// = 0.5, so Style1 returns 0.02.
    /// </summary>
    public static float DrawBullet(Drawing2 drawing, Aspose.Diagram.Shape shape, System.Drawing.PointF position, Aspose.Diagram.Para para, float scale)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        float num = 0f;
        // The scale goes into a static field shared by all calls; each call overwrites it, and a
        // scale of 0 makes every float factor infinite.
        sizeScale = scale;
        Aspose.Diagram.BulletValue value = para.Bullet.Value;
        // The size category is fixed at Small, so the base factor is always 1 before it is divided
        // by the scale.
        Aspose.Diagram.ArrowSizeValue arrowSize = Aspose.Diagram.ArrowSizeValue.Small;
        Aspose.Diagram.BulletValue bulletValue = value;
        switch (bulletValue)
        {
            case Aspose.Diagram.BulletValue.Style1:
                num = BulletRenderer.DrawCircleBullet(geometry, shape, para, position, BulletRenderer.GetSizeFactor(arrowSize));
                // The circle branch is the one place where the built geometry is passed to
                // drawing.jul.
                drawing.jul(geometry);
                break;
            case Aspose.Diagram.BulletValue.Style2:
                num = BulletRenderer.DrawSmallTriangle(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
            case Aspose.Diagram.BulletValue.Style3:
                num = BulletRenderer.DrawOpenArrow(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
            case Aspose.Diagram.BulletValue.Style4:
                num = BulletRenderer.DrawFilledArrow(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
            case Aspose.Diagram.BulletValue.Style5:
                num = BulletRenderer.DrawInnerNotchArrow(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
            case Aspose.Diagram.BulletValue.Style6:
                num = BulletRenderer.DrawOuterNotchArrow(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
            case Aspose.Diagram.BulletValue.Style7:
                num = BulletRenderer.DrawOuterNotchArrowAlt(geometry, position, BulletRenderer.GetSizeFactor(arrowSize));
                break;
        }
        return num;
    }

    /// <summary>
    /// Maps Style1 through Style7 to seven fixed symbol names; any other value returns
    /// string.Empty.
    /// </summary>
    internal static string BulletSymbol(Aspose.Diagram.Para para)
    {
        string text;
        switch (para.Bullet.Value)
        {
            case Aspose.Diagram.BulletValue.Style1:
                text = "blockArc";
                break;
            case Aspose.Diagram.BulletValue.Style2:
                text = "triangle";
                break;
            case Aspose.Diagram.BulletValue.Style3:
                text = "doubleArrow";
                break;
            case Aspose.Diagram.BulletValue.Style4:
                text = "circleArrow";
                break;
            case Aspose.Diagram.BulletValue.Style5:
                text = "doubleStealth";
                break;
            case Aspose.Diagram.BulletValue.Style6:
                text = "doriee";
                break;
            case Aspose.Diagram.BulletValue.Style7:
                text = "doublePentagon";
                break;
            default:
                text = string.Empty;
                break;
        }
        return text;
    }

    /// <summary>
    /// Same seven-way switch as BulletSymbol but with a second set of names; unmatched values also
    /// return string.Empty.
    /// </summary>
    internal static string BulletFontName(Aspose.Diagram.Para para)
    {
        string text;
        switch (para.Bullet.Value)
        {
            case Aspose.Diagram.BulletValue.Style1:
                text = "arrow";
                break;
            case Aspose.Diagram.BulletValue.Style2:
                text = "chevron";
                break;
            case Aspose.Diagram.BulletValue.Style3:
                text = "strikethrough";
                break;
            case Aspose.Diagram.BulletValue.Style4:
                text = "waves";
                break;
            case Aspose.Diagram.BulletValue.Style5:
                text = "dblpinknotch";
                break;
            case Aspose.Diagram.BulletValue.Style6:
                text = "dblchamel";
                break;
            case Aspose.Diagram.BulletValue.Style7:
                text = "dblhexagon";
                break;
            default:
                text = string.Empty;
                break;
        }
        return text;
    }

    /// <summary>
    /// Builds a full 360-degree arc, which is a closed circle, in a coordinate space scaled up by
    /// 72, then attaches a transform that scales it back down. The fill comes from the brush of the
    /// line style set as owner. Returns a width proportional to the size factor.
    /// </summary>
    private static float DrawCircleBullet(ShapeGeometry geometry, Aspose.Diagram.Shape shape, Aspose.Diagram.Para para, System.Drawing.PointF position, float size)
    {
        double num;
        // The circle's size follows the first character run's size; a null or empty Chars
        // collection falls back to the fixed 0.1666666666666667.
        if (shape.Chars != null && shape.Chars.Count > 0)
        {
            num = shape.Chars[0].Size.Value;
        }
        else
        {
            num = 0.1666666666666667;
        }
        GeometryPath path = new GeometryPath();
        // The corner is the position times 72, and the side is 2.9 × num / 0.1111. Example: num
        // 0.1111 gives a side of 2.9; the fallback num gives about 4.35.
        System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(new System.Drawing.PointF(position.X * 72f, position.Y * 72f), new System.Drawing.SizeF(2.9f * (float)num / 0.1111f, 2.9f * (float)num / 0.1111f));
        ArcGeometry arc = new ArcGeometry(rectangleF, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.jul(path);
        geometry.SetOwner(new LineStyle2(new ArgbColor(-16777216)));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        TransformMatrix transform = new TransformMatrix();
        // 0.013888889 is 1/72, which undoes the ×72 applied to the rectangle so the circle ends up
        // in the same units as position.
        transform.yme(0.013888889f, 0.013888889f);
        geometry.SetTransform(transform);
        return 0.04f * size;
    }

    /// <summary>
    /// Triangle with its apex at position and its two back corners 0.05 × size behind and above or
    /// below. Example: size 1 at (0,0) gives (-0.05,-0.05), (0,0) and (-0.05,0.05). It passes true
    /// to FromPoints and then fills with the owner's brush.
    /// </summary>
    private static float DrawSmallTriangle(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.05f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.05f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] points = array;
        geometry.jul(GeometryPath.FromPoints(points, true));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Same point layout as DrawFilledArrow, twice as long as the small triangle (0.1 back, 0.05 to
    /// each side), but it passes false to FromPoints and sets no path format.
    /// </summary>
    private static float DrawOpenArrow(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] points = array;
        geometry.jul(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// Identical points to DrawOpenArrow; the differences are the true flag to FromPoints and the
    /// path format taken from the owner's brush.
    /// </summary>
    private static float DrawFilledArrow(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] points = array;
        geometry.jul(GeometryPath.FromPoints(points, true));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Adds a second, open path that runs from one back corner of the head through two points 0.02
    /// × size toward the apex to the other back corner. Example: size 1 at (0,0) gives a head of
    /// (-0.1,-0.05), (0,0), (-0.1,0.05) and a notch of (-0.1,-0.05), (-0.08,-0.02), (-0.08,0.02),
    /// (-0.1,0.05).
    /// </summary>
    private static float DrawInnerNotchArrow(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] array2 = array;
        System.Drawing.PointF[] array3 = new System.Drawing.PointF[4];
        array3[0] = array2[0];
        array3[1] = new System.Drawing.PointF(array2[0].X + 0.02f * size, position.Y - 0.02f * size);
        array3[2] = new System.Drawing.PointF(array2[0].X + 0.02f * size, position.Y + 0.02f * size);
        array3[3] = array2[array2.Length - 1];
        System.Drawing.PointF[] notch = array3;
        geometry.jul(GeometryPath.FromPoints(array2, false));
        geometry.jul(GeometryPath.FromOpenPoints(notch));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Like DrawInnerNotchArrow, except that the two middle notch points sit 0.02 × size behind the
    /// back corners. With size 1 at (0,0) they are at x = -0.12, so the notch bulges away from the
    /// apex.
    /// </summary>
    private static float DrawOuterNotchArrow(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] array2 = array;
        System.Drawing.PointF[] array3 = new System.Drawing.PointF[4];
        array3[0] = array2[0];
        array3[1] = new System.Drawing.PointF(array2[0].X - 0.02f * size, position.Y - 0.02f * size);
        array3[2] = new System.Drawing.PointF(array2[0].X - 0.02f * size, position.Y + 0.02f * size);
        array3[3] = array2[array2.Length - 1];
        System.Drawing.PointF[] notch = array3;
        geometry.jul(GeometryPath.FromPoints(array2, false));
        geometry.jul(GeometryPath.FromOpenPoints(notch));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Builds exactly the same points and paths as DrawOuterNotchArrow and sets the same path
    /// format.
    /// </summary>
    private static float DrawOuterNotchArrowAlt(ShapeGeometry geometry, System.Drawing.PointF position, float size)
    {
        System.Drawing.PointF[] array = new System.Drawing.PointF[3];
        array[0] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y - 0.05f * size);
        array[1] = position;
        array[2] = new System.Drawing.PointF(position.X - 0.1f * size, position.Y + 0.05f * size);
        System.Drawing.PointF[] array2 = array;
        System.Drawing.PointF[] array3 = new System.Drawing.PointF[4];
        array3[0] = array2[0];
        array3[1] = new System.Drawing.PointF(array2[0].X - 0.02f * size, position.Y - 0.02f * size);
        array3[2] = new System.Drawing.PointF(array2[0].X - 0.02f * size, position.Y + 0.02f * size);
        array3[3] = array2[array2.Length - 1];
        System.Drawing.PointF[] notch = array3;
        geometry.jul(GeometryPath.FromPoints(array2, false));
        geometry.jul(GeometryPath.FromOpenPoints(notch));
        geometry.SetPathFormat(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Chooses a base factor for each size category; Undefined shares Medium's 1.1, and unlisted
    /// values fall to 0.8. The result is the base divided by sizeScale. Example: Large (1.2) with
    /// sizeScale 0.5 gives 2.4.
    /// </summary>
    private static float GetSizeFactor(Aspose.Diagram.ArrowSizeValue arrowSize)
    {
        float num = 1.1f;
        switch (arrowSize)
        {
            case Aspose.Diagram.ArrowSizeValue.VerySmall:
                num = 0.8f;
                break;
            case Aspose.Diagram.ArrowSizeValue.Small:
                num = 1f;
                break;
            case Aspose.Diagram.ArrowSizeValue.Undefined:
            case Aspose.Diagram.ArrowSizeValue.Medium:
                num = 1.1f;
                break;
            case Aspose.Diagram.ArrowSizeValue.Large:
                num = 1.2f;
                break;
            case Aspose.Diagram.ArrowSizeValue.ExtraLarge:
                num = 1.3f;
                break;
            case Aspose.Diagram.ArrowSizeValue.Jumbo:
                num = 2.3f;
                break;
            case Aspose.Diagram.ArrowSizeValue.Colossal:
                num = 4.3f;
                break;
            default:
                num = 0.8f;
                break;
        }
        return num / BulletRenderer.sizeScale;
    }

    /// <summary>
    /// Written only by DrawBullet and read only by GetSizeFactor; because it is static, overlapping
    /// DrawBullet calls share one value.
    /// </summary>
    private static float sizeScale;
}
