/*
 * Turns one element read from an AttributeReader into a WrappingProcessor when its name matches
 * either of two accepted names, and returns null otherwise or when reading fails. Resolve stores
 * the reader in a field, and ReadRules walks the element's children. It hands three recognised
 * child names to a block parser, a value parser and a selector parser. Each parser is created on
 * first use unless a setter supplied one beforehand, and every matching call starts a fresh
 * processor.
 */
using System;

internal sealed class RuleParser : IElementResolver
{
    private StyleParser blockParser;
    private AttributeReader reader;
    private WrappingProcessor processor;
    private NodeReaderBase valueParser;
    private IResolver3 selectorParser;

    public WrappingProcessor Resolve(AttributeReader attributeReader)
    {
        reader = attributeReader;
        // Any exception while reading is swallowed and yields null, so a partly filled processor
        // is discarded rather than returned.
        try
        {
            string name = attributeReader.ReadName();

            if (name == StringDecoder2.GetString(1580862485) || name == StringDecoder2.GetString(1580862508))
            {
                this.ReadRules();
                return this.processor;
            }

            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    private void ReadRules()
    {
        processor = new WrappingProcessor();
        // This name is passed to HasMoreChildren so that the loop stays within this element's
        // children.
        var parent = reader.ReadName();
        while (reader.HasMoreChildren(parent))
        {
            var name = reader.ReadName();
            if (name == StringDecoder2.GetString(1580274858))
            {
                GetBlockParser().ReadPresentationAttributes(reader, processor);
            }
            else if (name == StringDecoder2.GetString(1580698838))
            {
                processor.SetTransform(GetValueParser().ReadChildren(reader));
            }
            else if (name == StringDecoder2.GetString(1580862496))
            {
                processor.SetInner(GetSelectorParser().Resolve(reader));
            }
            else if (name == StringDecoder2.GetString(1580275005) || name == StringDecoder2.GetString(1580862137))
            {
                reader.SkipElement();
            }
            else
            {
                reader.SkipElement();
            }
        }
    }

    public NodeReaderBase GetValueParser()
    {
        if (valueParser == null)
        {
            valueParser = new NodeReader();
        }

        return valueParser;
    }

    public void SetValueParser(NodeReaderBase parser)
    {
        valueParser = parser;
    }

    public StyleParser GetBlockParser()
    {
        if (blockParser == null)
        {
            blockParser = new StyleParser();
        }

        return blockParser;
    }

    public void SetBlockParser(StyleParser parser)
    {
        blockParser = parser;
    }

    public IResolver3 GetSelectorParser()
    {
        if (selectorParser == null)
        {
            selectorParser = new PropertiesReader();
        }

        return selectorParser;
    }

    public void SetSelectorParser(IResolver3 parser)
    {
        selectorParser = parser;
    }
}
