/*
 * Log sink that reports a source object with its error context, optionally with halo sizes.
 */
using System;

internal interface IRangeLogSink : ILogSink {
    void Report(Object sourceObject, IErrorContext sourceRange);
    void ReportRange(Object sourceObject, int startHaloSize, int endHaloSize, IErrorContext sourceRange);
}
