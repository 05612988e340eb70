internal sealed partial class ElementBuilder : BuilderNode {
    /// <summary>
    /// Fluent wrapper over an ElementBuilder. Every method forwards to Target and returns this same
    /// chain, so calls can be strung together.
    /// </summary>
    internal sealed class ElementBuilderChain : FluentBase.FluentBuilder<ElementBuilder> {
        public ElementBuilder.ElementBuilderChain AppendText(string text)  {
            this.Target.AddText(text);
            return this;
        }
        public ElementBuilder.ElementBuilderChain AppendValue<T>(byte value)  {
            // The default converter turns the byte into a RuleDescriptor using type argument T,
            // and AppendElement then adds it as a rule.
            return AppendElement(ConverterFactory.GetDefault().Convert<T>(value));
        }
        public ElementBuilder.ElementBuilderChain AppendElement(RuleDescriptor rule)  {
            this.Target.AddRule(rule);
            return this;
        }
        public ElementBuilder.ElementBuilderChain Seal()  {
            this.Target.SetSealed(true);
            return this;
        }
        public ElementBuilder.ElementBuilderChain AppendObject(object item)  {
            this.Target.AddObject(item);
            return this;
        }
    }
}
