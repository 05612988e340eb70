/*
 * Writer that hands its output to an IndexCallback.
 */
using System.Diagnostics.CodeAnalysis;

internal interface IRecordWriter2
{
	void Write(IndexCallback callback);
}
