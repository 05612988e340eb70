/*
 * Takes two operands, the right one first and then the left, and pushes whether left is less than
 * or equal to right. Numeric pairs are checked first, then text segment pairs; any other pair
 * sends an error.
 */
#pragma warning disable
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
[Serializable]
internal sealed class LessEqualOperator : ProcessorSet {
    private System.Boolean initialized = false;
    /// <summary>
    /// initialized starts false on every instance, so this constructor always sets the allowed
    /// types.
    /// </summary>
    public LessEqualOperator () {
        if ( !initialized ) {
            InitializeAllowedTypes ();
            initialized = true;
        }
    }

    public LessEqualOperator ( SerializationInfo info, StreamingContext context ) {
    }

    public override System.String GetKindName () {
        return StringDecoder2.GetString( 1580226004 );
    }

    private void InitializeAllowedTypes () {
        allowedTypes = new Type [ ]
        {
            typeof( ProtocolMessage ), typeof( ProtocolMessage )
        };
    }

    public override System.Boolean Process ( ExecutionContext context ) {
        if ( context.HasOperands ( typeof( NumericValue3 ), typeof( NumericValue3 ) ) ) {
            NumericValue3 right = context.PeekDnh ();
            NumericValue3 left = context.PeekDnh ();
            // An integer or long left operand against a NumericValue5 right operand is compared as
            // single-precision floats.
            if ( ( ( left is IntegerValue6 ) || ( left is LongValue ) ) && ( right is NumericValue5 ) ) {
                context.Push ( left.ToSingle () <= right.ToSingle () );
            }
            else if ( ( ( left is IntegerValue6 ) || ( left is LongValue ) ) && ( right is LongValue ) ) {
                context.Push ( left.ToInt64 () <= right.ToInt64 () );
            }
            else {
                // All other numeric pairs fall back to the left operand's CompareTo, where a
                // result of 0 or less counts as true.
                context.Push ( left.CompareTo ( right ) <= 0 );
            }
        }
        else if ( context.HasOperands ( typeof( TextSegment2 ), typeof( TextSegment2 ) ) ) {
            TextSegment2 right = context.PeekAbei ();
            TextSegment2 left = context.PeekAbei ();
            context.Push ( left.CompareTo ( right ) <= 0 );
        }
        else {
            ProtocolMessage.SendError ( context, new NameOnlyHandler () );
        }
        return true;
    }
}
#pragma warning restore
