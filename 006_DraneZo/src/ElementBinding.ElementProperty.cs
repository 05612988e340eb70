internal sealed partial class ElementBinding : BaseSetFunction {
    /// <summary>
    /// Builds the CalcFunctionSet element around this binding and the target node. GetElement
    /// returns that same instance, which BuildProperties publishes in the prototype slot.
    /// </summary>
    internal ElementBinding ( Context context , GeneratorFunction constructorValue , ArrayFunctions functions , TargetNode target ) : base ( context , context . GetAgent () ) { constructorFunction = constructorValue ;
        owner = functions ;
        SetElement ( new CalcFunctionSet ( context , this , target ) ); }
    internal CalcFunctionSet GetElement ( )  { return element ; }
    private void SetElement ( CalcFunctionSet value )  { this . element = value ; }
    /// <summary>
    /// Only two string-keyed slots are added, constructor and prototype, both configurable, plus a
    /// ToStringTag attribute.
    /// </summary>
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 2 , false ) ;
        properties [ FilterKey . Constructor ] = new CellValue ( ( Value ) constructorFunction , BindingMode . Configurable ) ;
        properties [ FilterKey . Prototype ] = new CellValue ( ( Value ) GetElement () , BindingMode . Configurable ) ;
        SetBindings ( properties ) ;
        AttributeList attributes = new AttributeList ( 1 ) ;
        attributes [ AttributeKeys . ToStringTag ] = new CellValue ( ( Value ) StringTable.Get(620526542) , BindingMode . Configurable ) ;
        SetAttributes ( attributes ) ; }
}
