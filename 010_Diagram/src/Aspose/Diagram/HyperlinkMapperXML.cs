/*
 * Maps one Hyperlink to and from XML through the XmlTieWall base. Its element carries four
 * attributes, Del, Name, NameU and ID, which ReadAttributes reads and SaveAttributes writes in the
 * same order. FillKeyFunc registers nine keys, one per Load/Save pair. Each pair passes one
 * hyperlink value to ReadCF on load and to CF on save. The Save methods take their element name
 * from the caller, while the Load methods take no name.
 */
namespace Aspose.Diagram
{
	internal class HyperlinkMapperXML : XmlTieWall
	{
		private Hyperlink m_Hyperlink;

		public HyperlinkMapperXML(Hyperlink hyperlink, XmlHelper xmlHelper)
			: base(hyperlink.GetContext(), xmlHelper)
		{
			m_Hyperlink = hyperlink;
		}

		protected override void FillKeyFunc()
		{
			// Nine keys, each with two KeyFunc objects built on this mapper, matching the nine
			// Load and nine Save methods in count.
			this.AddKeyFunc(ResourceStrings.Get(197541504), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561130)), new KeyFunc(this, ResourceStrings.Get(197561156)) });
			this.AddKeyFunc(ResourceStrings.Get(197530773), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561182)), new KeyFunc(this, ResourceStrings.Get(197561196)) });
			this.AddKeyFunc(ResourceStrings.Get(197541534), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561210)), new KeyFunc(this, ResourceStrings.Get(197560983)) });
			this.AddKeyFunc(ResourceStrings.Get(197541551), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197560992)), new KeyFunc(this, ResourceStrings.Get(197561020)) });
			this.AddKeyFunc(ResourceStrings.Get(197541567), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561032)), new KeyFunc(this, ResourceStrings.Get(197561048)) });
			this.AddKeyFunc(ResourceStrings.Get(197541571), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561064)), new KeyFunc(this, ResourceStrings.Get(197560836)) });
			this.AddKeyFunc(ResourceStrings.Get(197541587), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197560848)), new KeyFunc(this, ResourceStrings.Get(197560878)) });
			this.AddKeyFunc(ResourceStrings.Get(197532569), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197532585)), new KeyFunc(this, ResourceStrings.Get(197532613)) });
			this.AddKeyFunc(ResourceStrings.Get(197532537), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197532299)), new KeyFunc(this, ResourceStrings.Get(197532313)) });
		}

		protected override void ReadAttributes()
		{
			// Each attribute passes the hyperlink's current value as its default. ID is read with
			// ReadDouble, not ReadInt, and SaveAttributes writes it back under the same attribute
			// name.
			m_Hyperlink.Del = XmlReader.ReadBool(ResourceStrings.Get(197532380), m_Hyperlink.Del);
			m_Hyperlink.Name = XmlReader.ReadStr(ResourceStrings.Get(197532348), m_Hyperlink.Name);
			m_Hyperlink.NameU = XmlReader.ReadStr(ResourceStrings.Get(197532355), m_Hyperlink.NameU);
			m_Hyperlink.ID = XmlReader.ReadDouble(ResourceStrings.Get(197532375), m_Hyperlink.ID);
		}

		protected override void SaveAttributes()
		{
			// Writes the four attributes with the same names and in the same order that
			// ReadAttributes reads them.
			XmlWriter.WriteAttr(ResourceStrings.Get(197532380), m_Hyperlink.Del);
			XmlWriter.WriteAttr(ResourceStrings.Get(197532348), m_Hyperlink.Name);
			XmlWriter.WriteAttr(ResourceStrings.Get(197532355), m_Hyperlink.NameU);
			XmlWriter.WriteAttr(ResourceStrings.Get(197532375), m_Hyperlink.ID);
		}

		public void LoadDescription()
		{
			// Only ReadCF is called here, with no ReadInt afterwards, unlike the Group's
			// SelectMode and DisplayMode.
			this.ReadCF(m_Hyperlink.Description);
		}

		public void LoadAddress()
		{
			this.ReadCF(m_Hyperlink.Address);
		}

		public void LoadSubAddress()
		{
			this.ReadCF(m_Hyperlink.SubAddress);
		}

		public void LoadExtraInfo()
		{
			this.ReadCF(m_Hyperlink.ExtraInfo);
		}

		public void LoadFrame()
		{
			this.ReadCF(m_Hyperlink.Frame);
		}

		public void LoadNewWindow()
		{
			this.ReadCF(m_Hyperlink.NewWindow);
		}

		public void LoadDefault()
		{
			this.ReadCF(m_Hyperlink.Default);
		}

		public void LoadInvisible()
		{
			this.ReadCF(m_Hyperlink.Invisible);
		}

		public void LoadSortKey()
		{
			this.ReadCF(m_Hyperlink.SortKey);
		}

		public void SaveDescription(string element)
		{
			// Passes the caller's element name and Description to CF, the counterpart of
			// LoadDescription.
			this.CF(element, m_Hyperlink.Description);

		}

		public void SaveAddress(string element)
		{
			this.CF(element, m_Hyperlink.Address);
		}

		public void SaveSubAddress(string element)
		{
			this.CF(element, m_Hyperlink.SubAddress);
		}

		public void SaveExtraInfo(string element)
		{
			this.CF(element, m_Hyperlink.ExtraInfo);
		}

		public void SaveFrame(string element)
		{
			this.CF(element, m_Hyperlink.Frame);
		}

		public void SaveNewWindow(string element)
		{
			this.CF(element, m_Hyperlink.NewWindow);
		}

		public void SaveDefault(string element)
		{
			this.CF(element, m_Hyperlink.Default);
		}

		public void SaveInvisible(string element)
		{
			this.CF(element, m_Hyperlink.Invisible);
		}

		public void SaveSortKey(string element)
		{
			this.CF(element, m_Hyperlink.SortKey);
		}

	}
}
