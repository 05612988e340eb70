/*
 * Writes a value for a visitable target, given a declared type.
 */
using DraneZo;

internal interface IObjectWriter
{
	void Write(IVisitable p0, object p1, System.Type p2);
}
