/*
 * Static helpers over node trees. VisitAll ignores a null collection and passes each node to the
 * overload that takes a single node, and VisitChildren does the same for each child by index.
 * GetFirstTargetChild returns the first child only when the node is a StyledElement3 and that
 * child is an EditableImage; otherwise it returns null.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
internal sealed partial class ValueVisitor {
    private static float scale;
    public static void VisitAll ( System.Collections.Generic.ICollection<Node5> nodes ) {
        if ( nodes != null ) {
            foreach ( var node in nodes ) {
                VisitAll ( node );
            }
        }
    }

    private static void VisitChildren ( CompositeNode4 parent ) {
        for ( System.Int32 index = 0; index < parent.GetChildCount (); index++ ) {
            VisitAll ( parent [ index ] );
        }
    }

    public static Node5 GetFirstTargetChild ( Node5 node ) {
        Node5 result = null;
        if ( node is StyledElement3 ) {
            StyledElement3 element = ( StyledElement3 )node;
            if ( element [ 0 ] is EditableImage ) {
                result = element [ 0 ];
            }
        }
        return result;
    }
}
#pragma warning restore
