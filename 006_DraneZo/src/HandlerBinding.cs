internal sealed partial class HandlerBinding : BaseNode {
    /// <summary>
    /// FunctionName is passed to the base constructor, and the static constructor has already
    /// filled it by then. startBuffer holds zero, and endBuffer holds the new StyleDefaults with
    /// AllForbidden mode.
    /// </summary>
    public HandlerBinding ( Context context , ExecutionAgent agent , ArrayFunctions functions , FunctionLibrary2 library ) : base ( context , agent , FunctionName ) { owner = functions ;
        SetHandler ( new StyleDefaults ( context , agent , this , library ) );
        startBuffer = new CellValue ( ( Value ) ValueFactory.Zero , BindingMode . Configurable ) ;
        endBuffer = new CellValue ( ( Value ) GetHandler ( ) , BindingMode . AllForbidden ) ; }
    static HandlerBinding ( ) { FunctionName = new StringValue2 ( StringTable.Get(620521210)); }
    internal StyleDefaults GetHandler ( )  { return handler ; }
    private void SetHandler ( StyleDefaults value )  { this . handler = value ; }
}
