/*
 * Serializes a Diagram's reviewers and the annotations of every page into one XML document through
 * an XmlStreamWriter. WriteDocument opens the root element and writes two attributes on it. It
 * then writes a reviewers list followed by an annotations list, closes the root and flushes. Both
 * list writers nest their elements inside that root, so they have to run between the opening
 * StartElement and the final EndEmptyOrFullElement. Annotations on all pages share one running
 * counter.
 */
using Aspose.Diagram;

internal sealed class DocumentXmlWriter
	{
		private Diagram diagram;

		private XmlStreamWriter writer;

		internal DocumentXmlWriter(Diagram e, XmlStreamWriter f)
		{
			diagram = e;
			writer = f;
		}

		internal void WriteDocument()
		{
			writer.WriteBoolLiteral(true);
			writer.StartElement(StringTable.GetString2(-231386373));
			writer.WriteNonEmptyAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231386422));
			writer.WriteAttribute(StringTable.GetString2(-231386484), BOOL.True);
			WriteReviewers();
			WriteAnnotations();
			writer.EndEmptyOrFullElement();
			writer.WriteLineIfIndented();
			writer.Flush();
		}

		private void WriteReviewers()
		{
			writer.StartElement(StringTable.GetString2(-231408020));
			foreach (Reviewer reviewer in diagram.DocumentSheet.Reviewers)
			{
				writer.StartElement(StringTable.GetString2(-231407858));
				writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), reviewer.Name.Value);
				writer.WriteAttribute(StringTable.GetString2(-231419230), reviewer.ReviewerID.Value);
				writer.EndEmptyOrFullElement();
			}
			writer.EndEmptyOrFullElement();
		}

		private void WriteAnnotations()
		{
			// Numbering starts at 1 and continues across pages instead of restarting, so two
			// annotations on the first page and one on the second get 1, 2 and 3.
			int num = 1;
			writer.StartElement(StringTable.GetString2(-231408003));
			foreach (Page page in diagram.Pages)
			{
				foreach (Annotation annotation in page.PageSheet.Annotations)
				{
					writer.StartElement(StringTable.GetString2(-231407848));
					writer.WriteAttribute(StringTable.GetString2(-231407729), annotation.ReviewerID.Value);
					writer.WriteAttribute(StringTable.GetString2(-231407653), page.ID);
					// A negative ShapeID leaves the shape attribute out of that element entirely.
					if (annotation.ShapeID >= 0)
					{
						writer.WriteAttribute(StringTable.GetString2(-231407714), annotation.ShapeID);
					}
					writer.WriteAttribute(StringTable.GetString2(-231420250), annotation.Date.Value);
					writer.WriteAttribute(StringTable.GetString2(-231407704), annotation.EditDate.Value);
					writer.WriteAttribute(StringTable.GetString2(-231407681), num);
					num++;
					writer.WriteEscapedText(annotation.Comment.Value);
					writer.EndEmptyOrFullElement();
				}
			}
			writer.EndEmptyOrFullElement();
		}
	}
