/*
 * Builds IPattern instances, passing the two arguments to its constructor in reverse order.
 */
using System.Security.Cryptography.X509Certificates;


[ComVisibleAttribute(CompatibilityLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class NsoFactory
{
      public IPattern Create(string first, string second)
      {
            return new IPattern(second, first);
      }
}
