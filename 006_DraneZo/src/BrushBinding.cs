/*
 * Runs a pattern-setting operator: it pops a dictionary, reads its pattern type and installs a
 * brush in the current scope. Type 1 takes a paint-operator element from the dictionary and uses
 * its brush. Type 2 builds a shading or reuses one cached in the dictionary, then pairs it with a
 * texture brush. Unknown types send an error instead of throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class BrushBinding : SmallRuleSet
{
    private bool initialized = false;

    public BrushBinding()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public BrushBinding(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580209392);
    }

    /// <summary>
    /// Only a ConfigTable operand is listed as allowed for this operator.
    /// </summary>
    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ConfigTable) };
    }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable pattern = context.PopDictionary();
        int patternType = pattern.GetInt(StringDecoder2.GetString(1580231879));
        if (patternType == 1)
        {
            BrushPaintOperator paint = (BrushPaintOperator)pattern.GetElement(StringDecoder2.GetString(1580225980));
            Brush brush = paint.GetBrush();
            int paintType = pattern.GetInt(StringDecoder2.GetString(1580572613));
            // Paint type 1 sets the brush alone and type 2 passes an empty extra-message array;
            // any other value reports an error and leaves the scope's brush unchanged.
            if (paintType == 1)
            {
                context.GetCurrentScope().SetBrush(brush);
            }
            else if (paintType == 2)
            {
                context.GetCurrentScope().SetBrush(brush, new ProtocolMessage[0]);
            }
            else
            {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
        }
        else if (patternType == 2)
        {
            ColorSpaceBase2 shading = null;
            // The shading is cached under the same key that holds the paint element for type 1.
            // The first call builds it from the child table and stores it wrapped in an
            // OpaqueValue, so later calls on the same dictionary skip ShadingFactory.
            object cached = pattern.GetElement(StringDecoder2.GetString(1580225980));
            if (cached != null && cached is OpaqueValue)
            {
                shading = (ColorSpaceBase2)((OpaqueValue)cached).GetValue();
            }
            else
            {
                ConfigTable shadingTable = pattern.GetChildTable(StringDecoder2.GetString(1580231889));
                shading = ShadingFactory.CreateShading(shadingTable);
                pattern.SetEntry(StringDecoder2.GetString(1580225980), new OpaqueValue(shading));
            }

            // The texture brush is built from a 1x1 bitmap; the shading reaches the scope
            // alongside it as an extra message in SetBrush.
            TextureBrush brush = new TextureBrush(new Bitmap(1, 1), new RectangleF(0f, 0f, 1f, 1f));
            ArrayNode matrixNode = pattern.GetNode(StringDecoder2.GetString(1580336656));
            if (matrixNode != null)
            {
                // The six values are taken in order as m11, m12, m21, m22, dx, dy, so
                // [2,0,0,2,10,5] scales by 2 and shifts by (10,5). An array with fewer than six
                // values throws here.
                float[] values = matrixNode.ToFloatArray();
                Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
                brush.Transform = matrix;
            }
            context.GetCurrentScope().SetBrush(brush, new ProtocolMessage[] { new OpaqueValue(shading) });
        }
        else
        {
            ProtocolMessage.SendError(context, new LabelProvider12());
        }
        // Returns true on every path, including both error branches.
        return true;
    }
}
