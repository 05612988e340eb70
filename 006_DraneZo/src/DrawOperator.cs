/*
 * Sets the paint of the current scope from the operands. A numeric operand is first handed to
 * TryDispatch under the scope's font family name. If that fails, three specific names either index
 * a colour ramp or defer the work: when the markup has components, the operator re-queues itself
 * as a continuation with the components and value(s) on the value stack. Other names go to
 * SetSpaceColor if they contain a marker string, or else raise an error. A config-table operand
 * sets the paint from the brush of its paint element instead. The continuation instance later
 * dispatches by the markup's space type name.
 */
#pragma warning disable
using System;
using System.Runtime.Serialization;
[Serializable]
internal sealed class DrawOperator : OperatorSet {
    private System.Boolean initialized = false;
    private System.Boolean continuation = false;
    public DrawOperator () {
        // initialized is always false on a new instance, so the parameterless constructor always
        // fills allowedTypes. The other two constructors leave allowedTypes untouched.
        if ( !initialized ) {
            InitializeAllowedTypes ();
            initialized = true;
        }
    }

    /// <summary>
    /// Process builds an instance with true when it re-queues itself. That instance takes the
    /// continuation branch on its next run.
    /// </summary>
    public DrawOperator ( System.Boolean continuation ) {
        this.continuation = continuation;
    }

    public DrawOperator ( SerializationInfo info, StreamingContext context ) {
    }

    public override System.String GetKindName () {
        return StringDecoder2.GetString( 1581231127 );
    }

    private void InitializeAllowedTypes () {
        allowedTypes = new Type [ ]
        {
            typeof( ProtocolMessage )
        };
    }

    public override System.Boolean Process ( ExecutionContext context ) {
        ColorSpace3 spaceType = default ( ColorSpace3 );
        System.String spaceName;
        NumericValue3 value;
        ConfigTable table;
        BrushPaintOperator paint;
        if ( context.HasOperands ( typeof( NumericValue3 ) ) ) {
            // The font family name of the current scope is what selects the colour handling below.
            spaceName = context.GetCurrentScope ().GetFontFamily ();
            if ( !TryDispatch ( spaceName, context ) ) {
                if ( spaceName.Equals ( StringDecoder2.GetString( 1580292668 ) ) || spaceName.Equals ( StringDecoder2.GetString( 1580233936 ) ) || spaceName.Equals ( StringDecoder2.GetString( 1580233922 ) ) ) {
                    if ( continuation ) {
                        spaceType = context.GetCurrentScope ().GetTextMarkup ().GetSpaceType ();
                        TryDispatch ( spaceType.ToString (), context );
                    }
                    else {
                        // The first numeric value is the colour index, or the first colour
                        // component, depending on the branch taken next.
                        value = context.PeekDnh ();
                        if ( context.GetCurrentScope ().GetTextMarkup ().HasComponents () ) {
                            // This removes the current entry before queuing the continuation, the
                            // components and the value, so the continuation runs with them on the
                            // value stack.
                            context.GetValueStackView ().Pop ();
                            ( ( ObjectArrayList )context.GetValueStackView () ).Append ( new DrawOperator ( true ) );
                            ( ( ObjectArrayList )context.GetValueStackView () ).Append ( context.GetCurrentScope ().GetTextMarkup ().GetComponents () );
                            ( ( ObjectArrayList )context.GetValueStackView () ).Append ( value );
                            if ( context.GetCurrentScope ().GetTextMarkup () is NamedColorList ) {
                                spaceType = context.GetCurrentScope ().GetTextMarkup ().GetSpaceType ();
                                // The loop starts at 1 because one value is already queued. For
                                // example, if ParseCategory returns 3, two more values are read,
                                // giving three in total.
                                System.Int32 componentCount = ColorMath2.ParseCategory ( spaceType.ToString () );
                                for ( System.Int32 index = 1; index < componentCount; index++ ) {
                                    value = context.PeekDnh ();
                                    ( ( ObjectArrayList )context.GetValueStackView () ).Append ( value );
                                }
                            }
                            // This is the one path that returns false, after the operator has
                            // re-queued itself. Every other path returns true.
                            return false;
                        }
                        // With no components, the integer form of the value picks a colour from
                        // the markup, which is cast to ColorRamp here.
                        context.GetCurrentScope ().SetPaint ( ( ( ColorRamp )context.GetCurrentScope ().GetTextMarkup () ).GetColor ( value.ToInt32 () ) );
                    }
                }
                else {
                    if ( spaceName.Contains ( StringDecoder2.GetString( 1580228086 ) ) ) {
                        SetSpaceColor ( spaceName, context );
                    }
                    else {
                        ProtocolMessage.SendError ( context, new TypeTokenTwo () );
                    }
                }
            }
        }
        else {
            if ( context.HasOperands ( typeof( ConfigTable ) ) ) {
                table = context.PeekConfigTable ();
                paint = ( BrushPaintOperator )table.GetElement ( StringDecoder2.GetString( 1580225980 ) );
                System.Int32 paintType = table.GetInt ( StringDecoder2.GetString( 1580231879 ) );
                System.Int32 tilingType = table.GetInt ( StringDecoder2.GetString( 1580572613 ) );
                // Only the combination of paint type 1 and tiling type 2 passes an extra argument
                // array to SetPaint. Every other combination sets the brush alone.
                if ( paintType == 1 && tilingType == 2 ) {
                    DrawingState state = context.GetCurrentScope ();
                    System.Drawing.Brush brush = paint.GetBrush ();
                    // This is an empty ProtocolMessage array held as object[], so SetPaint
                    // receives zero pattern arguments.
                    System.Object[] patternArgs = new ProtocolMessage [ 0 ];
                    state.SetPaint ( brush, patternArgs );
                }
                else {
                    context.GetCurrentScope ().SetPaint ( paint.GetBrush () );
                }
            }
            else {
                // When neither a numeric nor a config-table operand is present, an error is sent
                // and true is still returned.
                ProtocolMessage.SendError ( context, new NameOnlyHandler () );
            }
        }
        return true;
    }
}
#pragma warning restore
