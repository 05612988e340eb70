/*
 * Holds a Key32 set by SetTarget and passes each Write to its VerifyWith with the given KeyBlock,
 * buffer and offset.
 */
using System.Runtime.CompilerServices;

internal sealed class TargetWriter : BaseWriter
{
   private Key32 key;

   /// <summary>
   /// Must precede Write; any other parameter type fails the cast.
   /// </summary>
   public void SetTarget(CipherParameters parameters)
   {
      key = (Key32)parameters;
   }

   [SpecialName]
   public int GetKind()
   {
      return Key32.DefaultSize;
   }

   public void Write(CipherParameters parameters, byte[] buffer, int offset)
   {
      key.VerifyWith((KeyBlock)parameters, buffer, offset);
   }
}
