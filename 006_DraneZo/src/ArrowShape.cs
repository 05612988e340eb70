/*
 * Draws one straight stroke across a rectangle and adds it to a target element, styled by an
 * optional settings child found by category name. That settings child can stop drawing through its
 * visibility, and it supplies the width and, through a version child, the color. Without it the
 * stroke is 0.75 wide and black. A looked-up item's character picks the diagonal direction, and
 * any nonzero angle adds a transform.
 */
using System.Drawing;

internal sealed class ArrowShape : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new ArrowShape();
    }

    internal static string GetDisplayName()
    {
        return StringDecoder2.GetString(1580697464);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetDisplayName();
    }

    internal override string[] GetChildNames()
    {
        return new string[1] { SettingsReader2.GetCategoryName() };
    }

    internal void DrawArrow(StyledElement3 target, PointF location, SizeF size, float angle)
    {
        SettingsReader2 settings = FindChild(SettingsReader2.GetCategoryName()) as SettingsReader2;

        float width = 0.75f;

        if (settings != null)
        {
            // Hidden, Inactive and Invisible each end the call before any path is created, so
            // nothing is added to the target.
            if (settings.LookupCewValue() == EnumNameParser.ElementVisibility.Hidden || settings.LookupCewValue() == EnumNameParser.ElementVisibility.Inactive || settings.LookupCewValue() == EnumNameParser.ElementVisibility.Invisible)
            {
                return;
            }
        }

        ColorValue9 color = ColorValue9.Black;

        if (settings != null)
        {
            width = settings.LookupFloatValue();

            VersionSetting version = settings.FindChild(VersionSetting.DefaultName()) as VersionSetting;

            if (version != null && version.ReadFlag())
            {
                color = version.ReadVersion();
            }
        }

        GraphicsPath2 path = new GraphicsPath2(new StrokeStyle5(color, width));

        if (!angle.Equals(0f))
        {
            path.SetMatrix(new TransformMatrix4());
            path.GetTree().ffsl(angle);
        }

        ClosedPath line = new ClosedPath();

        path.AddChild(line);

        // With a '/' the stroke runs from top-right to bottom-left, so location (10,20) and size
        // (30,40) give (40,20) to (10,60); otherwise it runs from (10,20) to (40,60).
        bool mirrored = (char)FindItem(StringDecoder2.GetString(1580389822)).ekhe() == '/';

        RectangleF bounds = new RectangleF(location.X, location.Y, size.Width, size.Height);

        if (mirrored)
        {
            line.AddLine(new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom));
        }
        else
        {
            line.AddLine(new PointF(bounds.Left, bounds.Top), new PointF(bounds.Right, bounds.Bottom));
        }

        target.AddChild(path);
    }
}
