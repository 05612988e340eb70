/*
 * Declares inside this node class an enumeration-style LinkKind with two shared values.
 */
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class LinkTarget2 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed class LinkKind : EnumBase
    {
        /// <summary>
        /// Primary and Secondary are each created once, from a decoded string, when LinkKind is
        /// first initialised.
        /// </summary>
        public static LinkTarget2.LinkKind Primary = new LinkTarget2.LinkKind(StringDecoder2.GetString(1581248922));

        public static LinkTarget2.LinkKind Secondary = new LinkTarget2.LinkKind(StringDecoder2.GetString(1581226900));
    }
}
