/// <summary>
/// Reads and writes a two-byte record. The first byte is discarded on read and written as zero. The
/// second byte packs a six-bit value (0–63) in its low bits, the first flag in bit 6 and the second
/// flag in bit 7. For example, value 5 with both flags set is written as 5|64|128 = 197.
/// </summary>
internal sealed class PackedFlagsSerializer : BinaryRecord10
{
   private byte packedValue;
   private bool firstFlag;
   private bool secondFlag;

   protected override void ReadContent(global::System.IO.BinaryReader reader)
   {
      reader.ReadByte();
      byte b = reader.ReadByte();
      this.packedValue = (byte)((int)b & 63);
      this.firstFlag = ((int)b >> 6 & 1) == 1;
      this.secondFlag = ((int)b >> 7 & 1) == 1;
   }


   protected override void WriteContent(global::System.IO.BinaryWriter writer)
   {
      writer.Write((byte)0);
      byte h = this.packedValue;
      global::System.IO.BinaryWriter bw = writer;
      int intValue;
      if(this.firstFlag)
         intValue = 64;
      else
         intValue = 0;
      bw.Write((byte)((int)h | intValue | (this.secondFlag ? 128 : 0)));
   }


}
