/*
 * Reads a shape's Actions section from XML into Act objects added to the supplied ActCollection.
 * The constructor pairs element paths with handler names. An Action element creates the current
 * Act in NewAct, and each child element then fills one cell of that same Act through TextHandler.
 * The child handlers all use m_Act, so they rely on the enclosing Action element having been
 * handled first.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal class ActionsMapperVsdx : SectionSaxReader
	{
		/// <summary>
		/// The Act being filled. It is replaced at each Action element, so cells always go to the
		/// latest row.
		/// </summary>
		private Act m_Act;
		private ActCollection m_acts;

		public ActionsMapperVsdx (SaxNode parentNode, ActCollection acts, XmlHelper xmlHelper) : base(parentNode, xmlHelper)
		{
			m_acts = acts;
			FillKeyFunc ();
		}


		/// <summary>
		/// Handler names are given as strings, so each one must match a method name below exactly.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Load Act Elements
			base.GetKeyFunctions ().Add ("Actions/Action", new ActionDelegate[] { new ActionDelegate (this, "NewAct") });

			base.GetKeyFunctions ().Add ("Actions/Action/Menu", new ActionDelegate[] { new ActionDelegate (this, "LoadMenu") });

			base.GetKeyFunctions ().Add ("Actions/Action/Action", new ActionDelegate[] { new ActionDelegate (this, "LoadAction") });

			base.GetKeyFunctions ().Add ("Actions/Action/Checked", new ActionDelegate[] { new ActionDelegate (this, "LoadChecked") });

			base.GetKeyFunctions ().Add ("Actions/Action/Disabled", new ActionDelegate[] { new ActionDelegate (this, "LoadDisabled") });

			base.GetKeyFunctions ().Add ("Actions/Action/ReadOnly", new ActionDelegate[] { new ActionDelegate (this, "LoadReadOnly") });

			base.GetKeyFunctions ().Add ("Actions/Action/Invisible", new ActionDelegate[] { new ActionDelegate (this, "LoadInvisible") });

			base.GetKeyFunctions ().Add ("Actions/Action/BeginGroup", new ActionDelegate[] { new ActionDelegate (this, "LoadBeginGroup") });

			base.GetKeyFunctions ().Add ("Actions/Action/TagName", new ActionDelegate[] { new ActionDelegate (this, "LoadTagName") });

			base.GetKeyFunctions ().Add ("Actions/Action/ButtonFace", new ActionDelegate[] { new ActionDelegate (this, "LoadButtonFace") });

			base.GetKeyFunctions ().Add ("Actions/Action/SortKey", new ActionDelegate[] { new ActionDelegate (this, "LoadSortKey") });
		}


		/// <summary>
		/// Left empty because the section element's own attributes are not read; per-row attributes
		/// are read in NewAct instead.
		/// </summary>
		protected override void ReadAttributes()
		{
		}

		public void NewAct()
		{
			m_Act = new Act (Document);
			m_Act.Name = this.XmlHelper.ReadAttributeValue ("Name", m_Act.Name);
			m_Act.NameU = this.XmlHelper.ReadAttributeValue ("NameU", m_Act.NameU);
			// The ID is one more than the value Add returns, so a return of 0 gives ID 1.
			m_Act.ID = m_acts.Add (m_Act) + 1;
		}

		public void LoadMenu()
		{
			this.TextHandler (m_Act.Menu);
		}

		public void LoadAction()
		{
			this.TextHandler (m_Act.Action);
		}

		public void LoadChecked()
		{
			this.TextHandler (m_Act.Checked);
		}

		public void LoadDisabled()
		{
			this.TextHandler (m_Act.Disabled);
		}

		public void LoadReadOnly()
		{
			this.TextHandler (m_Act.ReadOnly);
		}

		public void LoadInvisible()
		{
			this.TextHandler (m_Act.Invisible);
		}

		public void LoadBeginGroup()
		{
			this.TextHandler (m_Act.BeginGroup);
		}

		public void LoadTagName()
		{
			this.TextHandler (m_Act.TagName);
		}

		public void LoadButtonFace()
		{
			this.TextHandler (m_Act.ButtonFace);
		}

		public void LoadSortKey()
		{
			this.TextHandler (m_Act.SortKey);
		}

	}
}
