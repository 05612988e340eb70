/*
 * Extends IErrorSink; OnError accepts only an IOException, and OnProgress reports an int.
 */
using System;

internal interface IErrorObserver : IErrorSink
{
    void OnError(System.Object sender, System.IO.IOException error);
    void OnProgress(System.Object sender, int progress);
}
