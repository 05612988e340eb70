internal sealed partial class StreamBinding : BaseNode {
    /// <summary>
    /// startBuffer holds 1 here, where the scope and handler bindings hold 0. endBuffer holds the
    /// Stream2 built around this binding.
    /// </summary>
    internal StreamBinding ( Context context , ExecutionAgent agent , ArrayFunctions functions , FunctionLibrary2 library ) : base ( context , agent , FunctionName ) { owner = functions ;
        SetStream ( new Stream2 ( context , this , library ) ) ;
        startBuffer = new CellValue ( ( Value ) 1 , BindingMode . Configurable ) ;
        endBuffer = new CellValue ( ( Value ) GetStream ( ) , BindingMode . AllForbidden ) ; }
    static StreamBinding ( ) { FunctionName = new StringValue2 ( StringTable.Get(620530808)); }
    private Stream2 GetStream ( )  { return stream ; }
    private void SetStream ( Stream2 value )  { this . stream = value ; }
    /// <summary>
    /// GetStream is private, but this static helper can call it because it sits in the same class;
    /// the stream is reached through the frame's stream binding.
    /// </summary>
    private static ScriptObject ResolveStream ( Frame frame ) { return frame . GetStreamBinding () . GetStream () ; }
    private static StreamWrapper CreateStreamWrapper ( Context context , ExecutionAgent agent , object state ) { return new StreamWrapper ( context ) ; }
}
