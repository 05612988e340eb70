/*
 * Reads the User rows of a UserCollection from VSDX XML. A Row element creates a User and adds it
 * to the collection at once. The Value and Prompt elements that follow fill the most recently
 * created User through the shared m_User field, so they depend on a Row having come first.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// This class perform mapping for Users element.
	/// </summary>
	internal class UsersMapperVsdx : CollectibleMapperVsdx
	{
		/// <summary>
		/// Most recently created row; Value and Prompt write into it.
		/// </summary>
		private User m_User;
        private UserCollection m_Users;

        public UsersMapperVsdx(Core.INode parentNode, UserCollection users, XmlHelper xmlHelper)
            : base(parentNode, xmlHelper)
		{			
			m_Users = users;
			FillKeyFunc();
		}
		
		protected void FillKeyFunc()
		{
			KeyFunctions[Constants.cst_MsvsdNamespace + "Row"] =  new MakeAction(NewUser);
			KeyFunctions[Constants.cst_MsvsdNamespace + "Value"] =  new MakeAction(LoadValue);
			KeyFunctions[Constants.cst_MsvsdNamespace + "Prompt"] =  new MakeAction(LoadPrompt);
		}
		
		/// <summary>
		/// Empty override, so no attributes are read at the collection level.
		/// </summary>
		protected override void ReadAttributes()
		 {		
		}

		public void NewUser()
		{			
            m_User = new User(NodeFactory);
			m_User.Name = m_XmlHelper.GetStringAttribute(Constants.cst_n, m_User.Name);
			m_User.Del = m_XmlHelper.GetStringAttribute(Constants.cst_Del, m_User.Del);
			m_User.NameU = m_XmlHelper.GetStringAttribute(Constants.cst_NameU, m_User.NameU);
			// The ID is one more than what Add returns; for example, 0 gives ID 1.
			m_User.ID = m_Users.Add(m_User) + 1;
			// An empty or null Name falls back to NameU.
			if(m_User.NameU.Length > 0)
			{
				if(m_User.Name == null || m_User.Name.Length == 0)
				{
					m_User.Name = m_User.NameU;				
				}
			}
		}
		
		public void LoadValue()
		{
			// Content goes into Ufev first, then the V attribute sets Val, keeping the current Val
			// when V is absent.
			GetStringFromContent(m_User.Value.Ufev);
			m_User.Value.Val = m_XmlHelper.GetStringAttribute(Constants.cst_V, m_User.Value.Val);
		}
		
		public void LoadPrompt()
		{
			GetStringFromContent(m_User.Prompt);
		}
	}
}
