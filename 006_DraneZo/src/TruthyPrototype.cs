internal sealed partial class TruthyPrototype : BoolObject {
    /// <summary>
    /// The base object is built around BoolResults.FalseValue, so the prototype itself wraps false.
    /// Owner, agent and constructor are kept for BuildProperties and for the type errors below.
    /// </summary>
    internal TruthyPrototype ( Context context , ExecutionAgent executionAgent , ReportHost constructorValue , FunctionLibrary2 library ) : base ( context , BoolResults . FalseValue ) { owner = library ;
        agent = executionAgent ;
        constructorFunction = constructorValue ;
    }
    /// <summary>
    /// The constructor slot is non-enumerable. The two function slots use the three-flag form
    /// (true, false, true) also seen on FlagPrototype's constructor slot.
    /// </summary>
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 3 , false ) ;
        properties [ ( PropertyKey ) StringTable.Get(618869798)] = new CellValue ( ( Value ) constructorFunction , BindingMode . NonEnumerable ) ;
        properties [ ( PropertyKey ) StringTable.Get(618876662)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(618876662) , new System . Func < Value , Value [ ] , Value > ( ToStringMethod ) , 0 , BindingMode . Configurable ) , new bool ? ( true ) , new bool ? ( false ) , new bool ? ( true ) ) ;
        properties [ ( PropertyKey ) StringTable.Get(618876058)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(618876058) , new System . Func < Value , Value [ ] , Value > ( ValueOfMethod ) , 0 , BindingMode . Configurable ) , new bool ? ( true ) , new bool ? ( false ) , new bool ? ( true ) ) ;
        SetBindings ( properties ) ; }
    /// <summary>
    /// A primitive boolean is returned unchanged, a BoolObject is unwrapped through GetValue, and
    /// anything else goes to Logger3.ThrowTypeError.
    /// </summary>
    private Value ValueOfMethod ( Value thisValue , Value [ ] arguments ) { if ( thisValue . Category == SymbolCategory . Boolean ) return thisValue ; BoolObject booleanObject = thisValue as BoolObject ; if ( booleanObject != null ) return booleanObject . GetValue () ; Logger3 . ThrowTypeError ( agent , "cs is not a CSIndexed object" ) ; return Value . Undefined ; }
    /// <summary>
    /// Reuses ValueOfMethod with empty arguments, so it rejects the same receivers. For example, a
    /// BoolObject wrapping true unwraps to true, and TrueString is returned.
    /// </summary>
    private StringValue2 ToStringMethod ( Value thisValue , Value [ ] arguments ) { BoolResults result = ( BoolResults ) ValueOfMethod ( thisValue , ArgumentHelper . EmptyArguments ) ; if ( result . IsTrue ) return StringValue2 . TrueString ; return StringValue2 . FalseString ; }
}
