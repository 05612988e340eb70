/*
 * Maps a Group's settings to and from XML on top of the XmlTieWall base. The constructor binds the
 * mapper to one Group and hands that Group's context to the base. FillKeyFunc registers six keys,
 * each paired with two KeyFunc objects built on this mapper, and there are six Load and six Save
 * methods to match in number. Each Load passes a Group value to ReadCF. Each Save passes the
 * caller's element name and the same value to CF, so every Save mirrors its Load.
 */
namespace Aspose.Diagram
{
	internal class GroupMapperXML : XmlTieWall
	{
		private Group m_Group;

		public GroupMapperXML(Group group, XmlHelper xmlHelper)
			: base(group.GetContext(), xmlHelper)
		{
			m_Group = group;
		}

		/// <summary>
		/// Each entry pairs a key string with a two-element KeyFunc array, and both KeyFunc objects
		/// are bound to this mapper instance. The six entries match the six Load/Save pairs below
		/// in count.
		/// </summary>
		protected override void FillKeyFunc()
		{
			this.AddKeyFunc(ResourceStrings.Get(197551309), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558516)), new KeyFunc(this, ResourceStrings.Get(197562247)) });
			this.AddKeyFunc(ResourceStrings.Get(197541413), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558273)), new KeyFunc(this, ResourceStrings.Get(197562256)) });
			this.AddKeyFunc(ResourceStrings.Get(197551322), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558299)), new KeyFunc(this, ResourceStrings.Get(197562282)) });
			this.AddKeyFunc(ResourceStrings.Get(197551337), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558322)), new KeyFunc(this, ResourceStrings.Get(197562309)) });
			this.AddKeyFunc(ResourceStrings.Get(197551108), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558349)), new KeyFunc(this, ResourceStrings.Get(197562332)) });
			this.AddKeyFunc(ResourceStrings.Get(197551135), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197558368)), new KeyFunc(this, ResourceStrings.Get(197562355)) });
		}

		protected override void ReadAttributes()
		{
			// The Group's current Del value is passed as the default argument of ReadBool.
			m_Group.Del = XmlReader.ReadBool(ResourceStrings.Get(197532380), m_Group.Del);
		}

		protected override void SaveAttributes()
		{
			XmlWriter.WriteAttr(ResourceStrings.Get(197532380), m_Group.Del);
		}

		/// <summary>
		/// UnitValue goes to ReadCF first, then ReadInt with no attribute name supplies the integer
		/// that is cast to SelectModeValue. C# enum casts do not check range, so an integer with no
		/// named member, such as 99, is stored as it is.
		/// </summary>
		public void LoadSelectMode()
		{
			this.ReadCF(m_Group.SelectMode.UnitValue);

			m_Group.SelectMode.Value = (SelectModeValue)XmlReader.ReadInt();

		}

		public void LoadDisplayMode()
		{
			this.ReadCF(m_Group.DisplayMode.UnitValue);

			m_Group.DisplayMode.Value = (DisplayModeValue)XmlReader.ReadInt();

		}

		public void LoadIsDropTarget()
		{
			this.ReadCF(m_Group.IsDropTarget);
		}

		public void LoadIsSnapTarget()
		{
			this.ReadCF(m_Group.IsSnapTarget);
		}

		public void LoadIsTextEditTarget()
		{
			this.ReadCF(m_Group.IsTextEditTarget);
		}

		public void LoadDontMoveChildren()
		{
			this.ReadCF(m_Group.DontMoveChildren);
		}

		public void SaveSelectMode(string element)
		{
			// The enum is written as its integer, the same form that LoadSelectMode casts back, so
			// a value round-trips unchanged.
			this.CF(element, m_Group.SelectMode.UnitValue, (int)m_Group.SelectMode.Value);

		}

		public void SaveDisplayMode(string element)
		{
			this.CF(element, m_Group.DisplayMode.UnitValue, (int)m_Group.DisplayMode.Value);

		}

		public void SaveIsDropTarget(string element)
		{
			this.CF(element, m_Group.IsDropTarget);
		}

		public void SaveIsSnapTarget(string element)
		{
			this.CF(element, m_Group.IsSnapTarget);
		}

		public void SaveIsTextEditTarget(string element)
		{
			this.CF(element, m_Group.IsTextEditTarget);
		}

		public void SaveDontMoveChildren(string element)
		{
			this.CF(element, m_Group.DontMoveChildren);
		}

	}
}
