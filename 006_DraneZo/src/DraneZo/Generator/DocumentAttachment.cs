using System;
using System.IO;


namespace DraneZo.Generator
{
	/// <summary>
	/// Describes DocumentAttachment
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class DocumentAttachment : Paragraph
	{
		/// <summary>
		/// Attributes
		/// </summary>
		private string attachFile;

		/// <summary>
		/// Attributes
		/// </summary>
		private Stream attachStream;

		/// <summary>
		/// Attributes
		/// </summary>
		private string attachContentType;


		/// <summary>
		/// Constructor.
		/// </summary>
		public DocumentAttachment()
		{
		}


		/// <summary>
		/// Gets/sets DocumentAttachmentFile.
		/// </summary>
		public string DocumentAttachmentFile
		{
			// The file name, stream and content type are held independently. Nothing here requires
			// one rather than another.
			get { return this.attachFile; }
			set { this.attachFile = value; }
		}

		/// <summary>
		/// Gets/sets DocumentAttachmentStream.
		/// </summary>
		public Stream DocumentAttachmentStream
		{
			get { return this.attachStream; }
			set { this.attachStream = value; }
		}

		/// <summary>
		/// Gets/sets DocumentAttachmentContentType.
		/// </summary>
		public string DocumentAttachmentContentType
		{
			get { return this.attachContentType; }
			set { this.attachContentType = value; }
		}
		
	
		/// <summary>
		/// Complete clone.
		/// </summary>
		/// <returns>Object</returns>
		public override object CompleteClone()
		{
			// A complete clone is the same as Clone.
			return Clone();
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>object</returns>
		public virtual object Clone()
		{
			DocumentAttachment attachment = new DocumentAttachment();
			// Base Paragraph state goes through CopyTo before the attachment fields are set.
			this.CopyTo(attachment);
			attachment.attachFile = attachFile;
			attachment.attachStream = attachStream;
			attachment.attachContentType = attachContentType;
			return attachment;
		}
	}
}
