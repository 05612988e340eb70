/*
 * Node contract combining state queries, handler registration, callback-based operations and
 * cloning; Clone returns the same interface type.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentNode5
{
    ActionContext GetActionContext();

    string GetOperator();

    bool ProduceOperation();

    bool Invoke();

    void SetMessageAppender(ValueChangedHandler handler);

    void SetLanguage(ValueChangedHandler handler);

    /// <summary>
    /// Returns the standard IAsyncResult, so callers can poll IsCompleted or wait on its handle.
    /// </summary>
    System.IAsyncResult BeginMessageAppender(IOperationCallback callback);

    void Execute(IOperationCallback callback);

    void EndSetLanguage();

    void SetHits(List<PdfObject> hits);

    void CheckPermissions(ITextWriter writer);

    bool IsDisposed();

    bool IsDirty();

    /// <summary>
    /// Overloads the parameterless GetOperator, returning an Operator by index instead of a string.
    /// </summary>
    DraneZo.Operator GetOperator(int index);

    IDocumentNode5 Clone();
}
