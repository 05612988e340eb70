using System;

namespace Aspose.Diagram
{	
	/// <summary>
	/// Represents a collection of users.
	/// </summary>
	public class UserCollection : Collection<User>
	{
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ParentContext m_styleSheet;


        internal UserCollection(ParentContext styleSheet)
		{
            m_styleSheet = styleSheet;
		}


        /// <summary>
        /// Adds the new user to collection.
        /// </summary>
        /// <param name="item">The new user.</param>
        /// <returns>The index where the new user was added.</returns>
        public int Add(User item)
        {
            // The user's context is re-parented to this collection's owner before storing, so
            // lookups through the user resolve against this sheet.
            item.GetContext().SetParent(m_styleSheet);
            InnerList.Add(item);
            // The new item is always appended, so its index is the last one, e.g. 3 when the list
            // held 3 items before.
            int index = InnerList.Count - 1;
            return index;
        }


        /// <summary>
        /// Removes the specified user.
        /// </summary>
        /// <param name="item">The specified user.</param>
        public void Remove(User item)
        {
            // When the owning shape inherits a same-named user from its master, the local user is
            // only marked deleted instead of removed, so the inherited one stays overridden.
            if(m_styleSheet is Shape.ShapeContext)
            {
                Shape ownerShape = ((Shape.ShapeContext)m_styleSheet).GetOwnerShape();
                if(ownerShape.MasterShape != null)
                {
                    User user = ownerShape.MasterShape.Users.GetUser(item.Name);
                    if (user != null)
                    {
                        item.Del = BOOL.True;
                        return;
                    }
                }
            }
            InnerList.Remove(item);
        }


        /// <summary>
        /// Returns a user by name.
        /// </summary>
        /// <param name="name">User name without quotes or user's name in the universal format (U name).</param>
        /// <returns>Found user or null.</returns>
        /// <remarks>
        /// The name may be the locale name or universal name.
        /// </remarks>
        public User GetUser(String name)
        {
            User result = null;
            foreach(User i in InnerList)
            {
                // Matches either the local or the universal name; the first match in list order
                // wins when both kinds of name collide.
                if (i.Name == name || i.NameU == name)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        

        /// <summary>
        /// Returns a user by ID.
        /// </summary>
        /// <param name="ID">The user's ID.</param>
        /// <returns>User.</returns>
        public User GetUser(int ID)
        {
            User result = null;
            foreach(User i in InnerList)
            {
                if (i.ID == ID)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }        


        internal bool ContainsUser(User item)
        {
            return InnerList.Contains(item);
        }


        internal bool HasUserNamed(String name)
        {
            bool result = false;
            foreach(User i in InnerList)
            {
                // Unlike the lookups, this checks only the universal name.
                if(i.NameU == name)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }


        internal User FindUserByName(String name)
        {
            User user = null;
            // Null or empty names return null at once rather than matching a user whose name is
            // empty.
            if (name != null && name != String.Empty)
            {
                foreach (User i in InnerList)
                {
                    if (i.Name == name || i.NameU == name)
                    {
                        user = i;
                        break;
                    }
                }
            }
            return user;
        }
	}
}
