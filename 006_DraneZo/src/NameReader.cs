/*
 * Overrides ReadName. When aflk() returns '/' and aflw('/') succeeds, it writes
 * NameHandlerBase.cykj and calls aflq. Otherwise it first passes a fixed string to egmn, then
 * writes cykj and calls aflr.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using Microsoft.Win32;

internal sealed class NameReader : NameHandlerBase
{
    public override void ReadName(TokenWriter writer, TokenReader reader)
    {
        if (reader.aflk() != '/'
            || !reader.aflw('/'))
        {
            writer.egmn("com.dranezo.internal.e.com.dranezo.internal.imaging.internal.bytefx.slowrgbftorgb");
            writer.bqps(NameHandlerBase.cykj);
            reader.aflr();
            return;
        }
        writer.bqps(NameHandlerBase.cykj);
        reader.aflq();
    }
}
