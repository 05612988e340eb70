#pragma warning disable 1591

using System;

/// <summary>
/// Creates grouped, filled and positioned graphic elements.
/// </summary>
internal sealed class ElementFactory7
{
    /// <summary>
    /// Creates a filled shape group.
    /// </summary>
    /// <param name="color">
    /// Fill color or null for the default one.
    /// </param>
    /// <param name="contents">
    /// Contents of the shape.
    /// Can be null.
    /// </param>
    /// <returns>
    /// Shape group.
    /// Null only if contents param is null.
    /// </returns>
    public static CommandResult CreateShape(Color2 color, CommandResult[] contents)
    {
        if (contents == null)
        {
            return null;
        }

        OptionFlag2 container = AppContext2.GetInstance().GetGraphicsFactory().CreateContainer(contents);
        Color2 fill = color == null ? Color2.Default : color;
        StyledNode surface = AppContext2.GetInstance().GetGraphicsFactory().CreateSurface(fill, new CommandResult[] { container });
        GroupNode4 result = AppContext2.GetInstance().GetGraphicsFactory().CreateBrush(new CommandResult[] { surface });

        return result;
    }

    /// <summary>
    /// Creates a filled shape group placed within the given view.
    /// </summary>
    /// <param name="view">
    /// View that gives origin, size and offsets.
    /// </param>
    /// <param name="color">
    /// Fill color or null for the default one.
    /// </param>
    /// <param name="applyColorSpace">
    /// Whether the fill color is also set as color space.
    /// </param>
    /// <param name="contents">
    /// Contents of the shape.
    /// Can be null.
    /// </param>
    /// <returns>
    /// Shape group.
    /// Null only if contents param is null.
    /// </returns>
    public static CommandResult CreateShape(IDocumentView view, Color2 color, bool applyColorSpace, CommandResult[] contents)
    {
        if (contents == null)
        {
            return null;
        }

        OptionFlag2 container = AppContext2.GetInstance().GetGraphicsFactory().CreateContainer(contents);
        Color2 fill = color == null ? Color2.Default : color;
        StyledNode surface = AppContext2.GetInstance().GetGraphicsFactory().CreateSurface(fill, new CommandResult[] { container });
        if (applyColorSpace)
        {
            surface.SetColorSpace(new ColorSpaceHolder(fill));
        }

        PointCoord origin = new PointCoord(view.Origin().X, view.Origin().Y);
        System.Drawing.SizeF size = new System.Drawing.SizeF(view.ExtentSize());
        GroupNode4 result = AppContext2.GetInstance().GetGraphicsFactory().CreateBrush(origin, size, new CommandResult[] { surface });

        float offsetX = view.GetOffset() == null ? 0f : view.GetOffset().X;
        float offsetY = view.GetOffset() == null ? 0f : view.GetOffset().Y;
        result.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, -offsetX + view.GetPosition().X, offsetY - view.GetPosition().Y));

        return result;
    }

    /// <summary>
    /// Gets the single content element of a shape group.
    /// </summary>
    /// <param name="element">
    /// Shape group.
    /// </param>
    /// <returns>
    /// Content element or null.
    /// </returns>
    public static CommandResult UnwrapElement(CommandResult element)
    {
        if (!(element is GroupNode4))
        {
            return null;
        }

        var group = (GroupNode4)element;

        if (group[0] is FontRecord3)
        {
            return group[0];
        }

        if (group[0] is StyledNode)
        {
            var surface = (StyledNode)group[0];

            if (surface[0] is OptionFlag2)
            {
                var container = (OptionFlag2)surface[0];
                if (!(container[0] is ImageElement6) && !(container[0] is CurveNode))
                {
                    throw new ArgumentException(StringTable5.Lookup(-843775599) + element);
                }

                return container[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Wraps an element into a group.
    /// </summary>
    /// <param name="element">
    /// Element for the group.
    /// </param>
    /// <returns>
    /// Group of the element or null.
    /// </returns>
    public static CommandResult WrapInContainer(CommandResult element)
    {
        if (element == null)
        {
            return null;
        }

        GroupNode4 result = AppContext2.GetInstance().GetGraphicsFactory().CreateBrush(new CommandResult[] { element });
        return result;
    }

    /// <summary>
    /// Creates a group of elements placed within the given view.
    /// </summary>
    public static CommandResult CreateGroup(IDocumentView view, CommandResult[] elements)
    {
        if (elements == null || elements.Length == 0)
        {
            return null;
        }

        PointCoord origin = new PointCoord(view.Origin().X, view.Origin().Y);
        GroupNode4 result = AppContext2.GetInstance().GetGraphicsFactory().CreateBrush(origin, new System.Drawing.SizeF(view.ExtentSize()), elements);

        float offsetX = view.GetOffset() == null ? 0f : view.GetOffset().X;
        float offsetY = view.GetOffset() == null ? 0f : view.GetOffset().Y;
        result.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, -offsetX + view.GetPosition().X, offsetY - view.GetPosition().Y));

        return result;
    }

    /// <summary>
    /// Creates a group of elements.
    /// </summary>
    public static CommandResult CreateGroup(CommandResult[] elements)
    {
        if (elements == null || elements.Length == 0)
        {
            return null;
        }

        GroupNode4 result = AppContext2.GetInstance().GetGraphicsFactory().CreateBrush(elements);
        return result;
    }
}
