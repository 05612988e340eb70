namespace Aspose.Diagram
{
	internal class HelpMapperXML : XmlTieWall
	{
		private Help m_Help;

		public HelpMapperXML(Help help, XmlHelper xmlHelper)
			: base(help.GetContext(), xmlHelper)
		{
			m_Help = help;
		}

		protected override void FillKeyFunc()
		{
			this.AddKeyFunc(ResourceStrings.Get(197551944), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561282)), new KeyFunc(this, ResourceStrings.Get(197561322)) });
			this.AddKeyFunc(ResourceStrings.Get(197551960), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561310)), new KeyFunc(this, ResourceStrings.Get(197561094)) });

		}

		protected override void ReadAttributes()
		{
			// The current Del value is the default passed to ReadBool, the same pattern the Group
			// and Hyperlink mappers use.
			m_Help.Del = XmlReader.ReadBool(ResourceStrings.Get(197532380), m_Help.Del);
		}

		protected override void SaveAttributes()
		{
			XmlWriter.WriteAttr(ResourceStrings.Get(197532380), m_Help.Del);

		}

		public void LoadHelpTopic()
		{
			this.ReadCF(m_Help.HelpTopic);
		}

		public void LoadCopyright()
		{
			this.ReadCF(m_Help.Copyright);
		}

		/// <summary>
		/// The element name comes from the caller, not from this mapper.
		/// </summary>
		public void SaveHelpTopic(string element)
		{
			this.CF(element, m_Help.HelpTopic);

		}

		public void SaveCopyright(string element)
		{
			this.CF(element, m_Help.Copyright);

		}

	}
}
