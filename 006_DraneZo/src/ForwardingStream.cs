/*
 * Wraps an IStreamFilter2 that ResultFactory3 builds from either an ObjectKind3 or a file name,
 * and passes context creation and Transform calls straight to it. It refuses the stream-returning
 * transform and reports itself as not reversible.
 */
using System;
using System.IO;

internal sealed class ForwardingStream : IStreamFilter2 {
    private readonly IStreamFilter2 inner;

    internal ForwardingStream(ObjectKind3 kind) {
        inner = ResultFactory3.CreateByKind(kind);
    }

    internal ForwardingStream(string fileName) {
        inner = ResultFactory3.CreateFromText(fileName);
    }

    public ObjectKind3 CreateContext() {
        return inner.CreateContext();
    }

    public void Transform(Stream output, Stream error, int timeout, params object[] args) {
        inner.Transform(output, error, timeout, args);
    }

    public Stream TransformStream(Stream input, int timeout, params object[] args) {
        throw new NotSupportedException();
    }

    public bool IsReversible() {
        return false;
    }
}
