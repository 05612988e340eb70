/*
 * Single-method contract that formats using the given argument object.
 */
using System.IO.Compression;
internal interface IFormatHandler
{
    void Format(IFormatArgs args);
}
