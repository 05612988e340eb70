/*
 * Defines FunctionDefinition, an EnumBase-derived value with two static instances that are sealed
 * once built. Simple is sealed at construction. Composite is created unsealed so that two
 * NodeGroup3 children, each wrapping an XmlWrapper, can be added before it is sealed. The static
 * fields initialize in declaration order, Composite first.
 */
using System;

internal sealed class FunctionRegistry : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable {
    public sealed class FunctionDefinition : EnumBase {
        private FunctionDefinition(string name, bool seal = true) : base(name, Array.Empty<ErrorDetail>()) {
            if (seal) {
                Seal();
            }
        }
        public static FunctionRegistry.FunctionDefinition Composite = CreateComposite();
        public static FunctionRegistry.FunctionDefinition Simple = new FunctionRegistry.FunctionDefinition(StringDecoder2.GetString(1581250114), true);
        /// <summary>
        /// Passes false so the definition can still take children. Seal is called only after
        /// AddChildren.
        /// </summary>
        private static FunctionRegistry.FunctionDefinition CreateComposite() {
            FunctionRegistry.FunctionDefinition definition = new FunctionRegistry.FunctionDefinition(StringDecoder2.GetString(1581250144), false);
            definition.AddChildren(new ErrorDetail[]{new NodeGroup3(StringDecoder2.GetString(1581250062), new XmlWrapper(StringDecoder2.GetString(1581250085))), new NodeGroup3(StringDecoder2.GetString(1581250268), new XmlWrapper(StringDecoder2.GetString(1581250294)))});
            definition.Seal();
            return definition;
        }
    }
}
