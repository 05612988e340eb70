internal partial class DictionaryRegistration : ValueBase {
    /// <summary>
    /// Every other constructor chains to this one, so key is always assigned, while script and
    /// initialValue keep their defaults unless a longer overload sets them.
    /// </summary>
    public DictionaryRegistration ( string key ) { this . key = key ; }
    public DictionaryRegistration ( string key , string script ) : this ( key ) { this . script = script ; }
    public DictionaryRegistration ( string key , object initialValue ) : this ( key ) { this . initialValue = initialValue ; }
    public DictionaryRegistration ( string key , object initialValue , string script ) : this ( key , initialValue ) { this . script = script ; }
    protected void StoreValue ( Attribute attribute )  { Registry registry = GetRegistry () ; registry [ GetKey () ] = attribute ; }
    /// <summary>
    /// With an initialValue, the descriptor registered for its runtime type builds the attribute;
    /// without one, the default descriptor builds an empty one. The attribute is stored under
    /// GetKey() before any script runs.
    /// </summary>
    public override void Initialize ( )  { Attribute attribute ; if ( initialValue != null ) attribute = GetRegistry () . GetDescriptor ( initialValue . GetType () ) . CreateAttribute ( initialValue ) ; else attribute = GetRegistry () . GetDefaultDescriptor () . CreateEmpty () ; StoreValue ( attribute ) ;
        // The script runs against that same stored attribute. A null compile result skips
        // execution, and any exception is swallowed, leaving the stored attribute as the outcome.
        if ( ! string . IsNullOrEmpty ( script ) ) try { CompiledScript compiled = ScriptCompiler . Compile ( script , false ) ; if ( compiled != null ) compiled . Execute ( new ExecutionScope ( ( ScriptTarget ) (object) attribute , GetRegistry () ) ) ; } catch ( System . Exception ) { } }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey ( )  { return key ; }
}
