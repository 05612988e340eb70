/*
 * Tagged block with tag 0x0055 whose 2-byte payload is one ushort in the machine's byte order.
 */
using System;
using System.Text;

internal sealed class UInt16Record:TaggedBlock
{
 internal UInt16Record(ushort value)
 {
  this.SetTag((short)0x0055);
  this.SetSize((short)0x0002);
  this.Data = BitConverter.GetBytes(value);
 }
}
