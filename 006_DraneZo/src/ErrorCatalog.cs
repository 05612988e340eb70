/*
 * Defines two fixed error sets as static instances of a nested EnumBase subclass. Standard has no
 * details and is sealed as it is constructed. Extended is built unsealed, filled with seven
 * details that each pair a name with an XML wrapper, and then sealed.
 */
using System;

internal sealed class ErrorCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed class ErrorSet : EnumBase
    {
        /// <summary>
        /// Sealing in the constructor is optional, so CreateExtended can attach its children before
        /// the set is sealed.
        /// </summary>
        private ErrorSet(string id, bool autoresolve = true) : base(id, Array.Empty<ErrorDetail>())
        {
            if (autoresolve)
            {
                this.Seal();
            }
        }
        /// <summary>
        /// Static fields initialise in declaration order, so Standard exists before CreateExtended
        /// runs.
        /// </summary>
        public static ErrorSet Standard = new ErrorSet(StringDecoder2.GetString(1581247410), true);
        public static ErrorSet Extended = CreateExtended();
        private static ErrorSet CreateExtended()
        {
            var inst = new ErrorSet(StringDecoder2.GetString(1581226934), false);
            inst.AddChildren(
                new ErrorDetail[]
                {
                        new NodeGroup3(StringDecoder2.GetString(1581247070), new XmlWrapper(StringDecoder2.GetString(1581247102))),
                        new NodeGroup3(StringDecoder2.GetString(1581247037), new XmlWrapper(StringDecoder2.GetString(1581247173))),
                        new NodeGroup3(StringDecoder2.GetString(1581247216), new XmlWrapper(StringDecoder2.GetString(1581247144))),
                        new NodeGroup3(StringDecoder2.GetString(1581249895), new XmlWrapper(StringDecoder2.GetString(1581249823))),
                        new NodeGroup3(StringDecoder2.GetString(1581250010), new XmlWrapper(StringDecoder2.GetString(1581249933))),
                        new NodeGroup3(StringDecoder2.GetString(1581249611), new XmlWrapper(StringDecoder2.GetString(1581249637))),
                        new NodeGroup3(StringDecoder2.GetString(1581249578), new XmlWrapper(StringDecoder2.GetString(1581249732))),
                }
            );
            // Seal is called only after AddChildren, once all seven details are attached.
            inst.Seal();
            return inst;
        }
    }
}
