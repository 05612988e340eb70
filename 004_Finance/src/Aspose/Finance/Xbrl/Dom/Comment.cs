namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// The Comment class inherits the behavior and attributes of the CharacterData class but is used to identifiy comments within the XML Document.
	/// </summary>
	public class Comment : CharacterData
	{
		internal Comment(Document ownerDocument) : this(ownerDocument, string.Empty)
		{
		}

		/// <summary>
		/// Node type 8 marks this node as a comment.
		/// </summary>
		internal Comment(Document ownerDocument, string data) : base(ownerDocument, 8, data)
		{
		}

		/// <summary>
		/// Gets the name of the node represented by the current instance. Read Only.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public override string NodeName
		{
			get { return StringTable2.GetString(1901464266); }
		}

		internal override Node CloneNode(bool deep)
		{
			// The clone shares the owner document and starts from the same text.
			Comment node = new Comment(this.OwnerDocument, this.Data);
			this.CopyPropertiesTo(node, deep);
			return node;
		}
	}
}
