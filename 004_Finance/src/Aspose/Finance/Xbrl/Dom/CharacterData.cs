using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// The CharacterData class specializes the Aspose.Finance.Xbrl.Dom.Node abstraction to manage textual information contained in an instance of the Aspose.Finance.Xbrl.Dom.Document class.
	/// </summary>
	public abstract class CharacterData : Node
	{
		/// <summary>
		/// Never null after construction, so Length and the edit methods can read it without a
		/// check.
		/// </summary>
		private string m_data;

		internal CharacterData(Document ownerDocument, ushort nodeType) : this(ownerDocument, nodeType, string.Empty)
		{
		}

		internal CharacterData(Document ownerDocument, ushort nodeType, string data) : base(ownerDocument, nodeType, 0)
		{
			this.m_data = data;
		}

		/// <summary>
		/// Gets the length of the data stored in the current instance.
		/// </summary>
		/// <returns>an <see cref="System.Int32"/></returns>
		public int Length
		{
			get { return m_data.Length; }
		}

		/// <summary>
		/// Gets or sets the current state of the data stored in the current instance.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public string Data
		{
			get { return m_data; }
			set { this.m_data = value; }
		}

		/// <summary>
		/// Gets the portion of the data held by the current instance as determined by the offset and count parameters.
		/// </summary>
		/// <param name="offset">the zero based character offset into the string to begin extracting data</param>
		/// <param name="count">the number of character to extract</param>
		/// <returns>a <see cref="System.String"/> containing the specified portion of data</returns>
		public virtual string Substring(int offset, int count)
		{
			// Clamps to the end of the data: for "abcdef", offset 4 and count 5 returns "ef".
			int length = m_data.Length;
			if ((offset + count) > length)
			{
				return m_data.Substring(offset);
			}

			return m_data.Substring(offset, count);
		}

		/// <summary>
		/// Appends the specified string to the end of the data being held by the current instance.
		/// </summary>
		/// <param name="data">the string to be appended to the end of the current data</param>
		public virtual void AppendData(string data)
		{
			// Inserting at the current length with nothing removed appends the text.
			this.ReplaceData(m_data.Length, 0, data);
		}

		/// <summary>
		/// Inserts the specified string into the data being held by the current instance at the specified character offset.
		/// </summary>
		/// <param name="data">the string to be inserted into the current data</param>
		/// <param name="offset">the zero based character offset position at which to insert the specified string</param>
		public virtual void InsertData(int offset, string data)
		{
			this.ReplaceData(offset, 0, data);
		}

		/// <summary>
		/// Removes the specified number of characters from the current data beginning at the specified offset.
		/// </summary>
		/// <param name="offset">the zero based character offset position at which to begin deleting</param>
		/// <param name="count">the number of characters to delete</param>
		public virtual void DeleteData(int offset, int count)
		{
			// Removing with an empty replacement deletes the range.
			this.ReplaceData(offset, count, string.Empty);
		}

		/// <summary>
		/// Replaces the current data with the specified string beginning at the specified offset and removing the specified
		/// number of characters.
		/// </summary>
		/// <param name="offset">the zero based character offset position at which to begin removal</param>
		/// <param name="count">the number of characters to remove</param>
		/// <param name="data">the new string to be insert into the current data at the specified offset</param>
		public virtual void ReplaceData(int offset, int count, string data)
		{
			// Edits in two steps, insert and then remove after the inserted text, so offsets stay
			// in terms of the original data.
			int orig_length = m_data.Length;
			// A count running past the end is cut to what remains after offset.
			if ((offset + count) > orig_length)
			{
				count = orig_length - offset;
			}

			// Example: "abcdef", offset 2, count 3, data "XY" inserts to give "abXYcdef", then
			// removes 3 characters at index 4, giving "abXYf".
			int remove = offset + data.Length;
			m_data = m_data.Insert(offset, data);
			// With a count of zero the call is a pure insert.
			if (count > 0)
			{
				m_data = m_data.Remove(remove, count);
			}
		}
	}
}
