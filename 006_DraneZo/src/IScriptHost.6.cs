/// <summary>
/// Declares a script host that exposes a timestamp and a context, and can start (optionally after a
/// delay), stop and reset. It also offers string-named invoke and assign calls on a target object,
/// each with an optional extra string.
/// </summary>
internal interface IScriptHost
{
	long GetTimestamp();

	object GetContext();

	void Start();

	void Start(int delay);

	void Stop();

	void Reset();

	void Invoke(object target, string method);

	void Invoke(object target, string method, string argument);

	void Assign(object target, string name);

	void Assign(object target, string name, string value);
}
