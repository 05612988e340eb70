/*
 * Holds a polyline as a flat array of x,y coordinate pairs and turns it into path operators,
 * bounds checks and XML. The constructor copies the coordinates, CheckBounds tests each pair, and
 * AddOps starts at the first pair with MoveTo and adds one LineTo per further pair. The XML form
 * keeps the coordinates in one PositionArray attribute.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace DraneZo.Drawing;

/// <summary>
/// This class defines operators for drawing lines on pdf-file.
/// </summary>
public sealed class Line : Shape
{
    /// <summary>
    /// Even indexes hold x values and odd indexes their y values; elements 0 and 1 form the start
    /// point.
    /// </summary>
    private float[] _positionArray;

    /// <summary>
    /// Constructor of the class Line.
    /// </summary>
    /// <param name="positionArray">display line coordinate.</param>
    public Line(float[] positionArray)
    {
        // Copying element by element means later changes to the caller's array do not reach this
        // line; the setter, unlike this, keeps the given array itself.
        PositionArray = new float[positionArray.Length];
        for (int i = 0; i < positionArray.Length; i++)
        {
            PositionArray[i] = positionArray[i];
        }
    }

    /// <summary>
    /// Gets and sets the lines coordinate.
    /// </summary>
    public float[] PositionArray
    {
        get { return _positionArray; }
        set { _positionArray = value; }
    }

    /// <inheritdoc />
    public override bool CheckBounds(double containerWidth, double containerHeight)
    {
        // Stepping by two visits one point per pass; the first point outside the container ends
        // the check with false.
        for (int i = 0; i < _positionArray.Length; i += 2)
        {
            if (!BoundsChecker.CheckBounds(_positionArray[i],
                                           _positionArray[i + 1],
                                           containerWidth,
                                           containerHeight,
                                           true))
            {
                return false;
            }
        }

        return true;
    }

    override internal void AddOps(List<Operator> ops)
    {
        // A doubled line is drawn as two copies of the polyline, one shifted up by 1 and one down
        // by 1 in y. For {0,0,10,5,20,0} the first copy is MoveTo(0,1), LineTo(10,6),
        // LineTo(20,1), and the second starts at MoveTo(0,-1).
        if (GraphInfo.IsDoubled)
        {
            ops.Add(new MoveTo((double)_positionArray[0], (double)(_positionArray[1] + 1)));
            for (int i = 1; i < _positionArray.Length / 2; i++)
            {
                ops.Add(new LineTo(_positionArray[i * 2], (double)(_positionArray[i * 2 + 1] + 1)));
            }

            ops.Add(new MoveTo((double)_positionArray[0], (double)(_positionArray[1] - 1)));
            for (int i = 1; i < _positionArray.Length / 2; i++)
            {
                ops.Add(new LineTo(_positionArray[i * 2], (double)(_positionArray[i * 2 + 1] - 1)));
            }
        }
        else
        {
            ops.Add(new MoveTo(_positionArray[0], _positionArray[1]));
            for (int i = 1; i < _positionArray.Length / 2; i++)
            {
                ops.Add(new LineTo(_positionArray[i * 2], _positionArray[i * 2 + 1]));
            }
        }
    }

    override internal DraneZo.Rectangle GetBounds()
    {
        return new DraneZo.Rectangle(_positionArray[0],
                             _positionArray[1],
                             _positionArray[2],
            (double)(_positionArray[1] + Text.TextState.FontSize),
                             true);
    }

    // Wtire the Line properties to XML file
    internal override void WriteXml(XmlTextWriter writer)
    {
        writer.WriteStartElement("Line");

        // positions
        writer.WriteAttributeString("PositionArray", ConvertFloatArrayToString(PositionArray));

        base.WriteXml(writer);
        writer.WriteEndElement();
    }

    // Read the Line properties from XML file
    internal override void ReadXml(XmlReader reader)
    {
        // parse Line properties
        for (int i = reader.AttributeCount, counter = 0; counter < i; counter++)
        {
            reader.MoveToAttribute(counter);
            if (reader.Name == "PositionArray")
            {
                PositionArray = ConvertStringToFloatArray(reader.Value);
            }
        }

        base.ReadXml(reader);
    }
}
