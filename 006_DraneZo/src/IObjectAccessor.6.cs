/// <summary>
/// Untyped operations on objects passed as object: creation from counter groups, kinds and names;
/// prototype and constructor access; callability checks; wrapping and unwrapping; kind, flags, name
/// and scope; element storage with length and capacity; identity, value and state.
/// </summary>
internal interface IObjectAccessor {
	object CreateObject(ICounterGroup group);
	object GetPrototype(object target);
	object GetConstructor(object target);
	object CreateEmpty();
	/// <summary>
	/// Builds a function object from a body, an inner scope, an outer scope and options.
	/// </summary>
	object CreateFunction(FunctionBody body, ICounterGroup scope, ICounterGroup outerScope, FunctionOptions options);
	bool IsCallable(object target);
	void SetPrototype(object target, object prototype);
	object Wrap(object target, object value);
	object Unwrap(object target);
	int GetKind(object target);
	object Wrap(ICounterGroup group, object value);
	object CreateObject(int kind, ICounterGroup group);
	object CreateObject(int kind, ICounterGroup group, string name);
	object CreateObject(int kind, string name);
	int GetFlags(object target);
	void SetFlags(object target, int flags);
	string GetName(object target);
	void SetName(object target, string name);
	ICounterGroup GetScope(object target);
	/// <summary>
	/// Scope is set together with its outer scope, the same pair of scopes that CreateFunction
	/// takes.
	/// </summary>
	void SetScope(object target, ICounterGroup scope, ICounterGroup outerScope);
	int GetLength(object target);
	int GetCapacity(object target);
	object GetElement(object target, int index);
	void SetElement(object target, int index, object value);
	/// <summary>
	/// Removes the element at the index and returns an object.
	/// </summary>
	object RemoveElement(object target, int index);
	int GetIdentity(object target);
	object GetValue(object target);
	void SetValue(object target, object value);
	int GetState(object target);
	void SetState(object target, int state);
	/// <summary>
	/// Splice takes a start index and a count, and all inserted items as one object.
	/// </summary>
	void Splice(object target, int start, int count, object items);
}
