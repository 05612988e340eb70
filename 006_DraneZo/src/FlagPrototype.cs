internal sealed partial class FlagPrototype : BaseSetFunction {
    /// <summary>
    /// Keeps the library as owner and the constructor function that BuildProperties publishes.
    /// </summary>
    public FlagPrototype ( Context context , ExecutionAgent agent , ItemSourceBinding constructorValue , FunctionLibrary2 library ) : base ( context , agent ) { owner = library ;
        constructorFunction = constructorValue ;
    }
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 2 , false ) ;
        // The constructor slot is built with three explicit nullable flags (true, false, true)
        // instead of a BindingMode.
        properties [ ( PropertyKey ) StringTable.Get(618869798)] = new CellValue ( ( Value ) constructorFunction , new bool ? ( true ) , new bool ? ( false ) , new bool ? ( true ) ) ;
        SetBindings ( properties ) ;
        AttributeList attributes = new AttributeList ( 1 ) ;
        attributes [ AttributeKeys . ToStringTag ] = new CellValue ( ( Value ) StringTable.Get(620525932) , BindingMode . Configurable ) ;
        SetAttributes ( attributes ) ; }
}
