/*
 * COM-visible DOM interface exposing a CSS charset rule's encoding as a read-write string,
 * serialized under the name encoding.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSCharsetRule")]
[Provider(ProviderKind.Dom)]
internal interface ICssCharsetRule : ICssRule2
{
    [SerialName("encoding")]
    string Encoding { get; set; }
}
