/*
 * Transforms a stream either into a given destination or by returning a stream, taking a width and
 * extra arguments.
 */
using DraneZo.Operators;

internal interface IStreamFilter2
{
	ObjectKind3 CreateContext();
	void Transform(System.IO.Stream src, System.IO.Stream dst, int maxWidth, object[] args);
	System.IO.Stream TransformStream(System.IO.Stream src, int maxWidth, object[] args);
	bool IsReversible();
}
