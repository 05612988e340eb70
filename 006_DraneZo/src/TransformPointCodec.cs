/*
 * An operator that transforms a 2D vector from the operand stack and pushes the result as x then
 * y. Two numbers use the current scope's matrix. Two numbers plus an array use the array's six
 * elements as the matrix instead.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
class TransformPointCodec : ComponentRegistry
{
    private bool initialized=false;

    public TransformPointCodec()
    {
        if (initialized==false)
        {
            InitializeTypes();
            initialized=true;
        }
    }

    public TransformPointCodec(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName(){return StringDecoder2.DecodeString(1580235771);}

    private void InitializeTypes()
    {
        supportedTypes        = new Type[] {typeof(ProtocolMessage)};
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.MatchesOperandTypes(typeof(NumericValue3), typeof(NumericValue3)))
        {
            // The first PeekDnh call gives y and the second gives x.
            var y = context.PeekDnh().ToSingle();
            var x = context.PeekDnh().ToSingle();
            var mtx=context.GetCurrentScope().GetTransformMatrix();
            var points=new PointF[1]{new PointF(x,y)};
            // TransformVectors drops the translation, so scaling by 2 with an offset of 10 maps
            // (1,1) to (2,2).
            mtx.TransformVectors(points);
            context.Push(points[0].X);
            context.Push(points[0].Y);
            return true;
        }
        else
        if (context.MatchesOperandTypes(typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
        {
            var arr=context.PeekAnb();
            var mtx= arr.ToFloatArray();
            var y = context.PeekDnh().ToSingle();
            var x = context.PeekDnh().ToSingle();
            // The array order is m11, m12, m21, m22, dx, dy.
            var mtx2=new Matrix(mtx[0],mtx[1],mtx[2],mtx[3],mtx[4],mtx[5]);
            if (arr.label.Equals(StringDecoder2.DecodeString(1580572494)))
            {
                var f=context.GetCurrentScope().GetState().GetElement(StringDecoder2.DecodeString(1580211350));
                if (f!=null)
                {
                    var stream=((StateOperator)f).GetState();
                    mtx2.Dispose();
                    // Example: if the state's Elements[0] is 2 and Elements[3] is 4, then m11
                    // becomes 0.5 and m22 becomes -0.25.
                    mtx2=new Matrix(1/ stream.GetTransform().Elements[0],mtx[1],mtx[2],-1/ stream.GetTransform().Elements[3],mtx[4],mtx[5]);
                }
            }
            var points=new PointF[1]{new PointF(x,y)};
            mtx2.TransformVectors(points);
            mtx2.Dispose();
            context.Push(points[0].X);
            context.Push(points[0].Y);
            return true;
        }

        // A failure is reported here, but the method still returns true.
        ProtocolMessage.Fail2(context, new NameOnlyHandler());
        return true;
    }
}
