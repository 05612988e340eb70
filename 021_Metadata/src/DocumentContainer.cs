/*
 * Wraps a loadable document so it can be created from a source stream, optionally with a password,
 * and later disposed through the loader base class's create and release overrides. Once created,
 * the document can be saved in place, saved to a given stream, or given XMP metadata read from a
 * stream. The static LoadDocument path works separately from the loader: it rewinds the stream and
 * opens it with EPUB load options that set all four margins to zero. A wrong password is reported
 * as DocumentProtectedException rather than the library's own exception.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;
using DraneZo;

sealed class DocumentContainer : DocumentLoader2<Document>
{
   private static readonly object hook;

   public void Save2() => GetDocument().Save();

   public void SaveToStream(Stream stream) => GetDocument().Save(stream);

   public void WriteXmp(Stream stream) => GetDocument().SetXmpMetadata(stream);

   public static Document LoadDocument(Stream stream)
   {
      // Rewinds so loading starts at byte zero wherever earlier reads left the position; the
      // stream must support seeking or this call throws.
      stream.Seek(0L, SeekOrigin.Begin);
      // All four margins are zero in the EPUB load options.
      Document document = new Document(stream, new EpubLoadOptions
      {
         Margin = new MarginInfo(0.0, 0.0, 0.0, 0.0)
      });
      InvokeHook(document, true, (string)null);
      return document;
   }

   protected override Document CreateDocument()
   {
      Document document;
      try
      {
         // The password overload is used only when HasPassword reports one; otherwise the document
         // opens from the source stream alone.
         if (HasPassword())
         {
            document = new Document(GetSourceStream(), GetLoadOptions().Password);
         }
         else
         {
            document = new Document(GetSourceStream());
         }

         InvokeHook(document, true, null);
         return document;
      }
      catch (InvalidPasswordException)
      {
         // Only InvalidPasswordException is translated here, into DocumentProtectedException; any
         // other failure while opening propagates unchanged.
         throw new DocumentProtectedException();
      }
   }

   /// <summary>
   /// Counterpart to CreateDocument: disposes the document instance that this loader created.
   /// </summary>
   protected override void ReleaseDocument(Document document)
   {
      document.Dispose();
   }

   private static void InvokeHook(Document document, bool flag, string text)
   {
      object[] arguments = new object[]
      {
         document,
         flag,
         ReflectionHelper2.EncodeWithKey(text, 417)
      };
      hook.Equals(arguments);
   }
}
