/// <summary>
/// IBufferSink extension whose write methods all take a target object and an IRange. Variants add a
/// name, an int index, an entry object with an int, or a bool flag, and separate Start and End
/// calls are provided.
/// </summary>
internal interface IAttributeWriter : IBufferSink {
void WriteAttribute(object p0, IRange p1);
void WriteValue(object p0, IRange p1);
void WriteNamedValue(object p0, string p1, IRange p2);
void WriteNamedAttribute(object p0, string p1, IRange p2);
void WriteStart(object p0, IRange p1);
void WriteEnd(object p0, IRange p1);
void WriteIndexedValue(object p0, string p1, int p2, IRange p3);
void WriteReference(object p0, IRange p1);
void WriteNamedReference(object p0, string p1, IRange p2);
void WriteIndexedReference(object p0, string p1, int p2, IRange p3);
void WriteEntry(object p0, string p1, object p2, int p3, IRange p4);
void WriteFlag(object p0, string p1, bool p2, IRange p3);
}
