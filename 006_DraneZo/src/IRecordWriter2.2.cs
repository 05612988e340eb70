/// <summary>
/// Three write steps, each taking a qnm record and a RenderContext3.
/// </summary>
internal interface IRecordWriter2 {
    void WriteFirst(qnm record, RenderContext3 context);
    void WriteSecond(qnm record, RenderContext3 context);
    void WriteThird(qnm record, RenderContext3 context);
}
