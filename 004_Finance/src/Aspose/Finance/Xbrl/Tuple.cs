using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Inline;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	///<summary>Represents an XBRL tuple, therefore <see cref="Concept.PeriodType"/> will be <code>null</code></summary>
	public class Tuple : Fact
	{
		private List<Fact> facts;

		/// <summary>Creates a new instance of the Tuple</summary>
		/// <param name="concept"> <see cref="Concept"/> that is referred by this tuple.</param>
		public Tuple(Concept concept)
		{
			if (String.IsNullOrEmpty(concept.GetSchemaRef().NamespacePrefix))
			{
				concept.GetSchemaRef().NamespacePrefix = XbrlNames2.GetMappedName(concept.GetSchemaRef().NamespaceUri);
			}
			Name = new QualifiedName(concept.Name, concept.GetSchemaRef().NamespacePrefix, concept.GetSchemaRef().NamespaceUri);
		}

		/// <summary>
		/// Each child node that Fact.Create accepts becomes a nested fact, in document order.
		/// Children for which it returns null are dropped.
		/// </summary>
		internal Tuple(XbrlInstance instance, Concept concept, XmlNode node) : base(node)
		{
			Fact fact;
			foreach (XmlNode childNode in node.ChildNodes)
			{
				fact = Fact.Create(instance, childNode);
				if (fact != null)
					Facts.Add(fact);
			}
		}

		/// <summary>
		/// Copies only the name and id. Nested facts are not taken from the inline tuple.
		/// </summary>
		internal Tuple(InlineTuple inlineTuple) : base()
		{
			Name = inlineTuple.Name;
			Id = inlineTuple.Id;
		}

		/// <summary> Gets the List of XBRL Facts that is organized within this tuple.</summary>
		public List<Fact> Facts
		{
			get
			{
				if (facts == null)
					facts = new List<Fact>();
				return facts;
			}
		}
	}
}
