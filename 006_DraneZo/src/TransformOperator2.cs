/*
 * Reads MatrixCount six-value operands into matrices, multiplies them together and stores the
 * product as the transform of the frame at FrameIndex. An operand with too few values sends an
 * error and leaves the frame unchanged.
 */
#pragma warning disable
using System.Drawing.Drawing2D;
[System.Serializable]
internal sealed class TransformOperator2 : ByteReaderBase {
    public override System.String GetKindName () {
        return StringDecoder2.GetString( 1580220661 );
    }

    public override System.Boolean Process ( ExecutionContext context ) {
        System.Single [ ] values;
        Matrix [ ] matrices = new Matrix [ MatrixCount ];
        for ( System.Int32 index = 0; index < MatrixCount; index++ ) {
            PayloadNode2 operand = context.PeekOpn ();
            // Operands with fewer than six values send an error and stop processing.
            if ( operand.Size () < 6 ) {
                ProtocolMessage.SendError ( context, new LabelProvider12 () );
                return true;
            }
            else {
                values = operand.ToFloatArray ();
                // Matrices are stored from the end, so the first operand read lands last. With
                // MatrixCount 2, the first operand goes to slot 1 and the second to slot 0.
                matrices [ MatrixCount - 1 - index ] = new Matrix ( values [ 0 ], values [ 1 ], values [ 2 ], values [ 3 ], values [ 4 ], values [ 5 ] );
            }
        }
        Matrix result = matrices [ 0 ];
        if ( MatrixCount > 1 ) {
            for ( System.Int32 index = 1; index < MatrixCount; index++ ) {
                // Multiply without an order argument prepends, and it changes matrices[0] in place
                // as the running product.
                result.Multiply ( matrices [ index ] );
            }
        }
        // Elements holds the six values of the product, and these are stored with the current
        // source offset.
        State.Frames [ FrameIndex ].Transform = new PayloadNode2 ( result.Elements, context.GetSourceOffset () );
        return true;
    }
}
#pragma warning restore
