internal sealed partial class NamedPropertyDefinition : PrototypeObject {
    /// <summary>
    /// The base is created with ScopeKind.Object. The agent, name, invoker and owner are kept for
    /// BuildProperties and the bound methods.
    /// </summary>
    internal NamedPropertyDefinition ( Context context , ExecutionAgent executionAgent , FunctionInvoker functionInvoker , ScriptObject ownerObject , StringValue2 nameValue ) : base ( context , ScopeKind . Object ) { agent = executionAgent ;
        name = nameValue ;
        invoker = functionInvoker ;
        owner = ownerObject ;
        }
    /// <summary>
    /// The invoker is stored non-enumerable under the key the prototypes here use for their
    /// constructor. A second slot starts empty and the name slot holds nameValue, both writable.
    /// The function slot is bound to ToStringMethod with zero declared arguments.
    /// </summary>
    protected override void BuildProperties ( )  { BindingTable properties = new BindingTable ( 3 , false ) ;
        properties [ ( PropertyKey ) StringTable.Get(618869798)] = new CellValue ( ( Value ) invoker , BindingMode . NonEnumerable ) ;
        properties [ ( PropertyKey ) StringTable.Get(619519523)] = new CellValue ( ( Value ) string . Empty , BindingMode . ConfigurableWritable ) ;
        properties [ ( PropertyKey ) StringTable.Get(619631852)] = new CellValue ( ( Value ) name , BindingMode . ConfigurableWritable ) ;
        properties [ ( PropertyKey ) StringTable.Get(618876662)] = new CellValue ( ( Value ) new NativeFunction ( GetEngine ( ) , StringTable.Get(618876662) , new System . Func < Value , Value [ ] , Value > ( ToStringMethod ) , 0 , BindingMode . Configurable ) , BindingMode . ConfigurableWritable ) ;
        SetBindings ( properties ) ; }
}
