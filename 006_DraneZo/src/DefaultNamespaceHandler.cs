/*
 * Graphics object identified by the single byte 73, which it writes as its binary form and hex
 * key; applying attributes does nothing.
 */
using System.Runtime.CompilerServices;

internal sealed class DefaultNamespaceHandler : GraphicsObjectBase
{
      [SpecialName]
      public override string GetKey()
      {
            return GraphicsObjectBase.ToHexString(73);
      }

      public override void WriteTo(CompactBinaryWriter writer)
      {
            writer.WriteByte(73);
      }

      protected internal override void ApplyAttribute(NodeBinding2 binding)
      {
      }
}
