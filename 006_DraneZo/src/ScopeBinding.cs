internal sealed partial class ScopeBinding : BaseNode {
    /// <summary>
    /// The static constructor fills FunctionName before it reaches the base. startBuffer holds 0,
    /// and endBuffer holds the new SetFunctionLibrary built around this binding, with AllForbidden
    /// mode.
    /// </summary>
    internal ScopeBinding ( Context context , ExecutionAgent agent , ArrayFunctions functions , FunctionLibrary2 library ) : base ( context , agent , FunctionName ) { owner = functions ;
        SetScope ( new SetFunctionLibrary ( context , agent , this , library ) ) ;
        startBuffer = new CellValue ( ( Value ) 0 , BindingMode . Configurable ) ;
        endBuffer = new CellValue ( ( Value ) GetScope ( ) , BindingMode . AllForbidden ) ; }
    static ScopeBinding ( ) { FunctionName = new StringValue2 ( StringTable.Get(618858083)); }
    internal SetFunctionLibrary GetScope ( )  { return scope ; }
    internal void SetScope ( SetFunctionLibrary value )  { this . scope = value ; }
    /// <summary>
    /// Installs only a Species accessor, getter-only, backed by GetSelf, which returns the receiver
    /// unchanged.
    /// </summary>
    protected override void BuildProperties ( )  { AttributeList attributes = new AttributeList ( 1 ) ;
        attributes [ AttributeKeys . Species ] = new PropertyDescriptor ( ( Value ) new NativeFunction ( Globals , StringTable.Get(620531033) , new System . Func < Value , Value [ ] , Value > ( GetSelf ) , 0 , BindingMode . Configurable ) , Value . Undefined , BindingMode . Configurable ) ;
        SetAttributes ( attributes ) ; }
    private static Value GetSelf ( Value thisValue , Value [ ] arguments ) { return thisValue ; }
    /// <summary>
    /// Reaches the library through the frame's scope binding rather than through a captured
    /// instance.
    /// </summary>
    private static ScriptObject ResolveScope ( Frame frame ) { return frame . GetScopeBinding () . GetScope () ; }
    /// <summary>
    /// Uses only the context; agent and state are ignored.
    /// </summary>
    private static ScopeObject CreateScopeObject ( Context context , ExecutionAgent agent , object state ) { return new ScopeObject ( context ) ; }
}
