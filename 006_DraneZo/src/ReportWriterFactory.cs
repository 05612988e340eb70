/*
 * Puts a StateWriter, built from the header builder, between the caller's TextWriter and the base
 * factory. The base call gets the StateWriter as its writer, its result becomes the StateWriter's
 * inner context, and the StateWriter is returned.
 */
using System;
using System.IO;

internal sealed class ReportWriterFactory : ksz
{

    private readonly HeaderBuilder2 headerBuilder;

    public ReportWriterFactory(HeaderBuilder2 tagTree) {
        this.headerBuilder = tagTree;
    }

    public override FilterContext __nd469fd41f55220dcaba2daf6(MediaType x__36308, ReportSection2 x__29408, TextWriter x__159794, IServiceProvider x__31051) {
        StateWriter stream = new StateWriter(headerBuilder, x__159794);
        stream.SetInner(base.__nd469fd41f55220dcaba2daf6(x__36308, x__29408, stream, x__31051));
        return stream;
    }
}
