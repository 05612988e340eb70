/// <summary>
/// Factory for IMapper instances keyed by one of four name kinds: element, attribute, property or
/// style. Each kind has three overloads, taking an SvgDocument with a string value, an
/// IMappingDocument with a string value, or an IMappingDocument with a MappingValue. That makes
/// twelve Create methods in all.
/// </summary>
internal interface IMapperFactory
{
    IMapper Create(SvgDocument document, ElementName key, string value);

    IMapper Create(IMappingDocument document, ElementName key, string value);

    IMapper Create(IMappingDocument document, ElementName key, MappingValue value);

    IMapper Create(SvgDocument document, AttributeName key, string value);

    IMapper Create(IMappingDocument document, AttributeName key, string value);

    IMapper Create(IMappingDocument document, AttributeName key, MappingValue value);

    IMapper Create(SvgDocument document, PropertyName key, string value);

    IMapper Create(IMappingDocument document, PropertyName key, string value);

    IMapper Create(IMappingDocument document, PropertyName key, MappingValue value);

    IMapper Create(SvgDocument document, StyleName key, string value);

    IMapper Create(IMappingDocument document, StyleName key, string value);

    IMapper Create(IMappingDocument document, StyleName key, MappingValue value);
}
