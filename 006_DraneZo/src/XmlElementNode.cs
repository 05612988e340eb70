/*
 * Represents a named element node that, when rendered, emits its children first and then writes
 * its own entry to the stream table. That entry holds its base data, its parent's identifier, its
 * owner binding, its name and a fixed decoded value.
 */
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class XmlElementNode : Node3
{
    #region Constructors
    /// <summary>
    /// Constructs an instance
    /// </summary>
    public XmlElementNode(RenderContext4 document, Node3 oldEncoding, PageOverlay options) : base(document, oldEncoding, options)
    {
        // The node's name is fixed here, and Render writes it back out under a decoded key.
        SetName(StringDecoder2.GetString(1580249264));
    }
    #endregion

    #region Rendering
    /// <summary>
    /// Renders the node
    /// </summary>
    /// <param name="stream">Output stream</param>
    public override void Render(StreamTableWriter stream)
    {
        // Children are written before this node's entry, so their entries come first in the
        // stream.
        EmitChildren(stream);
        stream.WriteNode(this);
        stream.WriteBeginEntry();
        Write(stream);
        // GetParent must return a node here, because its identifier is written into the entry.
        stream.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(stream);
        stream.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        stream.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        stream.WriteEndArray();
        stream.WriteEnd();
    }
    #endregion
}
