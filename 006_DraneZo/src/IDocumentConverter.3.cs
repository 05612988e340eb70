/*
 * Three Convert overloads take an msi document plus an input given as an IStreamSource3, a path
 * string or a Stream, and all return ValueResult<onv.onw, msi>.
 */
using System;
using System.IO;
using System.Linq.Expressions;

[Attribute2(IAttributeValue2.BarGlued)]
internal interface IDocumentConverter
{
	ValueResult<onv.onw, msi> Convert(msi document, IStreamSource3 source);
	ValueResult<onv.onw, msi> Convert(msi document, string path);
	ValueResult<onv.onw, msi> Convert(msi document, System.IO.Stream stream);
}
