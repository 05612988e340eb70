/*
 * Property sink with a position, begin and commit calls, skipping, and setting or unsetting named
 * properties on a target, optionally with a string value.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IPropertySink
{
	long GetPosition();
	object GetValue();
	void Skip();
	void Skip(int count);
	void Begin();
	void Commit();
	void Set(object target, string name);
	void Set(object target, string name, string value);
	void Unset(object target, string name);
	void Unset(object target, string name, string value);
}

#pragma warning restore 1591
