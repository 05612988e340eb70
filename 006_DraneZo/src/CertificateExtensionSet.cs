/*
 * Pairs an object identifier with an optional X.509 extension collection and converts it to and
 * from a sequence ItemList.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateExtensionSet
{
   private readonly ObjectId id;

   private readonly X509ExtensionCollection extensions;

   public CertificateExtensionSet(ObjectId dataDef, X509ExtensionCollection extensions)
   {
      if (dataDef == null)
      {
         throw new DataException(StringTable2.GetString2(2121624615));
      }

      this.id = dataDef;
      this.extensions = extensions;
   }

   public CertificateExtensionSet(ItemList item)
   {
      // The first item is always read as the identifier; only a list with exactly two items gets
      // its second item's encoding wrapped as one non-critical extension, otherwise extensions
      // stay null.
      this.id = new ObjectId(item[0]);
      if (item.GetCount() == 2L)
      {
         this.extensions = new X509ExtensionCollection();
         this.extensions.Add(new X509Extension(new AsnEncodedData(item[1].GetEncoded()), false));
      }
   }

   public ObjectId GetId()
   {
      return this.id;
   }

   public X509ExtensionCollection GetExtensions()
   {
      return this.extensions;
   }

   public ItemList Encode()
   {
      ItemList result = new ItemList(TagClass.Sequence);
      result.Add(this.id.Encode());
      // Only the first extension is written, mirroring the two-item form the list constructor
      // reads; a null or empty collection yields a sequence holding just the identifier.
      if (this.extensions != null)
      {
         if (this.extensions.Count > 0)
         {
            result.Add(new ItemList(this.extensions[0].RawData));
         }
      }

      return result;
   }
}
