/*
 * Routes each Comment and Authors/Author element to a new CommentMapperVsdx that shares this
 * reader's XmlHelper. That mapper's own handlers build the annotation or reviewer.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal class CommentsMapperVsdx : CommentsSaxReader
	{
		private Diagram m_Diagram;

		public CommentsMapperVsdx(Diagram diagram, XmlHelper xmlHelper) : base(diagram.UserDef, xmlHelper)
		{
			m_Diagram = diagram;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// Load Comments Elements
			base.GetKeyFunctions().Add("Comment", new ActionDelegate[] { new ActionDelegate(this, "LoadComment") });
			base.GetKeyFunctions().Add("Authors/Author", new ActionDelegate[] { new ActionDelegate(this, "LoadAuthor") });
		}

		public void LoadComment()
		{
			// Load Comments Elements
			CommentMapperVsdx commentMapper = new CommentMapperVsdx(m_Diagram, this.XmlHelper);
			commentMapper.Load();
		}

		public void LoadAuthor()
		{
			// Load Comments Elements
			CommentMapperVsdx commentMapper = new CommentMapperVsdx(m_Diagram, this.XmlHelper);
			commentMapper.Load();
		}
	}
}
