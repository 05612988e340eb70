/// <summary>
/// Creates elements in a context from one of four inputs: attributes, a node selector, a rule or a
/// filter. Each input is paired with content given either as a source string or through a stream
/// provider, which makes eight overloads.
/// </summary>
interface INodeFactory {
  CreatedElement Create(ElementContext2 context, ElementAttributes attributes, string source);
  CreatedElement Create(ElementContext2 context, ElementAttributes attributes, IStreamProvider3 provider);
  CreatedElement Create(ElementContext2 context, NodeSelector selector, string source);
  CreatedElement Create(ElementContext2 context, NodeSelector selector, IStreamProvider3 provider);
  CreatedElement Create(ElementContext2 context, ElementRule rule, string source);
  CreatedElement Create(ElementContext2 context, ElementRule rule, IStreamProvider3 provider);
  CreatedElement Create(ElementContext2 context, NodeFilter filter, string source);
  CreatedElement Create(ElementContext2 context, NodeFilter filter, IStreamProvider3 provider);
}
