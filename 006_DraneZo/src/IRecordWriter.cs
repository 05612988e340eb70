/*
 * Log sink that writes entries about a source object. Every method except WriteEnd also takes an
 * IErrorContext for the source range. The variants add a type scheme, start and end halo sizes or
 * a single outer halo, hinting flags, symbol and no-hint types, or stop-type handling. WriteEnd
 * takes only the source object.
 */
using System;

internal interface IRecordWriter : ILogSink {
    void WriteSpan(Object sourceObject, int startHaloSize, int endHaloSize, int charServices, IErrorContext sourceRange);
    void WriteObject(Object sourceObject, IErrorContext sourceRange);
    void WriteTyped(Object sourceObject, string typeScheme, int startHaloSize, int endHaloSize, IErrorContext sourceRange);
    void WriteHalo(Object sourceObject, string typeScheme, int outerHaloSize, IErrorContext sourceRange);
    void WriteHinted(Object sourceObject, string typeScheme, int startHaloSize, bool endHinting, bool endHintingIsBreak, IErrorContext sourceRange);
    void WriteSymbol(Object sourceObject, string typeScheme, string symbolType, int outerHaloSize, bool openEnded, bool startHinting, IErrorContext sourceRange);
    void WriteSymbolType(Object sourceObject, string typeScheme, string symbolType, IErrorContext sourceRange);
    /// <summary>
    /// The flag decides whether an undetected stop type is treated as non-stop.
    /// </summary>
    void WriteStopType(Object sourceObject, string typeScheme, bool treatUndetectedAsNonStop, IErrorContext sourceRange);
    void WriteScheme(Object sourceObject, string typeScheme, IErrorContext sourceRange);
    void WriteNoHint(Object sourceObject, string typeScheme, string noHintType, IErrorContext sourceRange);
    void WriteEnd(Object sourceObject);
}
