/*
 * Reads and writes a header record. ReadContent first checks the upcoming bytes against a fixed
 * expected record header and throws FormatException on a mismatch. It then reads the packed header
 * data and a four-byte trailer. WriteContent emits only the data and the trailer.
 */
using System;
using System.IO;

internal sealed class HeaderSection : BinaryRecord10
   {
      internal PackedHeader3 HeaderData;

      private byte[] trailer = new byte[4];

      public HeaderSection()
      {
         HeaderData = new PackedHeader3();
      }

      public static RecordFilter CreateDefaultHeader()
      {
         RecordFilter filter = new RecordFilter();
         filter.SetSecondShort(0);
         filter.SetFirstShort(0);
         filter.SetInt(61457);
         filter.SetLong(4L);
         return filter;
      }

      protected override void ReadContent(BinaryReader reader)
      {
         if (!RecordFilter.Matches(CreateDefaultHeader(), reader))
         {
            throw new FormatException(StringDecoder2.GetString(1579472137));
         }
         HeaderData.ReadFrom(reader);
         // If the stream ends early, ReadBytes returns fewer than four bytes, and WriteContent
         // later writes that shorter array.
         trailer = reader.ReadBytes(4);
      }

      protected override void WriteContent(BinaryWriter writer)
      {
         HeaderData.__nc8fb41e595cffe61f801d7f9(writer);
         writer.Write(trailer);
      }
   }
