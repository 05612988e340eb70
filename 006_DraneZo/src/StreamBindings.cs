/*
 * Three static pass-throughs send stream, stream-list and byte-array bindings to lek.ctfl,
 * gov.bstm and doq.bbja, returning each IDisposable unchanged without checking any argument.
 */
using System;

internal static partial class Bindings
{
    internal static class StreamBindings
    {
        public static System.IDisposable BindStream(mpn propertyValue, System.IO.Stream stream, gkq encoding)
        {
            var result = lek.ctfl(propertyValue, stream, encoding);
            return result;
        }

        public static System.IDisposable BindStreamList(System.Collections.Generic.List<mpn> propertyValue, System.IO.Stream stream, gkq encoding)
        {
            // The whole list goes to gov.bstm in a single call, not one call per element.
            var result = gov.bstm(propertyValue, stream, encoding);
            return result;
        }

        public static System.IDisposable BindBytes(mpn propertyValue, ConverterFactory jqd, byte[] kb)
        {
            var result = doq.bbja(propertyValue, jqd, kb);
            return result;
        }
    }
}
