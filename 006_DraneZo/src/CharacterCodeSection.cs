/*
 * Holds a graphics section's character-code and data-size bindings, which are filled either by
 * ApplyAttribute or by the setters. When visited with a context, it hands a width from the
 * character code and the value from the inherited __n31493304441a3dce976ce184 call to the
 * context's image, then flushes a frame.
 */
using System.IO.Compression;
using Microsoft.Win32.SafeHandles;
using System.Xml.Serialization;
using System.Web;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;
using System.Reflection.Emit;

#region CharacterCodeSection
internal sealed class CharacterCodeSection : GraphicsObjectBase
{
    private NodeBinding2 charCode;
    private NodeBinding2 charDataSize;

    public override void Accept(IGraphicsContext3 context)
    {
        // Nothing happens unless a character code is bound and the inherited call returns
        // non-null; that call runs a second time for ProcessPacket.
        if (charCode != null && __n31493304441a3dce976ce184() != null)
        {
            // Only the low 16 bits are kept; for example, 0x12345 becomes 0x2345.
            int width = GraphicsObjectBase.GetIntScalar(charCode) & 65535;
            context.GetImage().__n672158378fbe809195d7cb22(width);
            context.GetImage().ProcessPacket(__n31493304441a3dce976ce184());
            ((ChunkAssembler)(object)context.GetImage()).FlushFrame();
        }
    }

    public override string GetSectionName()
    {
        return GraphicsObjectBase.ToHexString(83);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(charCode, writer);
        GraphicsObjectBase.WriteAttribute(charDataSize, writer);
        // The same value 83 is the one GetSectionName renders as hex.
        writer.WriteByte(83);
    }

    /// <summary>
    /// Bindings whose link matches neither parameter are ignored, and a later matching binding
    /// replaces the earlier one.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 label)
    {
        if (label.GetLink() == PclParameter.CharCode)
        {
            charCode = label;
            return;
        }
        if (label.GetLink() == PclParameter.CharDataSize)
        {
            charDataSize = label;
        }
    }

    public NodeBinding2 GetCharCode()
    {
        return charCode;
    }

    public void SetCharCode(NodeBinding2 value)
    {
        charCode = value;
    }

    public NodeBinding2 GetCharDataSize()
    {
        return charDataSize;
    }

    public void SetCharDataSize(NodeBinding2 value)
    {
        charDataSize = value;
    }
}
#endregion
