/*
 * Declares static state shared by all instances: a private byte prefix and a protected text
 * encoding.
 */
using System.Text;

internal class DataEncoder : BinaryStreamBase
{
    private static readonly byte[] Prefix;

    /// <summary>  
           /// The encoding  
           /// </summary>  
           protected static readonly Encoding TextEncoding;

}
