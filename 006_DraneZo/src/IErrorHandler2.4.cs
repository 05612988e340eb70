/// <summary>
/// Error handling with three Try variants yielding a ValidationError and a Report that returns a
/// bool.
/// </summary>
internal interface IErrorHandler2
{
	bool TryHandle(Context p0, oht p1, out ValidationError p2);

	/// <summary>
	/// Takes the error by ref, so the caller must assign it before calling.
	/// </summary>
	bool TryHandleRef(Context p0, oht p1, ref ValidationError p2);

	bool TryHandleObject(Context p0, object p1, out ValidationError p2);

	bool Report(ValidationError p0);
}
