/*
 * Write takes an IDocumentSession3, an xs argument named options, a list of bhi items, an append
 * flag and a list of bxp extras. GetOutput returns ile, and Flush, Close and Reset take no
 * arguments and return nothing.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IDocumentWriter
{
    void Write(IDocumentSession3 session, xs options, System.Collections.Generic.List<bhi> items, bool append, System.Collections.Generic.List<bxp> extras);

    ile GetOutput();

    void Flush();

    void Close();

    void Reset();
}
