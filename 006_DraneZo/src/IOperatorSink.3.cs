/*
 * Enumerable dictionary of named IPdfElement entries that also gives a context, reader, writer,
 * operand list and filter.
 */
using System.Collections.Generic;
internal interface IOperatorSink : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable {
    kac GetContext();
    IImageDataConverter GetReader();
    IContainerModel GetWriter();
    INumericList GetOperands();
    IBoolValueHolder GetFilter();
}
