/// <summary>
/// Abstract script host whose subclasses supply the global object, variables, registration of CSS
/// objects, definition loading, function declaration and calls, prototypes, invocation, escape and
/// unescape, typed array consumers and named object lookup. DeclareFunction returns an nvt that the
/// first Call overload accepts, so a declared function can be called again without its name.
/// </summary>
internal abstract class ResourceContext : IScriptHost {
	[System.Runtime.CompilerServices.SpecialName]
	public abstract IActionHost GetGlobalObject();
	public abstract void SetVariable(string p0, object p1);
	public abstract void Register(CssBaseObject p0);
	public abstract void LoadDefinitions(System.Collections.Generic.Dictionary<string, qyp> p0);
	public abstract nvt DeclareFunction(string p0, DataSource p1);
	public abstract nvt DeclareFunction(string p0, lqz p1, DataSource p2);
	public abstract object Call(nvt p0, DataSource p1);
	public abstract object Call(string p0, DataSource p1);
	public abstract NamedValueStore GetPrototype();
	public abstract void Invoke(object p0, object p1, params object[] p2);
	public abstract string Escape(string p0);
	public abstract string Unescape(string p0);
	public abstract IConsumer<T> CreateArray<T>();
	public abstract NamedValueStore GetNamedObject(string p0);
}
