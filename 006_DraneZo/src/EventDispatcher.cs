/// <summary>
/// Base for dispatchers that run against a ScriptHost and register named handlers taking zero to
/// three typed arguments.
/// </summary>
internal 
    abstract class EventDispatcher {
        public abstract void  Dispatch(ScriptHost  host) ;
        /// <summary>
        /// Registration is protected, so only subclasses can add handlers.
        /// </summary>
        protected 
    abstract void  Register(ScriptHost  host,string  name,System.Action  handler) ;
    protected     abstract void  Register<T1>(ScriptHost  host,string  name,System.Action<T1>  handler) ;
    protected     abstract void  Register<T1,T2>(ScriptHost  host,string  name,System.Action<T1,T2>  handler) ;
    protected     abstract void  Register<T1,T2,T3>(ScriptHost  host,string  name,System.Action<T1,T2,T3>  handler) ;

    }
