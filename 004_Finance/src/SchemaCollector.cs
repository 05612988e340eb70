/*
 * Gathers every XmlSchema reachable from a SchemaRef, depth first, placing each referenced schema
 * before the one that references it.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using Aspose.Finance.Xbrl;

internal sealed class SchemaCollector
{
	public SchemaCollector()
	{
	}

	internal static List<XmlSchema> GetSchemas(SchemaRef schemaRef)
	{
		List<XmlSchema> list = new List<XmlSchema>();
		CollectSchemas(schemaRef, list);
		return list;
	}

	private static void CollectSchemas(SchemaRef schemaRef, List<XmlSchema> schemas)
	{
		foreach (SchemaDocument schemaDocument in schemaRef.GetChildSchemaItems())
		{
			if (schemaDocument.SchemaReference() != null)
			{
				CollectSchemas(schemaDocument.SchemaReference(), schemas);
			}
		}
		// Added after the children, so a parent's own schema follows its dependencies; a null
		// schema is skipped.
		if (schemaRef.GetSchema() != null)
		{
			schemas.Add(schemaRef.GetSchema());
		}
	}
}
