/// <summary>
/// Extends qhe with ten write methods, each taking a leading object and a trailing IVersionInfo,
/// with names, ints, strings and bools in between. WriteRange takes three ints, while
/// WriteNamedRange takes a name and two ints. Flush takes only the object.
/// </summary>
internal interface IWriterSink : qhe
{
	void WriteRange(object p0, int p1, int p2, int p3, IVersionInfo p4);

	void WriteSingle(object p0, IVersionInfo p1);

	void WriteNamedRange(object p0, string p1, int p2, int p3, IVersionInfo p4);

	void WriteNamed(object p0, string p1, int p2, IVersionInfo p3);

	void WriteNamedFlagged(object p0, string p1, int p2, bool p3, bool p4, IVersionInfo p5);

	void WriteNamedTypedFlagged(object p0, string p1, string p2, int p3, bool p4, bool p5, IVersionInfo p6);

	void WriteNamedPair(object p0, string p1, string p2, IVersionInfo p3);

	void WriteNamedBool(object p0, string p1, bool p2, IVersionInfo p3);

	void WriteName(object p0, string p1, IVersionInfo p2);

	void WriteNamedTyped(object p0, string p1, string p2, IVersionInfo p3);

	void Flush(object p0);
}
