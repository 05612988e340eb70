using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides the base implementation of drawing elements.
/// </summary>
internal abstract class DrawingElement
{
    internal static readonly Size DefaultSize = new Size(595, 842);
    internal static string EmptyText = string.Empty;
    private EventPayload m_oPayload;
    internal Annotation4 Elements;
    internal string Id;
    internal CanvasState Clip;
    internal Size Dimensions = DefaultSize;
    internal Color Tint = Color.Empty;
    /// <summary>
    /// Replaced by a black brush in every constructor except the copy constructor, which takes the
    /// source's fill.
    /// </summary>
    internal Brush Fill = new SolidBrush(Color.Empty);
    internal float m_oLineWidth;
    internal Pen OutlinePen;
    internal Brush Background;
    internal ClipRegion2 m_oTexteFilling;
    internal BlendMode6 Blend;
    internal float Rotation;
    internal Matrix Transform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
    internal bool Visible = true;
    private SettingsStore attributeTable = new SettingsStore();

    /// <summary>
    /// Initializes a new instance of the <see cref="DrawingElement"/> class.
    /// </summary>
    /// <param name="size">The size.</param>
    public DrawingElement(Size size)
    {
        // A zero width or height keeps DefaultSize. Negative sizes are accepted as given.
        if ((size.Width != 0) && (size.Height != 0))
        {
            this.Dimensions = size;
        }
        // ResetDefaults overrides the field initializers, so fill becomes black instead of
        // Color.Empty and scale becomes 1.
        ResetDefaults();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DrawingElement"/> class.
    /// </summary>
    internal DrawingElement()
    {
        ResetDefaults();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DrawingElement"/> class.
    /// </summary>
    /// <param name="source">The source.</param>
    internal DrawingElement(DrawingElement source)
    {
        // Copies share the property table, fill brush, clip, effect and payload with the source;
        // only the pen is cloned, so pen changes stay local. ResetDefaults is not called here, so
        // transform, blend, rotation and background keep the field initializers, and scale is 0
        // rather than the 1 that ResetDefaults sets.
        this.Dimensions = new Size(source.GetDimensions().Width, source.GetDimensions().Height);
        this.Clip = source.Clip;
        // The table is shared, not copied, so LoadProperties on either element changes both until
        // one of them calls ReplaceProperties.
        this.attributeTable = source.attributeTable;
        this.Id = source.Id;
        this.Tint = source.Tint;
        this.Fill = source.Fill;
        this.OutlinePen = (Pen)source.GetOutlinePen().Clone();
        this.m_oTexteFilling = source.m_oTexteFilling;
        this.Clip = source.Clip;
        this.m_oPayload = source.m_oPayload;
        this.Visible = source.Visible;
    }

    internal virtual void Reset()
    {
        ResetDefaults();
    }

    internal virtual void SetVisible(bool visible)
    {
        Visible = visible;
        // Changing visibility also resets tint, fill, pen, scale, transform, blend and rotation,
        // so set those after calling SetVisible.
        ResetDefaults();
    }

    internal bool IsVisible()
    {
        return Visible;
    }

    /// <summary>
    /// Fields are assigned directly, bypassing SetFill and SetOutlinePen, so subclasses get no
    /// ApplyBrush or pen-setter calls for these defaults.
    /// </summary>
    internal void ResetDefaults()
    {
        this.Tint = Color.Empty;
        this.Fill = new SolidBrush(Color.Black);
        this.m_oLineWidth = 1;
        this.Background = null;
        this.Transform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
        this.Blend = BlendMode6.Normal;
        this.Rotation = 0;
        this.OutlinePen = new Pen(new SolidBrush(Color.Black), 1);
        // New pens have square start and end caps, so stroked lines extend half the pen width past
        // each end. Dash caps are flat.
        this.OutlinePen.SetLineCap(LineCap.Square, LineCap.Square, DashCap.Flat);
    }

    internal virtual void SetClip(CanvasState clip)
    {
        this.Clip = clip;
    }

    internal CanvasState GetClip()
    {
        return this.Clip;
    }

    /// <summary>
    /// Loads the properties.
    /// </summary>
    /// <param name="values">The values.</param>
    internal virtual void LoadProperties(System.Collections.Generic.Dictionary<string, object> values)
    {
        // Null leaves the table unchanged. Otherwise the entries are merged into the existing
        // ones.
        if (values == null) return;
        attributeTable.MergeFrom(values);
    }

    /// <summary>
    /// Returns the live table, not a copy. Changes made through it affect this element and any copy
    /// that shares the table.
    /// </summary>
    internal virtual Dictionary<string, object> GetProperties()
    {
        return attributeTable;
    }

    /// <summary>
    /// Replaces the properties.
    /// </summary>
    /// <param name="dictionary">The dictionary.</param>
    internal void ReplaceProperties(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        // A fresh table ends any sharing with copies made by the copy constructor.
        attributeTable = new SettingsStore();
        attributeTable.MergeFrom(dictionary);
    }

    /// <summary>
    /// Gets the string attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal string GetString(string name)
    {
        return attributeTable.GetRawString(name);
    }

    /// <summary>
    /// Gets the color attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal Color GetColor(string name)
    {
        return attributeTable.GetColor(name);
    }

    /// <summary>
    /// Gets the rectangle attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal RectangleF GetRectangle(string name)
    {
        return attributeTable.GetRectangleF(name);
    }

    /// <summary>
    /// Gets the integer rectangle attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal IntRect GetResource(string name)
    {
        return attributeTable.GetIntRect(name);
    }


    /// <summary>
    /// Gets the size attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal Size GetSize(string name)
    {
        return attributeTable.GetSize(name);
    }

    /// <summary>
    /// Gets the integer attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal int GetInt(string name)
    {
        return attributeTable.GetInt(name);
    }

    /// <summary>
    /// Gets the double attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal double GetDouble(string name)
    {
        return attributeTable.GetDouble(name);
    }

    /// <summary>
    /// Gets the matrix attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal System.Drawing.Drawing2D.Matrix GetMatrix(string name)
    {
        return attributeTable.GetMatrix(name);
    }

    /// <summary>
    /// Gets the boolean attribute.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    internal bool GetBool(string name)
    {
        return attributeTable.GetBool(name);
    }

    /// <summary>
    /// Clears the attributes.
    /// </summary>
    internal void ClearProperties()
    {
        attributeTable.Clear();
    }

    internal string GetCaption()
    {
        return Id;
    }

    /// <summary>
    /// Sets the caption.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetCaption(string value)
    {
        // Null keeps the current Id.
        if (value != null) Id = value;
    }

    internal virtual Size GetDimensions()
    {
        return Dimensions;
    }
    internal virtual void SetDimensions(Size size)
    {
        this.Dimensions = size;
    }

    internal virtual bool CanEdit()
    {
        return true;
    }

    /// <summary>
    /// Gets or sets the tint color.
    /// </summary>
    /// <value>The tint color.</value>
    internal virtual Color GetTint()
    {
        return this.Tint;
    }

    internal virtual void SetTint(Color value)
    {
        this.Tint = value;
    }

    /// <summary>
    /// Gets or sets the scale.
    /// </summary>
    /// <value>The scale.</value>
    internal virtual float GetScale()
    {
        return m_oLineWidth;
    }

    /// <summary>
    /// Scale is stored in m_oLineWidth, which ResetDefaults sets to 1.
    /// </summary>
    internal virtual void SetScale(float value)
    {
        this.m_oLineWidth = value;
    }

    /// <summary>
    /// Gets or sets the stroke style.
    /// </summary>
    /// <value>The stroke style.</value>
    internal virtual Pen GetOutlinePen()
    {
        return this.OutlinePen;
    }

    /// <summary>
    /// Pen does not override Equals, so only the same instance is skipped. A different pen with
    /// identical settings still goes through ApplyPenSettings, and a null pen throws here.
    /// </summary>
    internal virtual void SetOutlinePen(Pen value)
    {
        if (value.Equals(OutlinePen))
            return;

        // ApplyPenSettings compares against the current OutlinePen, so it must run before the
        // assignment below.
        this.ApplyPenSettings(value);

        this.OutlinePen = value;
    }

    /// <summary>
    /// Gets or sets the fill style.
    /// </summary>
    /// <value>The fill style.</value>
    internal virtual Brush GetFill()
    {
        return this.Fill;
    }

    /// <summary>
    /// A null brush or the current brush instance is ignored. Fill is assigned before ApplyBrush,
    /// so an override that calls GetFill sees the new brush.
    /// </summary>
    internal virtual void SetFill(Brush value)
    {
        if ((value == null) || (value.Equals(GetFill())))
            return;

        this.Fill = value;

        // We have to consider the followings because they have same base class
        if (value is System.Drawing.SolidBrush)
        {
            // The cast selects the typed ApplyBrush overload. Overloads bind on the static type,
            // so without the cast every branch would reach ApplyBrush(Brush).
            this.ApplyBrush((System.Drawing.SolidBrush)value);
        }
        else if (value is GradientBrushWrapper)
        {
            this.ApplyBrush((GradientBrushWrapper)value);
        }
        else if (value is System.Drawing.Drawing2D.LinearGradientBrush)
        {
            this.ApplyBrush((System.Drawing.Drawing2D.LinearGradientBrush)value);
        }
        else if (value is PathGradientBrush)
        {
            this.ApplyBrush((PathGradientBrush)value);
        }
        else if (value is System.Drawing.TextureBrush)
        {
            this.ApplyBrush((System.Drawing.TextureBrush)value);
        }
        else if (value is System.Drawing.Drawing2D.HatchBrush)
        {
            this.ApplyBrush((System.Drawing.Drawing2D.HatchBrush)value);
        }
        else
        {
            // Any brush type not matched above reaches the Brush overload.
            this.ApplyBrush(value);
        }
    }

    internal virtual Brush GetBackground()
    {
        return this.Background;
    }

    internal virtual void SetBackground(Brush value)
    {
        this.Background = value;
    }

    internal virtual ClipRegion2 GetEffect()
    {
        return this.m_oTexteFilling;
    }

    internal virtual void SetEffect(ClipRegion2 value)
    {
        this.m_oTexteFilling = value;
    }

    /// <summary>
    /// Gets or sets the transformation.
    /// </summary>
    /// <value>The transformation.</value>
    internal virtual Matrix GetTransform()
    {
        return this.Transform;
    }

    internal virtual void SetTransform(Matrix value)
    {
        this.Transform = value;
    }

    /// <summary>
    /// Gets or sets the blend mode.
    /// </summary>
    /// <value>The blend mode.</value>
    internal virtual BlendMode6 GetBlend()
    {
        return this.Blend;
    }

    internal virtual void SetBlend(BlendMode6 value)
    {
        this.Blend = value;
    }

    /// <summary>
    /// Gets or sets the rotation.
    /// </summary>
    /// <value>The rotation.</value>
    internal virtual float GetRotation()
    {
        return this.Rotation;
    }

    internal virtual void SetRotation(float value)
    {
        this.Rotation = value;
    }

    /// <summary>
    /// Duplicates the element.
    /// </summary>
    /// <returns></returns>
    internal virtual DrawingElement Duplicate()
    {
        // The base version only reports, so callers must handle a null result.
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845047931));
        return null;
    }

    /// <summary>
    /// Applies the matrix to the path.
    /// </summary>
    /// <param name="matrix">The matrix.</param>
    /// <param name="path">The path.</param>
    internal virtual void ApplyPath(Matrix matrix, GraphicsPath path)
    {
    }

    /// <summary>
    /// Applies the matrix.
    /// </summary>
    /// <param name="matrix">The matrix.</param>
    internal virtual void ApplyMatrix(Matrix matrix)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845047901));
    }

    /// <summary>
    /// Creates the matrix.
    /// </summary>
    /// <returns></returns>
    internal virtual Matrix CreateMatrix()
    {
        // The base version only reports, so callers must handle a null result.
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049781));
        return null;
    }

    /// <summary>
    /// Sets the matrix.
    /// </summary>
    /// <param name="matrix">The matrix.</param>
    internal virtual void SetMatrix(Matrix matrix)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049741));
    }

    /// <summary>
    /// Moves the position.
    /// </summary>
    /// <param name="toX">To X.</param>
    /// <param name="toY">To Y.</param>
    internal virtual void MoveTo(double toX, double toY)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049826));
    }

    /// <summary>
    /// Rotates by the specified angle.
    /// </summary>
    /// <param name="angle">The angle.</param>
    internal virtual void Rotate(double angle)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049799));
    }

    /// <summary>
    /// Rotates by the specified angle around the given point.
    /// </summary>
    /// <param name="angle">The angle.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    internal virtual void RotateAround(double angle, double x, double y)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049630));
    }

    /// <summary>
    /// Draws a line.
    /// </summary>
    /// <param name="toX">To X.</param>
    /// <param name="toY">To Y.</param>
    internal virtual void LineTo(double toX, double toY)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049707));
    }

    /// <summary>
    /// Adds the point.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    internal virtual void AddPoint(double x, double y)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049676));
    }

    /// <summary>
    /// Closes the path.
    /// </summary>
    internal virtual void ClosePath()
    {
        ReportError(GetType().ToString() + StringTable5.Lookup(-845049517));
    }

    /// <summary>
    /// Adds the path.
    /// </summary>
    /// <param name="path">The graphics path.</param>
    internal virtual void AddPath(GraphicsPath path)
    {
        ReportError(GetType().ToString() + StringTable5.Lookup(-845049473));
    }

    /// <summary>
    /// Draws the path.
    /// </summary>
    /// <param name="path">The path.</param>
    internal virtual void DrawPath(GraphicsPath path)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049572));
    }

    /// <summary>
    /// Fills the path.
    /// </summary>
    /// <param name="path">The path.</param>
    internal virtual void FillPath(GraphicsPath path)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049540));
    }

    /// <summary>
    /// Draws the text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    internal virtual void DrawText(string text, double x, double y)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049380));
    }

    /// <summary>
    /// Draws the text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="size">The size.</param>
    /// <param name="mesh">The mesh.</param>
    /// <param name="scale">The scale flag.</param>
    internal virtual void DrawText(string text, double x, double y, double size, MeshData mesh, bool scale)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049380));
    }

    /// <summary>
    /// Draws the specified image.
    /// </summary>
    /// <param name="bitmap">The image.</param>
    /// <param name="transformation">The transformation.</param>
    /// <param name="transparent">The transparent color.</param>
    internal virtual void DrawImage2(Bitmap bitmap, Matrix transformation, Color transparent)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049466));
    }

    /// <summary>
    /// Draws the specified tagged image.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <param name="name">The name.</param>
    /// <param name="image">The image.</param>
    /// <param name="transformation">The transformation.</param>
    internal virtual void DrawTagged(object tag, string name, Bitmap image, Matrix transformation)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049439));
    }

    internal virtual void BeginPath()
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049258));
    }

    internal virtual void NewSubPath()
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049219));
    }

    internal virtual void BeginClip()
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049306));
    }

    internal virtual void EndClip()
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049149));
    }

    /// <summary>
    /// The abort flag is ignored here, and both overloads end in EndClip().
    /// </summary>
    internal virtual void EndClip(bool abort)
    {
        EndClip();
    }

    internal virtual void SetLink(string value)
    {
        ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049118));
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return this.GetType().Name;
    }

    /// <summary>
    /// Draws the arc.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="beginAngle">The begin angle.</param>
    /// <param name="sweepAngle">The sweep angle.</param>
    internal virtual void DrawArc(double x, double y, double width, double height, double beginAngle, double sweepAngle)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // Coordinates are narrowed to float, so values with more than about seven significant
        // digits lose precision. Angles are in degrees.
        path.AddArc((float)x, (float)y, (float)width, (float)height, (float)beginAngle, (float)sweepAngle);
        DrawPath(path);
    }

    /// <summary>
    /// Draw a line from (x0, y0) to (x1, y1).
    /// </summary>
    /// <param name="x0">The x0.</param>
    /// <param name="y0">The y0.</param>
    /// <param name="x1">The x1.</param>
    /// <param name="y1">The y1.</param>
    internal virtual void DrawLine(double x0, double y0, double x1, double y1)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddLine((float)x0, (float)y0, (float)x1, (float)y1);
        DrawPath(path);
    }

    /// <summary>
    /// Draw an ellipse on the bounding rectangle.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    internal virtual void DrawEllipse(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse((float)x, (float)y, (float)width, (float)height);
        DrawPath(path);
    }


    /// <summary>
    /// Draw a polyline.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void DrawPolyline(int[] xArray, int[] yArray, int length)
    {
        DrawPath(BuildPath(xArray, yArray, length, false));
    }

    /// <summary>
    /// Draws the polyline.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void DrawPolyline(double[] xArray, double[] yArray, int length)
    {
        DrawPath(BuildPath(xArray, yArray, length, false));
    }

    /// <summary>
    /// Draws a closed polygon.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void DrawPolygon(int[] xArray, int[] yArray, int length)
    {
        DrawPath(BuildPath(xArray, yArray, length, true));
    }

    /// <summary>
    /// Draws a closed polygon.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void DrawPolygon(double[] xArray, double[] yArray, int length)
    {
        DrawPath(BuildPath(xArray, yArray, length, true));
    }

    /// <summary>
    /// Draw a rectangle with the left top corner (x, y), width and height.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    internal virtual void DrawRectangle(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddRectangle(new RectangleF((float)x, (float)y, (float)width, (float)height));
        DrawPath(path);
    }

    /// <summary>
    /// Draws the rounded rectangle.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="radiusX">The horizontal corner radius.</param>
    /// <param name="radiusY">The vertical corner radius.</param>
    internal virtual void DrawRoundedRectangle(double x, double y, double width, double height, double radiusX, double radiusY)
    {
        // Uses the same path as FillRoundedRectangle, so the two outlines always match.
        DrawPath(this.GetRoundedRectClipPath(x, y, width, height, radiusX, radiusY));
    }


    /// <summary>
    /// Fills an arc with the given bounding rectangle
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="beginAngle">The begin angle.</param>
    /// <param name="sweepAngle">The sweep angle.</param>
    internal virtual void FillArc(double x, double y, double width, double height, double beginAngle, double sweepAngle)
    {
        // A filled open arc is closed with a straight chord, so this fills a segment, not a pie
        // slice. Angles are in degrees, measured clockwise from the x-axis.
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddArc((float)x, (float)y, (float)width, (float)height, (float)beginAngle, (float)sweepAngle);
        FillPath(path);
    }

    /// <summary>
    /// Fills the ellipse with the given bounding rectangle.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    internal virtual void FillEllipse(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
        p.AddEllipse((float)x, (float)y, (float)width, (float)height);
        FillPath(p);
    }

    /// <summary>
    /// Fills the polygon.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void FillPolygon(int[] xArray, int[] yArray, int length)
    {
        FillPath(BuildPath(xArray, yArray, length, true));
    }

    /// <summary>
    /// Fills the polygon.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    internal virtual void FillPolygon(double[] xArray, double[] yArray, int length)
    {
        FillPath(BuildPath(xArray, yArray, length, true));
    }

    /// <summary>
    /// Fills a rectangle with the left top corner (x, y), width and height.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    internal virtual void FillRectangle(double x, double y, double width, double height)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(FillMode.Winding);
        path.AddRectangle(new RectangleF((float)x, (float)y, (float)width, (float)height));
        FillPath(path);
    }

    /// <summary>
    /// Fills the rounded rect.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="radiusX">The horizontal corner radius.</param>
    /// <param name="radiusY">The vertical corner radius.</param>
    internal virtual void FillRoundedRectangle(double x, double y, double width, double height, double radiusX, double radiusY)
    {
        FillPath(this.GetRoundedRectClipPath(x, y, width, height, radiusX, radiusY));
    }

    /// <summary>
    /// Converts to path.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    /// <param name="closed">if set to <c>true</c> [closed].</param>
    /// <returns></returns>
    internal virtual System.Drawing.Drawing2D.GraphicsPath BuildPath(int[] xArray, int[] yArray, int length, bool closed)
    {
        // Merges near-duplicate integer points. A vertex is added only when it differs from the
        // last kept vertex by more than 1 on either axis, so (0,0),(1,1),(5,0) gives one segment
        // from (0,0) to (5,0). Length 0 gives an empty path, and length must not exceed either
        // array.
        System.Drawing.Drawing2D.GraphicsPath m_oPath = new System.Drawing.Drawing2D.GraphicsPath(FillMode.Winding);
        if (length > 0)
        {
            m_oPath.StartFigure();
            System.Drawing.PointF m_oStartPoint = new System.Drawing.PointF(xArray[0], yArray[0]);
            // When closing, a last point less than 1 away from the first is dropped because
            // CloseFigure adds that edge anyway. With integer input only an exact repeat of the
            // first point is dropped.
            if ((closed) && (System.Math.Abs(xArray[length - 1] - m_oStartPoint.X) < 1.0) && (System.Math.Abs(yArray[length - 1] - m_oStartPoint.Y) < 1.0))
            {
                length--;
            }
            // Each point is compared with the last kept vertex, not with the previous input point.
            // For (0,0),(1,0),(2,0) the point (1,0) is skipped because its difference is not more
            // than 1, and (2,0) is kept.
            for (int i = 1; i < length; i++)
            {
                if ((System.Math.Abs(xArray[i] - m_oStartPoint.X) > 1.0) || (System.Math.Abs(yArray[i] - m_oStartPoint.Y) > 1.0))
                {
                    System.Drawing.PointF m_oEndPoint = new System.Drawing.PointF(xArray[i], yArray[i]);
                    m_oPath.AddLine(m_oStartPoint, m_oEndPoint);
                    m_oStartPoint = m_oEndPoint;
                }
            }
            if (closed)
            {
                m_oPath.CloseFigure();
            }
        }
        return m_oPath;
    }

    /// <summary>
    /// Converts to path.
    /// </summary>
    /// <param name="xArray">The x array.</param>
    /// <param name="yArray">The y array.</param>
    /// <param name="length">The length.</param>
    /// <param name="closed">if set to <c>true</c> [closed].</param>
    /// <returns></returns>
    internal System.Drawing.Drawing2D.GraphicsPath BuildPath(double[] xArray, double[] yArray, int length, bool closed)
    {
        // This overload keeps every point, including repeats and a closing point equal to the
        // first. Only the int overload filters.
        System.Drawing.Drawing2D.GraphicsPath m_oPath = new System.Drawing.Drawing2D.GraphicsPath(FillMode.Winding);
        if (length > 0)
        {
            m_oPath.StartFigure();
            System.Drawing.PointF m_oStartPoint = new System.Drawing.PointF((float)xArray[0], (float)yArray[0]);
            for (int i = 1; i < length; i++)
            {
                System.Drawing.PointF m_oEndPoint = new System.Drawing.PointF((float)xArray[i], (float)yArray[i]);
                m_oPath.AddLine(m_oStartPoint, m_oEndPoint);
                m_oStartPoint = m_oEndPoint;
            }
            if (closed)
            {
                m_oPath.CloseFigure();
            }
        }
        return m_oPath;
    }

    /// <summary>
    /// Builds a rounded rectangle with the given left top corner (x, y), width, height and the corner radii.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="radiusX">The horizontal corner radius.</param>
    /// <param name="radiusY">The vertical corner radius.</param>
    /// <returns></returns>
    private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectClipPath(double x, double y, double width, double height, double radiusX, double radiusY)
    {
        // Traces the top line, then the top-right corner, right line, bottom-right corner, bottom
        // line, bottom-left corner, left line and top-left corner. The last curve ends where the
        // first line starts, and the figure is not explicitly closed. Radii are used as given, so
        // callers keep radiusX at most width/2 and radiusY at most height/2, or opposite edges
        // cross.
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // Control points sit 0.4477 of the radius from the corner, which is 0.5523 of the radius
        // from where each curve leaves its straight edge. This is the usual cubic approximation of
        // a quarter ellipse. With x+width 100 and radiusX 10, the top-right curve starts at 90 and
        // its first control point is at 95.523.
        float controlPointCoefficient = 0.4477f;

        path.AddLine(
            new System.Drawing.PointF((float)(x + radiusX), (float)y),
            new System.Drawing.PointF((float)(x + width - radiusX), (float)y));
        path.AddBezier(
            (float)(x + width - radiusX),
            (float)y,
            (float)(x + width - radiusX * controlPointCoefficient),
            (float)y,
            (float)(x + width),
            (float)(y + radiusY * controlPointCoefficient),
            (float)(x + width),
            (float)(y + radiusY));

        path.AddLine(
            new System.Drawing.PointF((float)(x + width), (float)(y + radiusY)),
            new System.Drawing.PointF((float)(x + width), (float)(y + height - radiusY)));
        path.AddBezier(
            (float)(x + width),
            (float)(y + height - radiusY),
            (float)(x + width),
            (float)(y + height - radiusY * controlPointCoefficient),
            (float)(x + width - radiusX * controlPointCoefficient),
            (float)(y + height),
            (float)(x + width - radiusX),
            (float)(y + height));

        path.AddLine(
            new System.Drawing.PointF((float)(x + width - radiusX), (float)(y + height)),
            new System.Drawing.PointF((float)(x + radiusX), (float)(y + height)));
        path.AddBezier(
            (float)(x + radiusX),
            (float)(y + height),
            (float)(x + radiusX * controlPointCoefficient),
            (float)(y + height),
            (float)(x),
            (float)(y + height - radiusY * controlPointCoefficient),
            (float)(x),
            (float)(y + height - radiusY));

        path.AddLine(
            new System.Drawing.PointF((float)x, (float)(y + height - radiusY)),
            new System.Drawing.PointF((float)x, (float)(y + radiusY)));
        path.AddBezier(
            (float)x,
            (float)(y + radiusY),
            (float)x,
            (float)(y + radiusY * controlPointCoefficient),
            (float)(x + radiusX * controlPointCoefficient),
            (float)y,
            (float)(x + radiusX),
            (float)y);

        return path;
    }


    /// <summary>
    /// Fills a rectangle with the left top corner (x, y), width and height in the tint color.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    internal virtual void FillRectangleSolid(float x, float y, float width, float height)
    {
        // The tint brush goes through SetFill so the subclass sees it, and the saved brush is
        // restored the same way. If the saved fill were null, SetFill would ignore it and the tint
        // brush would stay. With the default tint Color.Empty, the brush has alpha 0.
        System.Drawing.Brush fillStyle = this.GetFill();
        this.SetFill(new System.Drawing.SolidBrush(this.GetTint()));
        FillRectangle(x, y, width, height);
        this.SetFill(fillStyle);
    }


    /// <summary>
    /// Flushes the output.
    /// </summary>
    internal virtual void Flush()
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049206));
    }

    /// <summary>
    /// Updates the pen.
    /// </summary>
    /// <param name="value">The value.</param>
    internal virtual void ApplyPenSettings(System.Drawing.Pen value)
    {
        // Forwards to the subclass setters only the aspects in which the incoming pen differs from
        // the current OutlinePen. It runs before OutlinePen is replaced, so OutlinePen still holds
        // the old values.
        Pen oldPen = value;
        System.Drawing.Drawing2D.LineCap oldEdpointCap = LineCap.Flat;
        System.Drawing.Drawing2D.LineJoin oldLineJoin = LineJoin.Bevel;
        System.Drawing.Drawing2D.DashCap oldDashCap = DashCap.Flat;
        // With no current pen, the -1 values make width, miter limit and dash offset always count
        // as changed. A Flat end cap, Bevel join or Flat dash cap matches the defaults above and
        // is not forwarded.
        float oldWidth = -1f;
        float oldMiterLimit = -1f;
        float oldDashOffset = -1f;
        float[] oldDashPattern = null;
        if (OutlinePen != null)
        {
            oldEdpointCap = OutlinePen.EndCap;
            oldLineJoin = OutlinePen.LineJoin;
            oldWidth = OutlinePen.Width;
            oldMiterLimit = OutlinePen.MiterLimit;
            // The old pattern is read only for a Custom dash style, while the new one is read for
            // any non-Solid style. Switching to a predefined style such as Dash therefore always
            // counts as a change.
            if (OutlinePen.DashStyle == DashStyle.Custom)
                oldDashPattern = OutlinePen.DashPattern;
            oldDashOffset = OutlinePen.DashOffset;
            oldDashCap = OutlinePen.DashCap;
        }

        // Updates the width
        float lineWidth = oldPen.Width;
        if (oldWidth != lineWidth)
        {
            this.SetPenWidth(lineWidth);
        }

        // Updates the end point cap
        LineCap endPointCap = oldPen.EndCap;
        // Only EndCap is compared and forwarded; StartCap is never read.
        if (oldEdpointCap != endPointCap)
        {
            // For a custom dash whose end cap differs from its dash cap, the dash cap is sent as
            // the line cap. The cast goes by number, so DashCap.Round (2) becomes LineCap.Round
            // (2) and DashCap.Triangle (3) becomes LineCap.Triangle (3).
            if (oldPen.DashStyle == DashStyle.Custom && oldPen.DashPattern != null && (int)oldPen.EndCap != (int)oldPen.DashCap)
                this.SetLineCap((System.Drawing.Drawing2D.LineCap)oldPen.DashCap);
            else
                this.SetLineCap(endPointCap);
        }

        // Updates the line join
        System.Drawing.Drawing2D.LineJoin lineJoin = oldPen.LineJoin;
        if (oldLineJoin != lineJoin)
        {
            this.SetLineJoin(lineJoin);
        }

        // set miter limit
        float miterLimit = oldPen.MiterLimit;
        // Miter limits below 1 are never forwarded, so the subclass keeps its previous limit.
        if (oldMiterLimit != miterLimit && miterLimit >= 1)
        {
            this.SetMiterLimit(miterLimit);
        }

        // Updates the line dash, dash offset and dash cap
        float dashOffset = oldPen.DashOffset;
        float[] dashPattern = null;
        DashCap dashCap = oldPen.DashCap;
        if (oldPen.DashStyle != DashStyle.Solid)
        {
            dashPattern = oldPen.DashPattern;
        }
        // Check if updating of line dash is required
        bool change = false;
        if (oldDashOffset != dashOffset) change = true;
        if (oldDashCap != dashCap) change = true;
        // A null pattern differs from a non-null one. Patterns of equal length are compared
        // element by element below, which is why that loop can index both arrays.
        if ((dashPattern == null && oldDashPattern != null) || (dashPattern != null && oldDashPattern == null)) change = true;
        if (dashPattern != null && oldDashPattern != null && dashPattern.Length != oldDashPattern.Length) change = true;
        if (!change && dashPattern != null && oldDashPattern != null)
        {
            for (int i = 0; i < dashPattern.Length; i++)
            {
                if (oldDashPattern[i] != dashPattern[i]) change = true;
            }
        }

        if (change)
        {
            // The float pattern is widened to double and sent with the offset and the new width. A
            // change of dash cap or offset alone still resends the whole pattern.
            if (dashPattern != null)
            {
                double[] newDashPattern = new double[dashPattern.Length];
                for (int i = 0; i < newDashPattern.Length; i++)
                {
                    newDashPattern[i] = dashPattern[i];
                }
                this.SetDashPattern(newDashPattern, dashOffset, dashCap, lineWidth);
            }
            else
            {
                // With no pattern, an empty array and phase 0 are sent, which drops any dash
                // offset.
                this.SetDashPattern(new double[0], 0, dashCap, lineWidth);
            }
        }
    }

    internal virtual void SetPenWidth(float width)
    {
        this.ReportError(GetType().ToString() + StringTable5.Lookup(-845049153));
    }

    /// <summary>
    /// Handles the specified exception.
    /// </summary>
    /// <param name="ex">The exception.</param>
    internal virtual void HandleException(System.Exception ex)
    {
        // NotSupportedException is only reported and then swallowed. Any other exception is
        // wrapped and rethrown.
        if (ex is NotSupportedException)
        {
            this.ReportError(ex);
            return;
        }

        this.ThrowWrapped(ex);
    }

    internal virtual void ReportError(System.Exception exception)
    {
        // Only the message is passed on, so the exception type and stack trace are lost here.
        this.ReportError(exception.Message);
    }


    /// <summary>
    /// This does nothing here, so every operation this class does not support is silently skipped
    /// unless a subclass overrides ReportError.
    /// </summary>
    internal virtual void ReportError(string message)
    {
    }


    /// <summary>
    /// Throws the specified exception wrapped in a new one.
    /// </summary>
    /// <param name="ex">The exception.</param>
    internal virtual void ThrowWrapped(System.Exception ex)
    {
        // This always throws, with a fixed message and the original exception as InnerException.
        throw new System.Exception(StringTable5.Lookup(-845048999), ex);
    }

    internal virtual void SetLineCap(LineCap cap)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845048976));
    }

    internal virtual void SetLineJoin(LineJoin join)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845049060));
    }

    internal virtual void SetMiterLimit(float limit)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845048889));
    }

    internal virtual void SetDashPattern(double[] pattern, double phase, DashCap cap, float lineWidth)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845048852));
    }

    internal virtual void ApplyBrush(System.Drawing.SolidBrush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845048937));
    }
    internal virtual void ApplyBrush(System.Drawing.Drawing2D.LinearGradientBrush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046713));
    }
    internal virtual void ApplyBrush(System.Drawing.Drawing2D.PathGradientBrush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046658));
    }

    internal virtual void ApplyBrush(GradientBrushWrapper value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046729));
    }

    internal virtual void ApplyBrush(System.Drawing.TextureBrush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046556));
    }

    internal virtual void ApplyBrush(System.Drawing.Drawing2D.HatchBrush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046556));
    }

    internal virtual void ApplyBrush(System.Drawing.Brush value)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046638));
    }

    internal virtual void ApplyEffect(ClipRegion2 effect, string name)
    {
        this.ReportError(this.GetType().ToString() + StringTable5.Lookup(-845046457));
    }

    internal virtual long GetVersion()
    {
        return 0L;
    }
}
