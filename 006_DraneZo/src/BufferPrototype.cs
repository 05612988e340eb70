internal sealed partial class BufferPrototype : BaseSetFunction {
    /// <summary>
    /// Stores the owning library and the constructor function. BuildProperties reads
    /// constructorFunction later to fill the prototype's constructor slot.
    /// </summary>
    internal BufferPrototype ( Context context , ValueTrackerHandler constructorValue , FunctionLibrary2 library ) : base ( context , context . GetAgent ( ) ) { owner = library ;
        constructorFunction = constructorValue ;
    }
    /// <summary>
    /// The byte-length, resizable and max-byte-length slots are getter-only accessors whose setter
    /// is Undefined. Resize and slice are plain function-valued slots. The numeric argument given
    /// to each NativeFunction matches how many arguments that method reads: 0 for the getters, 1
    /// for Resize and 2 for Slice.
    /// </summary>
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 3 , false ) ;
        properties [ ( PropertyKey ) StringTable.Get(619374385)] = new PropertyDescriptor ( ( Value ) new NativeFunction ( Globals , StringTable.Get(620529775) , new System . Func < Value , Value [ ] , Value > ( GetByteLength ) , 0 , BindingMode . Configurable ) , Value . Undefined , BindingMode . Configurable ) ;
        properties [ FilterKey . Constructor ] = new CellValue ( ( Value ) constructorFunction , BindingMode . NonEnumerable ) ;
        properties [ ( PropertyKey ) StringTable.Get(620512808)] = new PropertyDescriptor ( ( Value ) new NativeFunction ( Globals , StringTable.Get(620512807) , new System . Func < Value , Value [ ] , Value > ( GetResizable ) , 0 , BindingMode . Configurable ) , Value . Undefined , BindingMode . Configurable ) ;
        properties [ ( PropertyKey ) StringTable.Get(619194784)] = new CellValue ( ( Value ) new NativeFunction ( Globals , StringTable.Get(619194784) , new System . Func < Value , Value [ ] , Value > ( Resize ) , 1 , BindingMode . Configurable ) , BindingMode . NonEnumerable ) ;
        properties [ ( PropertyKey ) StringTable.Get(620531077)] = new PropertyDescriptor ( ( Value ) new NativeFunction ( Globals , StringTable.Get(620529750) , new System . Func < Value , Value [ ] , Value > ( GetMaxByteLength ) , 0 , BindingMode . Configurable ) , Value . Undefined , BindingMode . Configurable ) ;
        properties [ ( PropertyKey ) StringTable.Get(619373797)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(619373797) , new System . Func < Value , Value [ ] , Value > ( Slice ) , 2 , BindingMode . Configurable ) , BindingMode . ConfigurableWritable ) ;
        SetBindings ( properties ) ;
        // The ToStringTag goes into a separate AttributeList rather than the string-keyed binding
        // table.
        AttributeList attributes = new AttributeList ( 1 ) ;
        attributes [ AttributeKeys . ToStringTag ] = new CellValue ( ( Value ) StringTable.Get(620525661) , BindingMode . Configurable ) ;
        SetAttributes ( attributes ) ; }
    /// <summary>
    /// Only a ByteArrayValue that reports IsArrayBuffer passes; anything else goes to
    /// Logger3.ThrowTypeError with the receiver appended to the message. The result is the current
    /// GetLength(), so on a resizable buffer it reflects the latest resize.
    /// </summary>
    private ValueFactory GetByteLength ( Value thisValue , Value [ ] arguments ) { ByteArrayValue buffer = thisValue as ByteArrayValue ; if ( buffer == null || ! buffer . IsArrayBuffer ( ) ) Logger3 . ThrowTypeError ( Agent , StringTable.Get(620512778) + thisValue ) ; return ValueFactory.Create ( buffer . GetLength ( ) ) ; }
    /// <summary>
    /// Start and end are clamped the same way: negative infinity becomes 0, other negatives count
    /// back from length and stop at 0, positives are capped at length, and an undefined end means
    /// length. For length 10, start -3 and no end: first is 7, last is 10 and newLength is 3; start
    /// 5 with end 2 gives newLength 0. The new buffer comes from the receiver's species
    /// constructor, falling back to the realm's buffer constructor, called with newLength. It must
    /// be a distinct, attached array buffer at least newLength long before the bytes are copied to
    /// its start.
    /// </summary>
    private ByteArrayValue Slice ( Value thisValue , Value [ ] arguments ) { ByteArrayValue source = thisValue as ByteArrayValue ; if ( source == null || ! source . IsArrayBuffer ( ) ) Logger3 . ThrowTypeError ( Agent , StringTable.Get(620513229) + thisValue ) ; source . AssertNotDetached ( ) ; Value start = ArgumentHelper . GetArgument ( arguments , 0 ) ; Value end = ArgumentHelper . GetArgument ( arguments , 1 ) ; int length = source . GetLength ( ) ; double relativeStart = NumberMath . ToIntegerOrInfinity ( start ) ; int first = relativeStart == double . NegativeInfinity ? 0 : relativeStart < 0 ? ( int ) System . Math . Max ( length + relativeStart , 0 ) : ( int ) System . Math . Min ( relativeStart , length ) ; double relativeEnd ; if ( Comparer . IsUndefined ( end ) ) relativeEnd = length ; else relativeEnd = NumberMath . ToIntegerOrInfinity ( end ) ; int last ; if ( relativeEnd == double . NegativeInfinity ) last = 0 ; else if ( relativeEnd < 0 ) last = ( int ) System . Math . Max ( length + relativeEnd , 0 ) ; else last = ( int ) System . Math . Min ( relativeEnd , length ) ; int newLength = System . Math . Max ( last - first , 0 ) ; ByteArrayValue target = ScriptObject.Construct ( ScriptObject.GetSpeciesConstructor ( source , Agent . GetRealm ( ) . GetBufferConstructor ( ) ) , new Value [ ] { ValueFactory.Create ( newLength ) } , null ) as ByteArrayValue ; if ( target == null ) Logger3 . ThrowTypeError ( Agent , "buffer must not be null." ) ; if ( ! target . IsArrayBuffer ( ) ) Logger3 . ThrowTypeError ( Agent , "size must be a numeric type." ) ; if ( target . IsDetached ( ) ) Logger3 . ThrowTypeError ( Agent , "buffer is invalid." ) ; if ( ReferenceEquals ( target , source ) ) Logger3 . ThrowTypeError ( Agent , "buffer is the same as src" ) ; if ( target . GetLength ( ) < newLength ) Logger3 . ThrowTypeError ( Agent , "buffer length is less than size" ) ; if ( target . IsDetached ( ) ) Logger3 . ThrowTypeError ( Agent , "buffer have been disposed." ) ; byte [ ] sourceData = source . GetData ( ) ; byte [ ] targetData = target . GetData ( ) ; System . Array . Copy ( sourceData , first , targetData , 0 , newLength ) ; return target ; }
    /// <summary>
    /// Reports resizable as the inverse of IsFixedLength, after the same receiver check the other
    /// accessors use.
    /// </summary>
    private Value GetResizable ( Value thisValue , Value [ ] arguments ) { ByteArrayValue buffer = thisValue as ByteArrayValue ; if ( buffer == null || ! buffer . IsArrayBuffer ( ) ) Logger3 . ThrowTypeError ( Agent , StringTable.Get(620513163) + thisValue ) ; return ( Value ) ! buffer . IsFixedLength ( ) ; }
    /// <summary>
    /// ToIndex converts the requested size before the detach check runs, so the check sees the
    /// buffer's state just before Resize is called. The method returns undefined whether or not the
    /// length changed.
    /// </summary>
    private Value Resize ( Value thisValue , Value [ ] arguments ) { ByteArrayValue buffer = thisValue as ByteArrayValue ; if ( buffer == null || ! buffer . IsArrayBuffer () ) Logger3 . ThrowTypeError ( Agent , StringTable.Get(620513118) + thisValue ) ; Value argument = ArgumentHelper . GetArgument ( arguments , 0 ) ; uint newLength = NumberMath . ToIndex ( Agent , argument ) ; buffer . AssertNotDetached ( ) ; buffer . Resize ( newLength ) ; return Value . Undefined ; }
    /// <summary>
    /// A detached buffer reports 0. A fixed-length buffer reports its current length, and a
    /// resizable one reports MaxLength, or 0 when that is unset. For example, a resizable buffer
    /// with MaxLength 64 and length 16 gives 64.
    /// </summary>
    private Value GetMaxByteLength ( Value thisValue , Value [ ] arguments ) { ByteArrayValue buffer = thisValue as ByteArrayValue ; if ( buffer == null || ! buffer . IsArrayBuffer () ) Logger3 . ThrowTypeError ( Agent , StringTable.Get(620512493) + thisValue ) ; if ( buffer . IsDetached () ) return ValueFactory.Zero ; int maxLength = buffer . IsFixedLength () ? buffer . GetLength () : buffer . MaxLength . GetValueOrDefault () ; return ( Value ) (long) maxLength ; }
}
