/*
 * Exposes a wrapped stream through IStreamOptions with fixed flags: compressed, but not secure,
 * not encrypted and not read-only.
 */
using System.IO;

internal sealed class StreamSource : IStreamOptions
{
   private Stream stream;

   internal StreamSource(Stream stream)
   {
      this.stream = stream;
   }

   public bool IsSecure()
   {
      return false;
   }

   public bool IsCompressed()
   {
      return true;
   }

   public bool IsEncrypted()
   {
      return false;
   }

   public bool IsReadOnly()
   {
      return false;
   }

   public object GetRawValue()
   {
      return this.stream;
   }

   public string GetText()
   {
      // IsSecure returns false, so GetText returns null here, and the wrapped stream is reached
      // through GetContent.
      if (!IsSecure())
      {
         return null;
      }

      return GetRawValue() as string;
   }

   public Stream GetContent()
   {
      return GetRawValue() as Stream;
   }
}
