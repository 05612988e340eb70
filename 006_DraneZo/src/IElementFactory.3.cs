/// <summary>
/// Declares twelve Create overloads that return CreatedElement. Each one combines a block or inline
/// parent with one of four descriptors: ElementAttributes, NodeSelector, ElementRule or NodeFilter.
/// Each parent and descriptor pair takes string content. Only inline parents also get an
/// IStreamProvider3 content overload, so block parents accept string content alone.
/// </summary>
internal interface IElementFactory {
    CreatedElement Create(BlockElement parent, ElementAttributes attributes, string content);

    CreatedElement Create(InlineElement parent, ElementAttributes attributes, string content);

    CreatedElement Create(InlineElement parent, ElementAttributes attributes, IStreamProvider3 content);

    CreatedElement Create(BlockElement parent, NodeSelector selector, string content);

    CreatedElement Create(InlineElement parent, NodeSelector selector, string content);

    CreatedElement Create(InlineElement parent, NodeSelector selector, IStreamProvider3 content);

    CreatedElement Create(BlockElement parent, ElementRule rule, string content);

    CreatedElement Create(InlineElement parent, ElementRule rule, string content);

    CreatedElement Create(InlineElement parent, ElementRule rule, IStreamProvider3 content);

    CreatedElement Create(BlockElement parent, NodeFilter filter, string content);

    CreatedElement Create(InlineElement parent, NodeFilter filter, string content);

    CreatedElement Create(InlineElement parent, NodeFilter filter, IStreamProvider3 content);
}
