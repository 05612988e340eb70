using System;
using System.Collections.Generic;
using System.Collections;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
    /// Represents a collection of linkbase references.
	/// </summary>
	public class LinkbaseRefCollection : IEnumerable<LinkbaseRef>
	{
		private List<LinkbaseRef> linkbaseRefs;
        private SchemaRefCollection schemaRefs;
		internal object ownerObject;

		internal LinkbaseRefCollection(Inline.InlineReferences inlineReferences)
		{
			linkbaseRefs = new List<LinkbaseRef>();
            this.ownerObject = inlineReferences;
            schemaRefs = inlineReferences.SchemaRefs;
		}

		internal LinkbaseRefCollection(SchemaRef schemaRef)
		{
			linkbaseRefs = new List<LinkbaseRef>();
            this.ownerObject = schemaRef;
            schemaRefs = schemaRef.GetSchemaRefCollection();
		}

		internal LinkbaseRefCollection(XbrlInstance instance)
		{
			linkbaseRefs = new List<LinkbaseRef>();
            this.ownerObject = instance;
            schemaRefs = instance.SchemaRefs;
		}

		internal List<LinkbaseRef> GetLinkbaseRefs()
		{
			return linkbaseRefs;
		}
		internal void SetLinkbaseRefs(List<LinkbaseRef> value)
		{
			this.linkbaseRefs = value;
		}

		internal SchemaRefCollection GetSchemaRefCollection()
		{
			return schemaRefs;
		}

        /// <summary>
        /// Gets the number of linkbase references in this collection.
        /// </summary>
		public int Count
		{
			get
			{
				return linkbaseRefs.Count;
			}
		}
        /// <summary>
        /// Gets the linkbase reference at the specified index.
        /// </summary>
		public LinkbaseRef this[int index]
		{
			get
			{
				return linkbaseRefs[index];
			}
			// Replaces the item at this index, so Count does not change on a set.
			internal set
			{
				linkbaseRefs[index] = value;
			}
		}

        /// <summary>
        /// Adds a Calculation Linkbase reference to this collection.
        /// </summary>
        /// <param name="href">Uri to the linkbase file.</param>
		public void AddCalculationLinkbaseRef(string href)
		{
			CalculationLinkbaseRef clr = new CalculationLinkbaseRef(href, this);
			linkbaseRefs.Add(clr);

            // A relative href is resolved against the base uri of the schema collection.
            string href2 = XbrlNames2.ResolveUri(schemaRefs.GetBaseUri(), href, null);

            CalculationLinkbaseLoader clbh = new CalculationLinkbaseLoader(clr, href2);
            clbh.LoadCalculationLinks(schemaRefs);

		}

        /// <summary>
        /// Creates a Definition Linkbase Reference and adds it to the list Linkbase Collection.
        /// </summary>
        /// <param name="href">Uri to the definition linkbase file.</param>
		public void AddDefinitionLinkbaseRef(string href)
		{
			DefinitionLinkbaseRef dlr = new DefinitionLinkbaseRef(href, this);
			linkbaseRefs.Add(dlr);

            string href2 = XbrlNames2.ResolveUri(schemaRefs.GetBaseUri(), href, null);

            DefinitionLinkWrapper dlbh = new DefinitionLinkWrapper(dlr, href2);
            dlbh.LoadDefinitions(schemaRefs);

		}

        /// <summary>
        /// Creates a Label Linkbase Reference and adds it to the list Linkbase Collection.
        /// </summary>
        /// <param name="href">Uri to the Label linkbase file.</param>
		public void AddLabelLinkbaseRef(string href)
		{
			LabelLinkbaseRef llr = new LabelLinkbaseRef(href, this);
			linkbaseRefs.Add(llr);

            string href2 = XbrlNames2.ResolveUri(schemaRefs.GetBaseUri(), href, null);

            LabelLinkbaseLoader llbh = new LabelLinkbaseLoader(llr, href2);
            llbh.LoadLabelLinks(schemaRefs);
		}


        /// <summary>
        /// Creates a Presentation Linkbase Reference and adds it to the list Linkbase Collection.
        /// </summary>
        /// <param name="href">Uri to the Presentation linkbase file.</param>
		public void AddPresentationLinkbaseRef(string href)
		{
			PresentationLinkbaseRef plr = new PresentationLinkbaseRef(href, this);
			linkbaseRefs.Add(plr);

            string href2 = XbrlNames2.ResolveUri(schemaRefs.GetBaseUri(), href, null);
           
            PresentationLinkbaseLoader plbh = new PresentationLinkbaseLoader(plr, href2);
            plbh.LoadLinks(schemaRefs);

		}

        /// <summary>
        /// Creates a Reference Linkbase Reference and adds it to the list Linkbase Collection.
        /// </summary>
        /// <param name="href">Uri to the reference linkbase file.</param>
		public void AddReferenceLinkbaseRef(string href)
		{
			ReferenceLinkbaseRef rlr = new ReferenceLinkbaseRef(href, this);
			linkbaseRefs.Add(rlr);

            string href2 = XbrlNames2.ResolveUri(schemaRefs.GetBaseUri(), href, null);

            ReferenceLinkbaseWriter rlbh = new ReferenceLinkbaseWriter(rlr, href2);
            rlbh.AddReferenceLinks(schemaRefs);

		}

        // Get the PresentationLink elements in which the associated
        // PresentationLinkbaseRefs of this collection describe the role.
		internal List<PresentationLink> GetPresentationLinks(string role, string arcrole)
		{
			bool flag, flag2;

			List<PresentationLink> list = new List<PresentationLink>();
			flag = true;
			flag2 = false;

			foreach(LinkbaseRef linkbaseRef in this)
			{
				PresentationLinkbaseRef presLbRef = linkbaseRef as PresentationLinkbaseRef;
				if(presLbRef != null)
				{
					foreach(PresentationLink link in presLbRef.Links)
					{
						flag = true;
						if(!string.IsNullOrEmpty(role) && !StringUtil.EqualsCurrent(link.Role, role))
						{
							flag = false;
						}

						if(flag && !string.IsNullOrEmpty(arcrole))
						{
							flag2 = false;
							foreach(PresentationArc arc in link.PresentationArcs)
							{
								if(StringUtil.EqualsCurrent(arc.Arcrole, arcrole))
								{
									flag2 = true;
									break;
								}
							}
							if(!flag2)
							{
								flag = false;
							}
						}

						if(flag)
						{
							list.Add(link);
						}
					}
				}
			}
			return list;
		}

        // Add a linkbase reference
		internal void AddLinkbaseRef(LinkbaseRef item)
		{
			item.SetOwningCollection(this);
			linkbaseRefs.Add(item);
		}
        #region IEnumerable<LinkbaseRef> Members
        /// <summary>
        /// Gets enumerator.
        /// </summary>
        /// <returns>IEnumerator.</returns>
		public IEnumerator<LinkbaseRef> GetEnumerator()
		{
			return linkbaseRefs.GetEnumerator();
		}
        #endregion
        #region IEnumerable Members
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

        #endregion

        // Remove all linkbase references.
		internal void ClearLinkbaseRefs()
		{
			this.linkbaseRefs.Clear();
		}

	}
}
