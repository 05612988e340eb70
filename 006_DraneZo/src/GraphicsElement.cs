/*
 * Holds the drawing state of an output device (page size, pen, brushes, matrix, fill mode,
 * opacity, visibility and a layered property dictionary) and defines the operations a concrete
 * device overrides. Shape helpers turn arcs, lines, ellipses, polygons and rounded rectangles into
 * GraphicsPath objects and route them to DrawOutline or FillOutline, so a subclass needs only
 * those two primitives to render every shape. Setting a new pen compares it with the current pen
 * and calls finer hooks only for the cap, join, miter, width and dash settings that changed.
 * Setting a new fill brush calls a hook chosen by the brush's type. Most hooks here only pass the
 * type name and a string from StringDecoder2 to ReportMessage, which is empty, so operations a
 * subclass does not override are silently ignored. A few members pass this element to a handler
 * obtained from ResourceLoader7 by a fixed token.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

/// <summary>
/// Every constructor except the copy constructor ends in ResetDrawingState, so the initializer
/// values of the default brush and the pen are replaced before the instance is used.
/// </summary>
internal abstract class GraphicsElement
{
    /// <summary>
    /// Stores the label.
    /// </summary>
    internal string label;
    /// <summary>
    /// Stores the conversion settings.
    /// </summary>
    internal ConversionSettings style;
    /// <summary>
    /// Stores the line width.
    /// </summary>
    internal float lineWidth;
    /// <summary>
    /// Stores the outline pen.
    /// </summary>
    internal System.Drawing.Pen outlinePen;
    /// <summary>
    /// Stores the alternate fill brush.
    /// </summary>
    internal System.Drawing.Brush fillBrush;
    /// <summary>
    /// Stores the transform state.
    /// </summary>
    internal FontBase3 transformState;
    private ScopeEntry scopeEntry = null;
    internal ExecutionMode lineEnd = default(ExecutionMode);
    /// <summary>
    /// Stores the properties.
    /// </summary>
    private LayeredDictionary properties = new LayeredDictionary();
    /// <summary>
    /// Stores the size of the page.
    /// </summary>
    internal System.Drawing.Size pageSize = DefaultPageSize;
    /// <summary>
    /// Stores the stroke color.
    /// </summary>
    internal System.Drawing.Color strokeColor = System.Drawing.Color.Empty;
    /// <summary>
    /// Stores the default brush.
    /// </summary>
    internal System.Drawing.Brush defaultBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Empty);
    /// <summary>
    /// Stores the transformation matrix of the graphic environment.
    /// </summary>
    internal System.Drawing.Drawing2D.Matrix matrix3 = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);
    /// <summary>
    /// Stores the fill mode.
    /// </summary>
    internal FillMode3 fillMode = default(FillMode3);
    /// <summary>
    /// Stores the opacity.
    /// </summary>
    internal float opacity = 0;
    /// <summary>
    /// Indicates whether the element is visible.
    /// </summary>
    internal bool isVisible = true;

    public GraphicsElement(System.Drawing.Size size)
    {
        // Both dimensions must be nonzero for the argument to be used. For example, a size of 0 x
        // 500 leaves pageSize at DefaultPageSize, 595 x 842, from the field initializer. Negative
        // values pass this check.
        bool hasSize = size.Width != 0 && size.Height != 0;
        if (hasSize)
        {
            pageSize = size;
        }
        // Runs after the field initializers, so the default brush becomes solid black and a fresh
        // square-capped pen of width 1 replaces the initial values.
        ResetDrawingState();
    }

    internal GraphicsElement()
    {
        // Same reset as the sized constructor; pageSize stays at DefaultPageSize.
        ResetDrawingState();
    }

    /// <summary>
    /// Copies the source's state without calling ResetDrawingState, so fields not assigned here
    /// keep their field initializer values; for example, lineWidth is 0 and the matrix is the
    /// identity.
    /// </summary>
    internal GraphicsElement(GraphicsElement source)
    {
        // Page size is read through the virtual GetPageSize, so an override in the source's
        // subclass decides the copied size.
        pageSize = new System.Drawing.Size(source.GetPageSize().Width, source.GetPageSize().Height);
        style = source.style;
        // The property dictionary is shared, not copied: Metadata merges on either object are
        // visible through both. SetProperties on one of them installs a new dictionary and ends
        // the sharing.
        properties = source.properties;
        label = source.label;
        strokeColor = source.strokeColor;
        // The default brush is also shared by reference with the source.
        defaultBrush = source.defaultBrush;
        // The pen is cloned, so changing properties of this element's pen does not alter the
        // source's pen. GetOutlinePen is virtual, so a subclass can supply the pen that gets
        // cloned.
        outlinePen = (System.Drawing.Pen)source.GetOutlinePen().Clone();
        transformState = source.transformState;
        style = source.style;
        scopeEntry = source.scopeEntry;
        isVisible = source.isVisible;
    }

    /// <summary>
    /// Specifies the default size of a page.
    /// </summary>
    internal static readonly System.Drawing.Size DefaultPageSize = new System.Drawing.Size(595, 842);
    /// <summary>
    /// Stores an empty text.
    /// </summary>
    internal static string EmptyText = string.Empty;

    /// <summary>
    /// Resets the environment.
    /// </summary>
    internal virtual void Flush3()
    {
        // Only pen, brushes, matrix, fill mode and opacity are reset; page size, properties, label
        // and visibility are kept.
        ResetDrawingState();
    }

    internal virtual void SetVisible(bool visible)
    {
        isVisible = visible;
        // Changing visibility also discards the current pen, brushes, matrix and opacity, so
        // callers must reapply drawing state after SetVisible.
        ResetDrawingState();
    }

    internal bool IsVisibleValue()
    {
        bool visible = isVisible;
        return visible;
    }

    /// <summary>
    /// Initializes internal settings.
    /// </summary>
    internal void ResetDrawingState()
    {
        // Color.Empty has an alpha of 0, so FillRectangleWithColor fills with it until
        // SetStrokeColor is called.
        strokeColor = System.Drawing.Color.Empty;
        // Solid black becomes the default fill; SetFillBrush later compares incoming brushes
        // against this one.
        defaultBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        // Kept at 1 to match the width of the pen created below.
        lineWidth = 1;
        fillBrush = null;
        matrix3 = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);
        fillMode = default(FillMode3);
        opacity = 0;
        // Square start and end caps with a flat dash cap; ApplyPenChanges later compares a new
        // pen's EndCap and DashCap against these values.
        outlinePen = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Black), 1);
        outlinePen.SetLineCap(System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.DashCap.Flat);
    }

    internal virtual void Context(ConversionSettings settings)
    {
        // Stores the reference only, so the settings object stays shared with the caller.
        style = settings;
    }

    internal ConversionSettings GetStyle()
    {
        ConversionSettings settings = style;
        return settings;
    }

    internal virtual void Metadata(System.Collections.Generic.Dictionary<string, object> values)
    {
        // A null dictionary is ignored and the existing properties are left as they are. Non-null
        // values are merged into the current dictionary rather than replacing it.
        bool isNull = values == null;
        if (isNull)
        {
            return;
        }
        properties.MergeFrom(values);
    }

    internal virtual System.Collections.Generic.Dictionary<string, object> Metadata()
    {
        // Hands out the property object held by this element without copying it. Changes the
        // caller makes therefore alter this element's properties and those of any copy that shares
        // them.
        System.Collections.Generic.Dictionary<string, object> values = properties;
        return values;
    }

    /// <summary>
    /// Copies the specified values into the dictionary.
    /// </summary>
    /// <param name="values">Dictionary to copy</param>
    internal void SetProperties(System.Collections.Generic.Dictionary<string, object> values)
    {
        // Unlike Metadata, this discards all earlier properties, and any sharing with a copied
        // element, before merging the new values.
        properties = new LayeredDictionary();
        properties.MergeFrom(values);
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal string GetStringProperty(string key)
    {
        // Lookup and conversion of the stored value are done by LayeredDictionary; each typed
        // getter below only forwards the key.
        string value = properties.GetString(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal System.Drawing.Color GetColorProperty(string key)
    {
        System.Drawing.Color value = properties.GetColor(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal System.Drawing.RectangleF GetRectangleProperty(string key)
    {
        System.Drawing.RectangleF value = properties.GetRectangleF(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal IntQuad GetPointProperty(string key)
    {
        IntQuad value = properties.GetQuad(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal System.Drawing.Size GetSizeProperty(string key)
    {
        System.Drawing.Size value = properties.GetSize(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal int GetIntProperty(string key)
    {
        int value = properties.GetInt(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal double GetDoubleProperty(string key)
    {
        double value = properties.GetDouble(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal System.Drawing.Drawing2D.Matrix GetMatrixProperty(string key)
    {
        System.Drawing.Drawing2D.Matrix value = properties.GetMatrix(key);
        return value;
    }

    /// <summary>
    /// Retrieves the value associated to key.
    /// </summary>
    /// <param name="key">Key</param>
    internal bool GetBoolProperty(string key)
    {
        bool value = properties.GetBool(key);
        return value;
    }

    internal void ClearProperties()
    {
        // Empties the current dictionary in place, so an element that shares it through the copy
        // constructor loses its properties too.
        properties.Clear();
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    internal string GetLabel()
    {
        string value = label;
        return value;
    }

    /// <summary>
    /// Sets the label; null is ignored.
    /// </summary>
    internal void SetLabel(string value)
    {
        // A null label is ignored, so once set the label can be replaced but not cleared back to
        // null; an empty string is accepted.
        bool notNull = value != null;
        if (notNull)
        {
            label = value;
        }
    }

    internal virtual System.Drawing.Size GetPageSize()
    {
        System.Drawing.Size size = pageSize;
        return size;
    }

    internal virtual void SetPageSize(System.Drawing.Size size)
    {
        // No check for zero dimensions here, unlike the sized constructor.
        pageSize = size;
    }

    internal virtual bool IsRenderable()
    {
        // Base devices report themselves as renderable; a subclass may override this to return
        // false.
        return true;
    }

    internal virtual System.Drawing.Color GetStrokeColor()
    {
        System.Drawing.Color color = strokeColor;
        return color;
    }

    internal virtual void SetStrokeColor(System.Drawing.Color color)
    {
        strokeColor = color;
    }

    /// <summary>
    /// Gets the line width.
    /// </summary>
    internal virtual float GetLineWidth()
    {
        float width = lineWidth;
        return width;
    }

    /// <summary>
    /// Sets the line width.
    /// </summary>
    internal virtual void SetLineWidth(float width)
    {
        lineWidth = width;
    }

    internal virtual System.Drawing.Pen GetOutlinePen()
    {
        System.Drawing.Pen pen = outlinePen;
        return pen;
    }

    internal virtual void SetOutlinePen(System.Drawing.Pen pen)
    {
        // Passing the pen that is already current returns early, skipping ApplyPenChanges.
        bool same = ((object)pen).Equals(outlinePen);
        if (same)
        {
            return;
        }
        // ApplyPenChanges must run before outlinePen is replaced, because it reads the old
        // settings from outlinePen to find what changed.
        ApplyPenChanges(pen);
        outlinePen = pen;
    }

    internal virtual System.Drawing.Brush GetDefaultBrush()
    {
        System.Drawing.Brush brush = defaultBrush;
        return brush;
    }

    internal virtual void SetFillBrush(System.Drawing.Brush brush)
    {
        // Null and a brush equal to the current default are ignored, so the hooks below fire only
        // when a different brush arrives.
        bool skip = (((object)brush) == null) || ((object)brush).Equals(GetDefaultBrush());
        if (skip)
        {
            return;
        }
        // Stored before dispatch, so a hook that calls GetDefaultBrush sees the new brush.
        defaultBrush = brush;
        // The first matching type test picks the hook; a brush that matches none of them goes to
        // ApplyBrush.
        if (((object)brush) is System.Drawing.SolidBrush)
        {
            ApplySolidBrush((System.Drawing.SolidBrush)brush);
        }
        else if (((object)brush) is WrappedBrush2)
        {
            SetBrush((WrappedBrush2)((object)brush));
        }
        else if (((object)brush) is System.Drawing.Drawing2D.LinearGradientBrush)
        {
            SetBrush((System.Drawing.Drawing2D.LinearGradientBrush)brush);
        }
        else if (((object)brush) is System.Drawing.Drawing2D.PathGradientBrush)
        {
            SetPathGradientBrush((System.Drawing.Drawing2D.PathGradientBrush)brush);
        }
        else if (((object)brush) is System.Drawing.TextureBrush)
        {
            SetBrush((System.Drawing.TextureBrush)brush);
        }
        else if (((object)brush) is System.Drawing.Drawing2D.HatchBrush)
        {
            SetHatchBrush((System.Drawing.Drawing2D.HatchBrush)brush);
        }
        else
        {
            ApplyBrush(brush);
        }
    }

    /// <summary>
    /// Gets the alternate fill brush.
    /// </summary>
    internal virtual System.Drawing.Brush GetFillBrush()
    {
        System.Drawing.Brush brush = fillBrush;
        return brush;
    }

    /// <summary>
    /// Sets the alternate fill brush.
    /// </summary>
    internal virtual void SetAltFillBrush(System.Drawing.Brush brush)
    {
        // The alternate fill brush is separate from the default brush: SetFillBrush never touches
        // it, and ResetDrawingState sets it to null.
        fillBrush = brush;
    }

    /// <summary>
    /// Gets the transform state.
    /// </summary>
    internal virtual FontBase3 GetTransformState()
    {
        FontBase3 state = transformState;
        return state;
    }

    /// <summary>
    /// Sets the transform state.
    /// </summary>
    internal virtual void SetTransformState(FontBase3 state)
    {
        // Stored by reference; nothing here copies or checks the state.
        transformState = state;
    }

    /// <summary>
    /// Gets the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual System.Drawing.Drawing2D.Matrix GetMatrix()
    {
        // Returns the stored matrix object itself, so modifying it alters this element's matrix.
        System.Drawing.Drawing2D.Matrix matrix = matrix3;
        return matrix;
    }

    /// <summary>
    /// Sets the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual void SetMatrix(System.Drawing.Drawing2D.Matrix matrix)
    {
        // Keeps the caller's matrix object, so later changes the caller makes to it show up here.
        // The field is separate from SetTransform and GetTransform, which in this class do not
        // read or write it.
        matrix3 = matrix;
    }

    /// <summary>
    /// Gets the fill mode.
    /// </summary>
    internal virtual FillMode3 GetFillMode()
    {
        FillMode3 mode = fillMode;
        return mode;
    }

    /// <summary>
    /// Sets the fill mode.
    /// </summary>
    internal virtual void SetFillMode(FillMode3 mode)
    {
        fillMode = mode;
    }

    /// <summary>
    /// Gets the opacity.
    /// </summary>
    internal virtual float GetOpacity()
    {
        float value = opacity;
        return value;
    }

    /// <summary>
    /// Sets the opacity.
    /// </summary>
    internal virtual void SetOpacity(float value)
    {
        // No range check; any float, including a negative one, is stored.
        opacity = value;
    }

    /// <summary>
    /// Returns a new device that preserves the properties of the current device.
    /// </summary>
    /// <returns>New Device</returns>
    internal virtual GraphicsElement Clone4()
    {
        // The base class cannot copy a device, so it reports and returns null; callers must handle
        // null unless a subclass overrides Clone4.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219405));
        return null;
    }

    /// <summary>
    /// Apply a transformation matrix to a path.
    /// </summary>
    /// <param name="matrix">A System.Drawing.Drawing2D.Matrix that represents the transform to apply along the path.</param>
    /// <param name="path">A System.Drawing.Drawing2D.GraphicsPath that represents the path to transform.</param>
    internal virtual void DrawPath(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Drawing2D.GraphicsPath path)
    {
    }

    /// <summary>
    /// Sets the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual void SetTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        // Does not touch matrix3. With the empty base ReportMessage, the call has no effect unless
        // a subclass overrides it.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219439));
    }

    /// <summary>
    /// Gets the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual System.Drawing.Drawing2D.Matrix GetTransform()
    {
        // Returns null in the base class, not matrix3; GetMatrix returns the stored matrix.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219591));
        return null;
    }

    internal virtual void ConcatTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219647));
    }

    /// <summary>
    /// Adjust the offset of the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual void Translate(double dx, double dy)
    {
        // Reported and ignored unless overridden; none of the transform hooks falls back on
        // another.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219546));
    }

    /// <summary>
    /// Rotate the transformation matrix of the graphic environment in a clockwise direction.
    /// </summary>
    internal virtual void Rotate(double angle)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219569));
    }

    /// <summary>
    /// Rotate the transformation matrix of the graphic environment in a clockwise direction.
    /// </summary>
    internal virtual void Rotate(double angle, double x, double y)
    {
        // The three-argument Rotate is not built from Translate and Rotate; it reports its own
        // message and does nothing else.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220270));
    }

    /// <summary>
    /// Scale the transformation matrix of the graphic environment.
    /// </summary>
    internal virtual void Scale(double sx, double sy)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220189));
    }

    internal virtual void Shear(double shx, double shy)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220220));
    }

    internal virtual void Commit2()
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220383));
    }

    /// <summary>
    /// Sets the clip region.
    /// </summary>
    internal virtual void SetClip(System.Drawing.Drawing2D.GraphicsPath path)
    {
        // No clip region is recorded in the base class.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220411));
    }

    /// <summary>
    /// Draws the outline of a path.
    /// </summary>
    internal virtual void DrawOutline(System.Drawing.Drawing2D.GraphicsPath path)
    {
        // The Add...Path helpers and the DrawPolygon, DrawPolyline, FillPolygon and FillPolyline
        // methods end here, so overriding DrawOutline alone lets all of them draw.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220308));
    }

    /// <summary>
    /// Fills a path.
    /// </summary>
    internal virtual void FillOutline(System.Drawing.Drawing2D.GraphicsPath path)
    {
        // FillArc, FillEllipse, both FillClosedPolygon overloads, FillRectangle and
        // FillRoundedRect end here, so overriding FillOutline covers them all.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220340));
    }

    /// <summary>
    /// Draw a text.
    /// </summary>
    /// <param name="text">String that represents what to display.</param>
    internal virtual void DrawText(string text, double x, double y)
    {
        // Neither DrawText overload forwards to the other, so a subclass must override each one it
        // supports.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219988));
    }

    /// <summary>
    /// Draws a text starting point.
    /// </summary>
    /// <param name="text">String to display.</param>
    /// <param name="x">Value representing the X-axis.</param>
    /// <param name="y">Value representing the Y-axis.</param>
    /// <param name="size">Font size</param>
    /// <param name="fontData">Font data</param>
    /// <param name="vertical">Indicates whether the text is vertically oriented.</param>
    internal virtual void DrawText(string text, double x, double y, double size, ChannelData fontData, bool vertical)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219988));
    }

    /// <summary>
    /// Draw an existing picture using its original physical size at the specified location.
    /// </summary>
    /// <param name="bitmap">The Bitmap to draw.</param>
    /// <param name="matrix">The Drawing2D.Matrix that represents the transformation to apply.</param>
    /// <param name="blendColor">The color for blending.</param>
    internal virtual void DrawImage(System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Color blendColor)
    {
        // Nothing is drawn in the base class; the bitmap, matrix and blend color are ignored.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220018));
    }

    /// <summary>
    /// Draws an existing image using a transformation matrix.
    /// </summary>
    /// <param name="source">Source object from which image is retrieved.</param>
    /// <param name="path">Path of embedded image in the source object.</param>
    /// <param name="bitmap">A New bitmap object</param>
    /// <param name="matrix">Transformation to apply to the image.</param>
    internal virtual void DrawObject(object source, string path, System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219945));
    }

    internal virtual void FillBackground()
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220098));
    }

    internal virtual void SaveAndClose()
    {
        // Saving, closing and releasing are reports only in the base class, so no resources are
        // freed unless a subclass overrides them.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220149));
    }

    internal virtual void Release()
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580220050));
    }

    internal virtual void Reset4()
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218703));
    }

    internal virtual void ResetWithFlag(bool flag)
    {
        // The flag is ignored here; the call always becomes Reset4.
        Reset4();
    }

    internal virtual void SetFontFamily(string family)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218734));
    }

    public override string ToString()
    {
        // Uses the short type name, while the hook messages start with the full name from
        // GetType().ToString().
        string name = GetType().Name;
        return name;
    }

    internal virtual void AddArcToPath(double x, double y, double width, double height, double startAngle, double sweepAngle)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // Coordinates and angles are narrowed from double to float for GDI+, so precision beyond
        // float is lost. The arc is stroked through DrawOutline, not filled.
        path.AddArc((float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
        DrawOutline(path);
    }

    internal virtual void AddLinePath(double x1, double y1, double x2, double y2)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddLine((float)x1, (float)y1, (float)x2, (float)y2);
        DrawOutline(path);
    }

    internal virtual void AddEllipsePath(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse((float)x, (float)y, (float)width, (float)height);
        DrawOutline(path);
    }

    internal virtual void DrawPolygon(int[] xs, int[] ys, int count)
    {
        // The polygon path is built open, so no closing segment is drawn from the last kept point
        // back to the first.
        DrawOutline(BuildPolygonPath(xs, ys, count, false));
    }

    internal virtual void DrawPolyline(double[] xs, double[] ys, int count)
    {
        // Each consecutive pair of points becomes a segment, and near points are not filtered out
        // as they are in the integer polygon builder.
        DrawOutline(BuildPolylinePath(xs, ys, count, false));
    }

    internal virtual void FillPolygon(int[] xs, int[] ys, int count)
    {
        // Builds a closed path and passes it to DrawOutline, so the stroked outline includes the
        // segment back to the first point.
        DrawOutline(BuildPolygonPath(xs, ys, count, true));
    }

    internal virtual void FillPolyline(double[] xs, double[] ys, int count)
    {
        // Same as FillPolygon for double coordinates: a closed path goes to DrawOutline.
        DrawOutline(BuildPolylinePath(xs, ys, count, true));
    }

    internal virtual void AddRectanglePath(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddRectangle(new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height));
        DrawOutline(path);
    }

    internal virtual void AddRoundedRectPath(double x, double y, double width, double height, double radiusX, double radiusY)
    {
        // Same corner geometry as FillRoundedRect, stroked instead of filled.
        DrawOutline(BuildRoundedRectPath(x, y, width, height, radiusX, radiusY));
    }

    internal virtual void FillArc(double x, double y, double width, double height, double startAngle, double sweepAngle)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddArc((float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
        // Only the arc is added, with no lines to the ellipse's center, so the figure passed on is
        // the bare arc; any closing is left to FillOutline.
        FillOutline(path);
    }

    internal virtual void FillEllipse(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse((float)x, (float)y, (float)width, (float)height);
        FillOutline(path);
    }

    internal virtual void FillClosedPolygon(int[] xs, int[] ys, int count)
    {
        // The int overload drops near-duplicate points through BuildPolygonPath, while the double
        // overload below keeps every point.
        FillOutline(BuildPolygonPath(xs, ys, count, true));
    }

    internal virtual void FillClosedPolygon(double[] xs, double[] ys, int count)
    {
        FillOutline(BuildPolylinePath(xs, ys, count, true));
    }

    internal virtual void FillRectangle(double x, double y, double width, double height)
    {
        // Winding fill mode; for a single rectangle the filled area does not depend on the mode.
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
        path.AddRectangle(new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height));
        FillOutline(path);
    }

    internal virtual void FillRoundedRect(double x, double y, double width, double height, double radiusX, double radiusY)
    {
        FillOutline(BuildRoundedRectPath(x, y, width, height, radiusX, radiusY));
    }

    /// <summary>
    /// Gets the path of a polygon.
    /// </summary>
    /// <param name="xs">Array of integer representing the x-axis of the polygon.</param>
    /// <param name="ys">Array of integer representing the y-axis of the polygon.</param>
    /// <param name="count">Number of points.</param>
    /// <param name="close">Indicates whether to keep or close the path.</param>
    internal virtual System.Drawing.Drawing2D.GraphicsPath BuildPolygonPath(int[] xs, int[] ys, int count, bool close)
    {
        int index;
        // Winding mode fills every area with a nonzero winding number, so overlapping parts of a
        // self-crossing polygon are filled rather than alternating.
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
        // A count of zero or less returns an empty path. xs and ys must hold at least count
        // entries, otherwise indexing throws IndexOutOfRangeException.
        bool hasPoints = count > 0;
        if (hasPoints)
        {
            path.StartFigure();
            System.Drawing.PointF previous = new System.Drawing.PointF(xs[0], ys[0]);
            // When closing, a last point within 1 unit of the first on both axes is dropped,
            // because CloseFigure adds that segment anyway. With integer input the strict test
            // means the two points must be equal.
            bool lastIsFirst = close && System.Math.Abs(xs[count - 1] - previous.X) < 1 && System.Math.Abs(ys[count - 1] - previous.Y) < 1;
            if (lastIsFirst)
            {
                count -= 1;
            }
            // count may be one less than passed here. Each point is compared with the last point
            // kept, not with the previous input point.
            for (index = 1; index < count; index++)
            {
                // A point is kept only if it moves more than 1 unit on some axis, so a move of
                // exactly 1 is skipped. Example: (0,0), (1,1), (5,0) gives one segment from (0,0)
                // to (5,0). A single point, or points all within 1 unit, yields a started figure
                // with no segments.
                bool moved = System.Math.Abs(xs[index] - previous.X) > 1 || System.Math.Abs(ys[index] - previous.Y) > 1;
                if (moved)
                {
                    System.Drawing.PointF current = new System.Drawing.PointF(xs[index], ys[index]);
                    path.AddLine(previous, current);
                    previous = current;
                }
            }
            if (close)
            {
                // Closes back to the first point; this is why a duplicate last point was dropped
                // above.
                path.CloseFigure();
            }
        }
        return path;
    }

    internal System.Drawing.Drawing2D.GraphicsPath BuildPolylinePath(double[] xs, double[] ys, int count, bool close)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
        // Same winding path and empty-count handling as BuildPolygonPath, without dropping
        // duplicates or filtering by distance.
        bool hasPoints = count > 0;
        if (hasPoints)
        {
            path.StartFigure();
            System.Drawing.PointF previous = new System.Drawing.PointF((float)xs[0], (float)ys[0]);
            int index;
            for (index = 1; index < count; index++)
            {
                System.Drawing.PointF current = new System.Drawing.PointF((float)xs[index], (float)ys[index]);
                // Consecutive equal points still produce zero-length segments.
                path.AddLine(previous, current);
                previous = current;
            }
            if (close)
            {
                path.CloseFigure();
            }
        }
        return path;
    }

    /// <summary>
    /// Gets the path of a rounded rectangle.
    /// </summary>
    private System.Drawing.Drawing2D.GraphicsPath BuildRoundedRectPath(double x, double y, double width, double height, double rx, double ry)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // k puts each control point k·r from its corner, so (1 − k)·r ≈ 0.5523·r from the arc's
        // end point, the usual factor for approximating a quarter ellipse with one cubic curve.
        // Example: rx = 10 puts the top-right control point at x + width − 4.477, which is 5.523
        // past the end of the top edge.
        float k = 0.4477f;
        // The path runs clockwise on screen, with y pointing down: top edge, top-right corner,
        // right edge and so on. Each piece starts where the previous one ended.
        path.AddLine(new System.Drawing.PointF((float)(x + rx), (float)y), new System.Drawing.PointF((float)(x + width - rx), (float)y));
        path.AddBezier((float)(x + width - rx), (float)y, (float)(x + width - (rx * k)), (float)y, (float)(x + width), (float)(y + (ry * k)), (float)(x + width), (float)(y + ry));
        path.AddLine(new System.Drawing.PointF((float)(x + width), (float)(y + ry)), new System.Drawing.PointF((float)(x + width), (float)(y + height - ry)));
        path.AddBezier((float)(x + width), (float)(y + height - ry), (float)(x + width), (float)(y + height - (ry * k)), (float)(x + width - (rx * k)), (float)(y + height), (float)(x + width - rx), (float)(y + height));
        path.AddLine(new System.Drawing.PointF((float)(x + width - rx), (float)(y + height)), new System.Drawing.PointF((float)(x + rx), (float)(y + height)));
        path.AddBezier((float)(x + rx), (float)(y + height), (float)(x + (rx * k)), (float)(y + height), (float)(x), (float)(y + height - (ry * k)), (float)(x), (float)(y + height - ry));
        path.AddLine(new System.Drawing.PointF((float)x, (float)(y + height - ry)), new System.Drawing.PointF((float)x, (float)(y + ry)));
        // The last corner ends at (x + rx, y), where the top edge starts, so the outline meets
        // itself without a CloseFigure call. Radii over half the width or height make the straight
        // edges run backward; radii of 0 give square corners.
        path.AddBezier((float)x, (float)(y + ry), (float)x, (float)(y + (ry * k)), (float)(x + (rx * k)), (float)y, (float)(x + rx), (float)y);
        return path;
    }

    internal virtual void FillRectangleWithColor(float x, float y, float width, float height)
    {
        // The current default brush is saved so it can be restored after the fill.
        System.Drawing.Brush previous = GetDefaultBrush();
        // Fills with the stroke color, not the fill color, through a temporary SolidBrush.
        System.Drawing.SolidBrush temporary = new System.Drawing.SolidBrush(GetStrokeColor());
        SetFillBrush(temporary);
        FillRectangle(x, y, width, height);
        // Restoring goes through SetFillBrush, so it is skipped when previous is null or equals
        // the temporary brush. Otherwise the brush hooks fire again for the old brush.
        SetFillBrush(previous);
        // The temporary brush is disposed only if the restore replaced it. If it stayed as the
        // default, for example because previous was null, it is still in use and is left alive.
        if (!object.ReferenceEquals(GetDefaultBrush(), temporary))
        {
            temporary.Dispose();
        }
    }

    internal virtual void Save2()
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218630));
    }

    /// <summary>
    /// Adjust the stroke properties if necessary.
    /// </summary>
    internal virtual void ApplyPenChanges(System.Drawing.Pen pen)
    {
        float[] newPattern, oldPattern;
        bool dashChanged;
        int index, copyIndex;
        float width, miterLimit;
        System.Drawing.Drawing2D.DashCap dashCap;
        double[] pattern;
        // These values stand in when there is no current pen. A width, miter limit or dash offset
        // of -1 makes those settings count as changed, while Flat caps and a Bevel join count as
        // unchanged if the new pen uses them too.
        System.Drawing.Drawing2D.LineCap oldCap = System.Drawing.Drawing2D.LineCap.Flat;
        System.Drawing.Drawing2D.LineJoin oldJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
        System.Drawing.Drawing2D.DashCap oldDashCap = System.Drawing.Drawing2D.DashCap.Flat;
        float oldWidth = -1;
        float oldMiterLimit = -1;
        float oldDashOffset = -1;
        float dashOffset;
        oldPattern = null;
        bool hasPen = (object)outlinePen != null;
        if (hasPen)
        {
            oldCap = outlinePen.EndCap;
            oldJoin = outlinePen.LineJoin;
            oldWidth = outlinePen.Width;
            oldMiterLimit = outlinePen.MiterLimit;
            bool isCustom = outlinePen.DashStyle == System.Drawing.Drawing2D.DashStyle.Custom;
            if (isCustom)
            {
                // The old pattern is taken only for a Custom dash style, so an old pen with a
                // predefined dashed style counts as having no pattern.
                oldPattern = outlinePen.DashPattern;
            }
            oldDashOffset = outlinePen.DashOffset;
            oldDashCap = outlinePen.DashCap;
        }
        width = pen.Width;
        // Exact float comparison, so any difference in width triggers SetWidthChanged.
        bool widthChanged = !(oldWidth == width);
        if (widthChanged)
        {
            SetWidthChanged(width);
        }
        System.Drawing.Drawing2D.LineCap endCap = pen.EndCap;
        // Only EndCap is compared; a change to StartCap alone is not passed on.
        bool capChanged = !(oldCap == endCap);
        if (capChanged)
        {
            // With a custom dash pattern whose dash cap differs from the end cap, the dash cap is
            // sent as the line cap. The cast keeps its meaning because DashCap.Flat, Round and
            // Triangle have the same numeric values as LineCap.Flat, Round and Triangle.
            bool useDashCap = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Custom) && pen.DashPattern != null && (int)pen.EndCap != (int)pen.DashCap;
            if (useDashCap)
            {
                SetLineCap((System.Drawing.Drawing2D.LineCap)pen.DashCap);
            }
            else
            {
                SetLineCap(endCap);
            }
        }
        System.Drawing.Drawing2D.LineJoin lineJoin = pen.LineJoin;
        bool joinChanged = !(oldJoin == lineJoin);
        if (joinChanged)
        {
            SetLineJoin(lineJoin);
        }
        miterLimit = pen.MiterLimit;
        // A miter limit below 1 is never passed on, even when it changed.
        bool miterChanged = (oldMiterLimit != miterLimit) && miterLimit >= 1f;
        if (miterChanged)
        {
            SetMiterLimit(miterLimit);
        }

        dashOffset = pen.DashOffset;
        newPattern = null;
        dashCap = pen.DashCap;
        // The new pattern is read for any non-solid style, but the old one only for Custom. An old
        // and a new pen that both use a predefined style such as Dash therefore count as a pattern
        // appearing, and the dash is reapplied.
        bool isDashed = pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid;
        if (isDashed)
        {
            newPattern = pen.DashPattern;
        }
        // A change in offset, dash cap, pattern presence, pattern length or any element marks the
        // dash as changed. The element loop runs only when nothing else did and both patterns
        // exist with equal length.
        dashChanged = false;
        bool offsetChanged = !(oldDashOffset == dashOffset);
        if (offsetChanged)
        {
            dashChanged = true;
        }
        bool dashCapChanged = !(oldDashCap == dashCap);
        if (dashCapChanged)
        {
            dashChanged = true;
        }
        bool presenceChanged = (newPattern == null && oldPattern != null) || (newPattern != null && oldPattern == null);
        if (presenceChanged)
        {
            dashChanged = true;
        }
        bool lengthChanged = newPattern != null && oldPattern != null && !(newPattern.Length == oldPattern.Length);
        if (lengthChanged)
        {
            dashChanged = true;
        }
        bool compareItems = !dashChanged && newPattern != null && oldPattern != null;
        if (compareItems)
        {
            // The loop continues after the first difference; the result is the same.
            for (index = 0; index < newPattern.Length; index++)
            {
                bool itemChanged = oldPattern[index] != newPattern[index];
                if (itemChanged)
                {
                    dashChanged = true;
                }
            }
        }
        if (dashChanged)
        {
            bool hasPattern = newPattern != null;
            if (hasPattern)
            {
                // DashPattern is float[] and ApplyDashStyle takes double[], so values are widened
                // one by one. Example: old solid pen of width 1, new pen of width 2 with Custom
                // pattern {3, 1} and offset 0: SetWidthChanged(2) runs, the pattern appears, and
                // ApplyDashStyle({3, 1}, 0, cap, 2) follows.
                pattern = new double[newPattern.Length];
                for (copyIndex = 0; copyIndex < pattern.Length; copyIndex++)
                {
                    pattern[copyIndex] = newPattern[copyIndex];
                }
                ApplyDashStyle(pattern, dashOffset, dashCap, width);
            }
            else
            {
                // Going back to a solid line sends an empty pattern and offset 0, which tells a
                // subclass to stop dashing.
                ApplyDashStyle(new double[0], 0, dashCap, width);
            }
        }
    }

    internal virtual void SetWidthChanged(float width)
    {
        // Receives the new width from ApplyPenChanges; lineWidth is not updated here.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218683));
    }

    internal virtual void HandleException(System.Exception exception)
    {
        // A NotSupportedException is turned into a report and execution continues; every other
        // exception is wrapped and thrown.
        bool notSupported = (object)exception is System.NotSupportedException;
        if (notSupported)
        {
            ReportError(exception);
        }
        else
        {
            RethrowError(exception);
        }
    }

    internal virtual void ReportError(System.Exception exception)
    {
        // Only the message text is passed on; the exception's type and stack trace are dropped.
        ReportMessage(exception.Message);
    }

    /// <summary>
    /// Empty in the base class, so every default hook that reports here has no visible effect
    /// unless a subclass overrides this method.
    /// </summary>
    internal virtual void ReportMessage(string message)
    {
    }

    internal virtual void RethrowError(System.Exception exception)
    {
        string message = StringDecoder2.DecodeString(1580218833);
        // The original exception becomes InnerException. The outer message is a fixed string from
        // StringDecoder2 and does not include the original message.
        throw new System.Exception(message, exception);
    }

    internal virtual void SetLineCap(System.Drawing.Drawing2D.LineCap cap)
    {
        // Called by ApplyPenChanges with either the new EndCap or the converted DashCap.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218872));
    }

    internal virtual void SetLineJoin(System.Drawing.Drawing2D.LineJoin join)
    {
        // Called by ApplyPenChanges only when the join differs from the old pen's join, or from
        // Bevel when there was no pen.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218772));
    }

    internal virtual void SetMiterLimit(float limit)
    {
        // Receives only limits of 1 or more from ApplyPenChanges.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218803));
    }

    internal virtual void ApplyDashStyle(double[] pattern, double offset, System.Drawing.Drawing2D.DashCap cap, float width)
    {
        // When the new pen is solid, pattern is empty and offset is 0; the pen width is passed
        // along with the pattern.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218468));
    }

    internal virtual void ApplySolidBrush(System.Drawing.SolidBrush brush)
    {
        // Reached from SetFillBrush after defaultBrush has already been set to this brush.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218371));
    }

    internal virtual void SetBrush(System.Drawing.Drawing2D.LinearGradientBrush brush)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218419));
    }

    internal virtual void SetPathGradientBrush(System.Drawing.Drawing2D.PathGradientBrush brush)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218618));
    }

    internal virtual void SetBrush(WrappedBrush2 brush)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580218531));
    }

    internal virtual void SetBrush(System.Drawing.TextureBrush brush)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219244));
    }

    internal virtual void SetHatchBrush(System.Drawing.Drawing2D.HatchBrush brush)
    {
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219244));
    }

    internal virtual void ApplyBrush(System.Drawing.Brush brush)
    {
        // Fallback for brush types that match none of the tests in SetFillBrush.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219166));
    }

    /// <summary>
    /// Applies the transform state for the specified component.
    /// </summary>
    /// <param name="state">The transform state.</param>
    /// <param name="name">Component name</param>
    internal virtual void ApplyTransformNamed(FontBase3 state, string name)
    {
        // Reports only; the state and the name are not stored.
        ReportMessage(GetType().ToString() + StringDecoder2.DecodeString(1580219187));
    }

    internal bool IsActive
    {
        get
        {
            object[] args = new object[1];
            args[0] = this;
            // Passes this element as the only argument to a handler that the ArgumentInvoker from
            // ResourceLoader7 resolves by stream and token. The result is unboxed to bool, so a
            // null result throws NullReferenceException and a non-bool result throws
            // InvalidCastException.
            bool result = (bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetStream(), "c#.93Ci+'-", args);
            return result;
        }
    }

    internal virtual long GetLength()
    {
        // Base devices report a length of zero.
        long length = 0L;
        return length;
    }

    internal virtual void Notify(ScopeEntry entry)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = entry;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream stream = ResourceLoader7.GetStream();
        string token = "I;We8Ci+'+";
        // Same dispatch as IsActive but with two arguments, this element and the entry, and no
        // return value.
        invoker.InvokeVoid(stream, token, args);
    }

    internal virtual ScopeEntry ResolveTarget()
    {
        object[] args = new object[1];
        args[0] = this;
        // The handler's result is cast to ScopeEntry; null passes through, and any other type
        // throws InvalidCastException.
        ScopeEntry result = (ScopeEntry)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetStream(), "2K!8FCi+'+", args);
        return result;
    }

    internal virtual void NotifyOwner(ExecutionMode mode)
    {
        object[] args = new object[2];
        args[0] = this;
        // The enum value is boxed into the argument array next to this element, and dispatch uses
        // the same invoker and stream as Notify with its own token.
        args[1] = (object)mode;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream stream = ResourceLoader7.GetStream();
        string token = "_JX+(Ci+'+";
        invoker.InvokeVoid(stream, token, args);
    }
}
