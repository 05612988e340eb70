/*
 * Writes one reviewer as an XML element. The element carries the reviewer's IX, then its name and
 * initials as string-value elements, then its color, reviewer id and current index as attributes,
 * and is then closed.
 */
namespace Aspose.Diagram
{
	internal sealed class ReviewerWriter
	{
		private Aspose.Diagram.Reviewer reviewer;
		private XmlStreamWriter writer;
		private AttributeWriter attributeWriter;

		internal ReviewerWriter(Aspose.Diagram.Reviewer reviewer, XmlStreamWriter writer)
		{
			this.reviewer = reviewer;
			this.writer = writer;
			this.attributeWriter = new AttributeWriter(writer);
		}

		/// <summary>
		/// The calls run in a fixed sequence, so reordering them changes the order of the written
		/// output.
		/// </summary>
		internal void Write()
		{
			this.writer.StartElement(StringTable.GetString2(-231419251));
			this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.reviewer.IX);
			this.WriteName();
			this.WriteInitials();
			this.WriteColor();
			this.WriteReviewerId();
			this.WriteCurrentIndex();
			this.writer.EndEmptyOrFullElement();
		}

		internal void WriteName()
		{
			this.writer.WriteStrValueElement(StringTable.GetString2(-231419173), (Aspose.Diagram.StrValue)this.reviewer.Name);
		}

		internal void WriteInitials()
		{
			this.writer.WriteStrValueElement(StringTable.GetString2(-231407676), (Aspose.Diagram.StrValue)this.reviewer.Initials);
		}

		internal void WriteColor()
		{
			this.writer.WriteAttribute(StringTable.GetString2(-231422051), this.reviewer.Color);
		}

		internal void WriteReviewerId()
		{
			this.writer.WriteAttribute(StringTable.GetString2(-231420355), this.reviewer.ReviewerID);
		}

		internal void WriteCurrentIndex()
		{
			this.writer.WriteAttribute(StringTable.GetString2(-231412750), this.reviewer.CurrentIndex);
		}
	}
}
