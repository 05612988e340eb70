/*
 * Collects bytes in a MemoryStream and exposes it through dynamic member access by id. Id 98 reads
 * or replaces the stream, and id 493819893 is bound to TakeContent, which hands the bytes out as a
 * ByteBuffer and drops the stream.
 */
using System.IO;

internal sealed class ByteStreamWriter : DynamicMemberBase
{
   /// <summary>The MemoryStream the content is written to.</summary>
   public System.IO.MemoryStream MemoryBuffer;
   
   public ByteStreamWriter()
   {
      InitializeStream(this);
   }
   
   protected static void InitializeStream(ByteStreamWriter writer)
   {
      writer.MemoryBuffer = new System.IO.MemoryStream();
   }
   
   /// <summary>Returns the contents of the stream.</summary>
   public ByteBuffer TakeContent()
   {
      
      // GetBuffer returns the backing array, which can be longer than the data, so the real length
      // is passed separately. After the reference is cleared, the writer has no stream until id 98
      // sets one.
      byte[] buf = MemoryBuffer.GetBuffer();
      ByteBuffer res = new ByteBuffer((int)MemoryBuffer.Length, buf);
      MemoryBuffer = null;
      return res;
   }
   
   public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool option)
   {
      // Id 98 replaces the stream with the given value, which must be a MemoryStream or the cast
      // fails.
      if (id == 98)
      {
         this.MemoryBuffer = (System.IO.MemoryStream)value;
         return value;
      }
      return base.__nded4f19be9a3bc56d01cb514(name, id, value, option);
   }
   
   public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
   {
      if (id == 98)
         return MemoryBuffer;
      else if (id == 493819893)
         return new TargetMethodBinding(this, StringDecoder2.GetString(1579381259), 493819893);
      else
         return base.GetFlags(name, id, option1, option2, option3);
   }
   
   public override object Invoke(string name, int id, object[] arguments)
   {
      if (id == 493819893)
         return TakeContent();
      else
         return base.Invoke(name, id, arguments);
   }
   
   /// <summary>
   /// Adds one decoded member name before the base adds its own names.
   /// </summary>
   public override void SetHandler(DynamicArray<string> names)
   {
      names.Add(StringDecoder2.GetString(1580711592));
      base.SetHandler(names);
   }
   
}
