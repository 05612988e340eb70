/*
 * Wraps a MemoryStream and exposes it through the MemberAccessor dispatch. Id 98 gets or replaces
 * the stream. Id 493819893 returns an accessor for TakeBytes as a field, or runs TakeBytes as a
 * method. TakeBytes hands over the stream's buffer with its used length and clears the stream
 * reference. A second take therefore needs a new stream set through id 98 first.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal sealed class MemoryBufferWriter : MemberAccessor
{
  public System.IO.MemoryStream ContentStream;
  
  public MemoryBufferWriter()
  {
    InitializeBuffer(this);
  }

  protected static void InitializeBuffer(MemoryBufferWriter writer)
  {
    writer.ContentStream = new System.IO.MemoryStream();
  }
  
  public ByteBuffer5 TakeBytes()
  {
    // GetBuffer returns the whole backing array, which may be longer than the data, so Length
    // travels with it.
    byte[] buffer = this.ContentStream.GetBuffer();
    ByteBuffer5 result = new ByteBuffer5((int)this.ContentStream.Length, buffer);
    this.ContentStream = null;
    return result;
  }
  
  public override object SetField(string name, int id, object value, bool flag)
  {
    switch (id)
    {
      case 98:
        this.ContentStream = (System.IO.MemoryStream)value;
        return value;
    }

    return base.SetField(name, id, value, flag);
  }
  
  public override object GetField(string name, int id, bool first, bool second, bool third)
  {
    switch (id)
    {
      case 98:
        return this.ContentStream;
      case 493819893:
        return new PropertyAccessor(this, StringTable5.Lookup(-843929389), 493819893);
    }

    return base.GetField(name, id, first, second, third);
  }
  
  public override object InvokeMethod(string name, int id, object[] args)
  {
    switch (id)
    {
      case 493819893:
        return this.TakeBytes();
    }

    return base.InvokeMethod(name, id, args);
  }
  
  public override void ListProperties(ElementList3<string> names)
  {
    // This writer's one property name is listed ahead of the base names.
    names.Add(StringTable5.Lookup(-844752831));
    base.ListProperties(names);
  }
}
