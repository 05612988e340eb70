/*
 * Resolves a PropertyKey2 into a ResolvedValue through its single method.
 */
using System.Security.Cryptography.X509Certificates;
interface IPropertyResolver
{
    ResolvedValue
        Resolve(
            PropertyKey2 p0
        );
}
