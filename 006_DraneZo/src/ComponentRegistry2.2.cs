/*
 * Keeps a fixed set of component references and exposes them as named children of a block; some of
 * them are filled through paired getters and setters. GetGlyphs builds a new list on each call, in
 * a fixed order. It puts the header first unless the constructor asked to omit it, and wraps the
 * items array in a ComponentArray only when one is present. TryFindItem scans that same items
 * array for the first entry of a given primary kind. GetTables always reports no tables.
 */
using System.Collections.Generic;

internal sealed class ComponentRegistry2 : IBlockProvider
{
	/// <summary>
	/// Fixed at construction; when true, GetGlyphs leaves out the CapacityCredits entry.
	/// </summary>
	private bool omitHeader;

	private HeaderBlock header;

	private OptionFlag option1;

	private OptionFlag option2;

	private OptionFlag option3;

	private TagKinds tagKinds;

	private OptionFlag option4;

	private RootNode root;

	private OptionFlag option5;

	private ItemCatalog catalog;

	private ResourceSet3 resources;

	/// <summary>
	/// May stay null; TryFindItem then reports no match and GetGlyphs adds no TemplateResources
	/// entry.
	/// </summary>
	private EncodingOptions[] items;

	private OptionFlag option6;

	private OptionFlag option7;

	private OptionFlag option8;

	private OptionFlag option9;

	private OptionFlag option10;

	private OptionFlag option11;

	private OptionFlag option12;

	private OptionFlag option13;

	private OptionFlag option14;

	private OptionFlag option15;

	private ContextFlags contextFlags;

	private CurrentNode current;

	private OptionFlag option16;

	private OptionFlag option17;

	private ExtraData extraData;

	private OptionSet6 optionSet;

	private FooterBlock footer;

	private PageHeader pageHeader1;

	private PageHeader pageHeader2;

	private DocumentSettings3 styleSheet;

	private SettingsContainer profile;

	private PageHeader pageHeader3;

	internal ComponentRegistry2(bool omitHeader)
	{
		this.omitHeader = omitHeader;
	}
	internal RootNode GetRoot()
	{
		return root;
	}
	internal void SetRoot(RootNode value)
	{
		root = value;
	}
	internal EncodingOptions[] GetItems()
	{
		return items;
	}
	internal void SetItems(EncodingOptions[] value)
	{
		items = value;
	}
	internal CurrentNode GetCurrent()
	{
		return current;
	}
	internal void SetCurrent(CurrentNode value)
	{
		current = value;
	}
	internal DocumentSettings3 GetStyleSheet()
	{
		return styleSheet;
	}
	internal void SetStyleSheet(DocumentSettings3 value)
	{
		styleSheet = value;
	}
	internal SettingsContainer GetProfile()
	{
		return profile;
	}
	internal void SetProfile(SettingsContainer value)
	{
		profile = value;
	}
	internal HeaderBlock GetHeader()
	{
		return header;
	}
	internal void SetHeader(HeaderBlock value)
	{
		header = value;
	}
	internal TagKinds GetStringIndex()
	{
		return tagKinds;
	}
	internal ContextFlags GetContextFlags()
	{
		return contextFlags;
	}
	/// <summary>
	/// Scans in array order, so with duplicate kinds the earliest entry wins; found is null
	/// whenever false is returned.
	/// </summary>
	internal bool TryFindItem(EncodingOptions.PrimaryKind kind, out EncodingOptions found)
	{
		found = null;
		if (items == null)
		{
			return false;
		}
		EncodingOptions[] array = items;
		foreach (EncodingOptions item in array)
		{
			if (item.GetPrimaryKind() == kind)
			{
				found = item;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns a new empty array on every call, never null.
	/// </summary>
	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}
	/// <summary>
	/// Entries are added whether or not the referenced field is null; only the header and the items
	/// array are conditional. For example, with omitHeader true and items null, the list starts at
	/// Count and has no TemplateResources entry.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		System.Collections.Generic.List<ChildNode> list = new System.Collections.Generic.List<ChildNode>();
		if (!omitHeader)
		{
			list.Add(new ChildNode("CapacityCredits", header));
		}
		list.Add(new ChildNode("Count", option1));
		list.Add(new ChildNode("CheckValidated", option2));
		list.Add(new ChildNode("CodeValidated", option3));
		list.Add(new ChildNode("DestinationIntent", tagKinds));
		list.Add(new ChildNode("Intent", option4));
		list.Add(new ChildNode("LangID", root));
		list.Add(new ChildNode("License", option5));
		list.Add(new ChildNode("Sig_ocsp_response", catalog));
		list.Add(new ChildNode("Templates", resources));
		if (items != null)
		{
			// The array is wrapped so it can be passed as a single IBlockProvider child.
			ComponentArray array = new ComponentArray(items);
			list.Add(new ChildNode("TemplateResources", (IBlockProvider)array));
		}
		list.Add(new ChildNode("AF", option6));
		list.Add(new ChildNode("AN_QueryExport", option7));
		list.Add(new ChildNode("Annots", option8));
		list.Add(new ChildNode("AuditAttribute", option9));
		list.Add(new ChildNode("Author", option10));
		list.Add(new ChildNode("BC", option11));
		list.Add(new ChildNode("BE", option12));
		list.Add(new ChildNode("Beads", option13));
		list.Add(new ChildNode("CContact", option14));
		list.Add(new ChildNode("CreationDate", option15));
		list.Add(new ChildNode("Cube", contextFlags));
		list.Add(new ChildNode("DestOutputProfile", current));
		list.Add(new ChildNode("Dests", option16));
		list.Add(new ChildNode("DocID", option17));
		list.Add(new ChildNode("ExData", extraData));
		list.Add(new ChildNode("ExtGState", optionSet));
		list.Add(new ChildNode("GeneralizedFieldDictionaries", footer));
		list.Add(new ChildNode("Geometry", pageHeader1));
		list.Add(new ChildNode("GTS_PDFXConformance", pageHeader2));
		list.Add(new ChildNode("ExtensionLevel", styleSheet));
		list.Add(new ChildNode("FontVersion", profile));
		return list.ToArray();
	}
}
