using System;
using System.Collections;
namespace DraneZo.Generator
{
	/// <summary>
	/// Represents collection of all the attachments that belong to the document.
	/// </summary>	
	[Obsolete("DraneZo.Generator namespace is obsolete")] 
	public class DocumentAttachments : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the DocumentAttachments class.
		/// </summary>
		public DocumentAttachments()
		{
		}
		#region -------------------- Methods -------------------- 		

		/// <summary>
		/// Adds an Attachment object  to the attachments array.
		/// </summary>		
		public void Add(DocumentAttachment docattachment)
		{
			// A null attachment is silently ignored rather than stored, so the list never holds
			// null through this method.
			if (docattachment == null)
				return;
			this.List.Add(docattachment);
		}

		/// <summary>
		/// Inserts an attachment after the specified attachment.
		/// </summary>		
		public void Insert(DocumentAttachment attachmentToInsertAfter, DocumentAttachment newAttachment)
		{
			int	index = 0;

			if (newAttachment == null)
				return;

			// A null anchor gives index -1, so the new attachment goes to position 0, the front of
			// the list.
			if (attachmentToInsertAfter == null)
				index = -1;
			else
				index = this.List.IndexOf(attachmentToInsertAfter);

			// IndexOf returns -1 for an anchor not in the list, which is always less than Count,
			// so an unknown anchor also inserts at the front and the exception branch is never
			// reached.
			if (index < this.Count)
				this.List.Insert(index + 1, newAttachment);
			else
				throw new ArgumentException("Couldn't find attachment with specified ID: " + (newAttachment.ID != null ? "ID = " + newAttachment.ID : string.Empty));
		}

		/// <summary>
		/// Inserts an attachment at the specified place in the attachments array.
		/// </summary>
		public void Insert(int index, DocumentAttachment attachment)
		{
			// Index must name an existing slot, so Count itself is refused and this overload
			// cannot append; out-of-range or null input is dropped without an error.
			if (attachment == null || 
				index < 0 ||
				index >= this.Count)
			{
				return;
			}

			this.List.Insert(index, attachment);
		}

		/// <summary>
		/// Removes attachment from the attachments array
		/// </summary>
		public void Remove(DocumentAttachment attachmentToRemove)
		{
			if (attachmentToRemove == null)
				return;
			this.List.Remove(attachmentToRemove);
		}

		/// <summary>
		/// Removes item at the specified position from the attachment array.
		/// </summary>
		public void Remove(int index)
		{
			// Unlike Insert(int, ...), an out-of-range index here throws instead of being ignored.
			if (index >= 0 && index < this.Count)
				this.List.RemoveAt(index);
			else
				throw new ArgumentException("Index is less than zero or greater than count of items in the list: " + index.ToString());
		}

		#endregion

		#region -------------------- Properties -------------------- 		
		
		/// <summary>
		/// Gets or sets the DocumentAttachment object at position specified by index. 
		/// This is the default property for the object.
		/// </summary>		
		public DocumentAttachment this[int index]
		{
			get
			{
				if (index >= 0 && index < this.Count)
					return (DocumentAttachment)this.List[index];
				else
					throw new ArgumentException("Index is less than zero or greater than count of items in the list: " + index.ToString());
			}
			set
			{
				// The setter does not check for null, so it is the one path that can store a null
				// attachment.
				if (index >= 0 && index < this.Count)
					List[index] = value;
				else
					throw new ArgumentException("Index is less than zero or greater than count of items in the list: " + index.ToString());
			}
		}

		#endregion
	}
}
