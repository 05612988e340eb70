/*
 * Groups child shapes into one path that is drawn, bounds-checked and serialized as a unit. AddOps
 * appends each child's operators in list order and adds none of its own, so the children form one
 * continuous sequence. WriteXml nests the children after the base class output, and ReadXml
 * rebuilds them with ShapeFactory from the child element names.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace DraneZo.Drawing;

/// <summary>
/// This class defines path of the graph.
/// </summary>
public sealed class Path : Shape
{
    private List<Shape> _shapes = new List<Shape>();

    /// <summary>
    /// Constructor of the class Path.
    /// </summary>
    /// <param name="shapes">array of Shape objects.</param>
    public Path(Shape[] shapes)
    {
        foreach (Shape o in shapes)
        {
            _shapes.Add(o);
        }
    }

    /// <summary>
    /// Gets defines arbitrary path.
    /// </summary>
    public Path() { }

    public List<Shape> Shapes
    {
        get { return _shapes; }
    }

    override internal void AddOps(List<Operator> ops)
    {
        foreach (Shape shape in Shapes)
        {
            shape.AddOps(ops);
        }
    }

    /// <summary>
    /// No bounds are computed for a path; callers get null.
    /// </summary>
    override internal DraneZo.Rectangle GetBounds()
    {
        return null;
    }

    internal override void WriteXml(XmlTextWriter writer)
    {
        writer.WriteStartElement("Path");
        base.WriteXml(writer);

        foreach (var shape in Shapes)
        {
            shape.WriteXml(writer);
        }

        writer.WriteEndElement();
    }

    internal override void ReadXml(XmlReader reader)
    {
        bool wasMoved = false;
        // After a child's ReadXml the reader is taken to be on the next node, so wasMoved skips
        // one Read; after GraphInfo the loop reads again. The first EndElement met ends the path.
        while ((wasMoved == true) || reader.Read())
        {
            wasMoved = false;
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == "GraphInfo")
                    {
                        GraphInfo.Deserialize(reader);
                        continue;
                    }
                    Shape o = ShapeFactory.Create(reader.Name);
                    o.ReadXml(reader);
                    Shapes.Add(o);
                    wasMoved = true;
                    break;
                case XmlNodeType.EndElement:
                    return;
            }
        }
    }

    /// <inheritdoc />
    public override bool CheckBounds(double containerWidth, double containerHeight)
    {
        // The first child outside the container makes the whole path fail.
        foreach (var shape in _shapes)
        {
            if (!shape.CheckBounds(containerWidth, containerHeight))
            {
                return false;
            }
        }

        return true;
    }
}
