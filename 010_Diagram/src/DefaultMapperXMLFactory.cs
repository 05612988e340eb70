/*
 * Maps each of four shape sections (event, layout, protection and text block) to one concrete
 * mapper, passing the section object and its owner unchanged to that mapper's constructor.
 */
using Aspose.Diagram;

internal class DefaultMapperXMLFactory : MapperXMLFactory
{
	public DefaultMapperXMLFactory()
	{
	}

	public override EventWriter2 CreateEventMapperXML(Event evt, DisposableBase2 owner)
	{
        return new EventMultiDropHandler(evt, owner);
	}

	public override LayoutSerializer CreateLayoutMapperXML(Layout layout, DisposableBase2 owner)
	{
        return new LayoutPlacement(layout, owner);
	}

	public override ProtectionMapperXML CreateProtectionMapperXML(Protection protection, DisposableBase2 owner)
	{
        return new ciy(protection, owner);
	}

	public override BlockWriter CreateTextBlockMapperXML(TextBlock textBlock, DisposableBase2 owner)
	{
	    return new TextBlockWriter2(textBlock, owner);
	}
}
