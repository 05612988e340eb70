/*
 * GeometryElementSegment is a repeatable named-string record: Resolve gathers scalar arguments
 * into one array state, and ApplyTo pushes the record onto a StateStack. ObjectCarrier is a kind-7
 * PropertyValue that stores any object as its payload and copies it by reference.
 */
using System;

internal class GeometryElementSegment : NamedStringRecord
{
    #region Constructors

    /// <summary>
    /// Uses a string-table group and the id 0x4000009F; the parameterless constructor adds offset
    /// 0x08.
    /// </summary>
    public GeometryElementSegment(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231453920), 0x4000009F)
    {
    }

    public GeometryElementSegment( byte[] data, int offset, String group, int id ) : base(data, offset, group, id)
    {
    }

    public GeometryElementSegment( int offset, String group, int id ):base(offset, group, id)
    {
    }

    public GeometryElementSegment():this(0x08, StringTable.GetString2(-231453920), 0x4000009F)
    {}
#endregion

    public override bool IsRepeatable()
    {
        return true;
    }

    /// <summary>
    /// Each scalar argument is copied into the slot at its own index. At the first non-scalar, ukd
    /// is called with NumberKind.Error and the loop stops, leaving later slots at zero. For
    /// example, (2, 3, non-scalar) gives slots 2, 3, 0 plus the error kind.
    /// </summary>
    public override TransformState Resolve(params TransformState[] args) {
        TransformState eval = new TransformState(NumberKind.Array);
        eval.ukd(new double[args.Length]);
        for (int i = 0; i < args.Length; i++) {
            TransformState val = args[i];
            if ( NumberKind.Scalar == val.ukf() ) {
                eval.uke()[i] = val.ukd();
            } else {
                eval.ukd(NumberKind.Error);
                break;
            }
        }
        return eval;
	}
	
    /// <summary>
    /// Only the record itself is pushed; p is not used.
    /// </summary>
    public override void ApplyTo(ItemCollection3 p, StateStack f) {
        f.Push(this);
    }
}
internal sealed class ObjectCarrier : PropertyValue
{
 private object val;

 public ObjectCarrier() : base(7)
 {
 }

 public object GetPayload()
 {
 return val;
 }

 public void SetPayload(object val)
 {
 this.val=val;
 }

 public override object GetValue5()
 {
 return GetPayload();
 }

 public override void SetValue3(object val)
 {
 SetPayload(val);
 }

    /// <summary>
    /// The jyr value and the payload are both copied. The payload object is shared with the source,
    /// not duplicated.
    /// </summary>
    public override PropertyValue CopyFrom(PropertyValue val) {
        this.jys( val.jyr() );
        SetPayload( val.GetValue5() );

        return this;
     }

    /// <summary>
    /// The clone shares the same payload reference as this instance.
    /// </summary>
    public override PropertyValue Clone() {
        ObjectCarrier clone = new ObjectCarrier();
        clone.SetPayload( this.val );
        clone.jys( jyr() );

        return clone;
    }
}
