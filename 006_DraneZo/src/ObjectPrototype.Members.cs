internal sealed partial class ObjectPrototype : BaseSetFunction {
    /// <summary>
    /// Keeps the library as owner and the constructor that BuildProperties exposes in a writable
    /// slot.
    /// </summary>
    internal ObjectPrototype ( Context context , ExecutionAgent agent , ConversionFunctions constructorValue , FunctionLibrary2 library ) : base ( context , agent ) { owner = library ;
        constructorFunction = constructorValue ;
    }
    /// <summary>
    /// Adds five string-keyed bindings: a configurable slot holding zero, the constructor, a
    /// getter-only accessor for GetDescription, and ToStringMethod and ValueOfMethod as writable
    /// function slots. ToPrimitiveMethod goes into the attribute list with one declared argument,
    /// next to the ToStringTag.
    /// </summary>
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 5 , false ) ;
        properties [ ( PropertyKey ) StringTable.Get(619620897)] = new CellValue ( ( Value ) ValueFactory.Zero , BindingMode . Configurable ) ;
        properties [ ( PropertyKey ) StringTable.Get(618869798)] = new CellValue ( ( Value ) constructorFunction , BindingMode . ConfigurableWritable ) ;
        properties [ ( PropertyKey ) StringTable.Get(619596995)] = new PropertyDescriptor ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(619596995) , new System . Func < Value , Value [ ] , Value > ( GetDescription ) , 0 , BindingMode . Configurable ) , Value . Undefined , BindingMode . Configurable ) ;
        properties [ ( PropertyKey ) StringTable.Get(618876662)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(618876662) , new System . Func < Value , Value [ ] , Value > ( ToStringMethod ) , 0 , BindingMode . Configurable ) , BindingMode . ConfigurableWritable ) ;
        properties [ ( PropertyKey ) StringTable.Get(618876058)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(618876058) , new System . Func < Value , Value [ ] , Value > ( ValueOfMethod ) , 0 , BindingMode . Configurable ) , BindingMode . ConfigurableWritable ) ;
        SetBindings ( properties ) ;
        AttributeList attributes = new AttributeList ( 1 ) ;
        attributes [ AttributeKeys . ToPrimitive ] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(620523520) , new System . Func < Value , Value [ ] , Value > ( ToPrimitiveMethod ) , 1 , BindingMode . Configurable ) , BindingMode . Configurable ) ;
        attributes [ AttributeKeys . ToStringTag ] = new CellValue ( ( Value ) new StringValue2 ( StringTable.Get(619612657)) , BindingMode . Configurable ) ;
        SetAttributes ( attributes ) ; }
    /// <summary>
    /// Each of the four methods resolves its receiver through GetThisValue first, so they all
    /// reject the same receivers.
    /// </summary>
    private Value GetDescription ( Value thisValue , Value [ ] arguments ) { return GetThisValue ( thisValue ) . Description ; }
    private Value ToStringMethod ( Value thisValue , Value [ ] arguments ) { return new StringValue2 ( GetThisValue ( thisValue ) . ToString () ) ; }
    /// <summary>
    /// ValueOf and ToPrimitive return the resolved object, so a NodeHolder receiver yields its
    /// inner node rather than the holder.
    /// </summary>
    private Value ValueOfMethod ( Value thisValue , Value [ ] arguments ) { return GetThisValue ( thisValue ) ; }
    private Value ToPrimitiveMethod ( Value thisValue , Value [ ] arguments ) { return GetThisValue ( thisValue ) ; }
    /// <summary>
    /// An ObjectValue is returned as is and a NodeHolder is unwrapped with GetNode(). Any other
    /// value goes to Logger3.ThrowTypeError, and null is reached only if that call returns.
    /// </summary>
    private ObjectValue GetThisValue ( Value value )  { ObjectValue objectValue = value as ObjectValue ; if ( objectValue != null ) return objectValue ; NodeHolder holder = value as NodeHolder ; if ( holder != null ) return holder . GetNode () ; Logger3 . ThrowTypeError ( Agent , "u is not a ObjectValue or NodeHolder object" ) ; return null ; }
}
