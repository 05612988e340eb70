/*
 * Turns Author elements into Reviewer rows on the document sheet. It turns Comment elements into
 * Annotation rows on the page chosen by PageIndex (default 0), placed at the comment's shape or at
 * the page margins.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal class CommentMapperVsdx : CommentsSaxReader
	{
		private Diagram m_Diagram;
		private Annotation m_an;

		public CommentMapperVsdx(Diagram diagram, XmlHelper xmlHelper) : base(diagram.UserDef, xmlHelper)
		{
			m_Diagram = diagram;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// Load Comment Elements
			base.GetKeyFunctions().Add("Comment", new ActionDelegate[] { new ActionDelegate(this, "NewComment") });
			base.GetKeyFunctions().Add("Author", new ActionDelegate[] { new ActionDelegate(this, "NewAuthor") });
		}

		public void NewAuthor()
		{
			Reviewer r = new Reviewer(m_Diagram.DocumentSheet.UfeContext);
			r.Name.Value = XmlHelper.ReadAttributeValue("Name", r.Name.Value);
			r.ReviewerID.Value = XmlHelper.ReadAttributeValue("ID", r.ReviewerID.Value);
			m_Diagram.DocumentSheet.Reviewers.Add(r);
		}

		public void NewComment()
		{
			int iPageIndex = XmlHelper.ReadAttributeValue("PageIndex", 0);
			Page page = m_Diagram.Pages.GetPage(iPageIndex);

			Annotation an = new Annotation(page.PageSheet.UfeContext);
			m_an = an;

			// Any exception while reading the dates is swallowed. If Date fails, EditDate is not
			// read either, and unread dates keep their defaults.
			try
			{
				m_an.Date.Value = XmlHelper.ReadAttributeValue("Date", m_an.Date.Value);
				m_an.EditDate.Value = XmlHelper.ReadAttributeValue("EditDate", m_an.EditDate.Value);
			}
			catch (System.Exception)
			{
			}
			// A MarkerIndex of 4 gives IX 3. When the attribute is absent, MarkerIndex falls back
			// to the current IX plus one.
			m_an.MarkerIndex.Value = XmlHelper.ReadAttributeValue("MarkerIndex", m_an.IX + 1);
			m_an.ReviewerID.Value = XmlHelper.ReadAttributeValue("ReviewerID", m_an.ReviewerID.Value);

			m_an.IX = m_an.MarkerIndex.Value - 1;
			m_an.ShapeID = XmlHelper.ReadAttributeValue("Shape", m_an.ShapeID);

			// Shapes are looked up only for positive IDs. If the ID names no shape on the page, X
			// and Y keep their defaults.
			if (m_an.ShapeID > 0)
			{
				Shape sh = page.Shapes.GetShape(m_an.ShapeID);
				if (sh != null)
				{
					m_an.X.Value = sh.XForm.PinX.Value + sh.XForm.LocPinX.Value;
					m_an.Y.Value = sh.XForm.PinY.Value + sh.XForm.LocPinY.Value;
				}
			}
			else
			{
				m_an.X.Value = page.PageSheet.PrintProps.PageLeftMargin.Value;
				m_an.Y.Value = page.PageSheet.PrintProps.PageTopMargin.Value;
			}

			page.PageSheet.Annotations.Add(m_an);

			m_an.Comment.Value = XmlHelper.ReadElementText();
		}
	}
}
