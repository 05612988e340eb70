/// <summary>
/// Declares a broad set of callbacks, on top of IValueReader2, that receive equations, segments,
/// blocks, objects, entries, requests, events, signals, matrices, commands and node values. Some
/// members come in pairs that take the same argument type: OpenScope with CloseScope, and
/// ActivateHandle with DeactivateHandle. It also has calls to add, remove and clear item lists,
/// plus Reset and Flush.
/// </summary>
internal interface IEventDispatcher : IValueReader2
{
    void AcceptEquation(eqn equation);

    void ApplyEquation(eqn equation);

    void EmitSegment(rzs segment);

    void ProcessBlock(pb block);

    void BindObject(object value);

    void RecordEntry(ddi entry);

    void ResolveObject(object value);

    void AddItem(object owner, exu<object> items);

    void RemoveItems(exu<object> items);

    void SubmitRequest(iwn request);

    void QueueEvent(yxw item);

    void PublishSignal(fau signal);

    void ReportMatrix(mtx matrix);

    void WriteNode(yxv node, object value, bool flag);

    void Reset();

    void ClearItems(exu<object> items);

    void SetNamedValue(string name, object value);

    void ActivateHandle(hqx handle);

    void DeactivateHandle(hqx handle);

    void EnqueueCommand(ncl command);

    void OpenScope(qzp scope);

    void CloseScope(qzp scope);

    void WriteNodeValue(yxv node, object value);

    void Flush();
}
