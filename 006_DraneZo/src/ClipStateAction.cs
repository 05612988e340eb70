/*
 * Runs as a two-pass action on the execution context. On the first pass it takes an array operand,
 * starts a new path in the current scope and duplicates the top binding. It then replaces itself
 * on the value stack with a second-pass instance, followed by a disabled copy of the procedure.
 * The second pass removes that duplicated binding, fills the path with the winding rule and pops a
 * timestamp.
 */
#pragma warning disable
using System;
[Serializable]
internal sealed class ClipStateAction : ItemProvider2 {
    private System.Boolean isSecondPass;
    private ClipStateAction ( System.Boolean isSecondPass ) {
        this.isSecondPass = isSecondPass;
    }

    public override System.String GetKindName () {
        return StringDecoder2.GetString( 1581233344 );
    }

    public override System.Boolean Process ( ExecutionContext context ) {
        System.Boolean result;
        ArrayNode copy;
        if ( !isSecondPass ) {
            if ( !context.HasOperands ( typeof( ArrayNode ) ) ) {
                ProtocolMessage.SendError ( context, new NameOnlyHandler () );
                // Without an array operand, an error is sent and the action finishes without
                // touching the path or bindings.
                result = true;
            }
            else {
                ArrayNode procedure = context.PeekAnb ();
                context.PopOperand ();
                context.GetCurrentScope ().CreatePath ();
                // This pushes a duplicate of the current top binding, and the second pass removes
                // it with Pop, so the two passes must stay paired.
                context.GetBindingTable ().Append ( context.GetBindingTable ().Peek () );
                copy = ( ArrayNode )procedure.CloneMessage ();
                copy.Disable ();
                // This pops the current entry. The second-pass action is then appended, and the
                // procedure copy is appended after it, so the copy sits above it on the value
                // stack.
                context.GetValueStackView ().Pop ();
                ( ( ObjectArrayList )context.GetValueStackView () ).Append ( new ClipStateAction ( true ) );
                ( ( ObjectArrayList )context.GetValueStackView () ).Append ( copy );
                result = false;
            }
        }
        else {
            // This undoes the binding duplicated in the first pass before the path is filled.
            context.GetBindingTable ().Pop ();
            context.GetCurrentScope ().GetPath ().SetFillMode ( System.Drawing.Drawing2D.FillMode.Winding );
            context.GetCurrentScope ().FillPath ( context );
            context.PopTimestamp ();
            result = true;
        }
        return result;
    }
}
#pragma warning restore
