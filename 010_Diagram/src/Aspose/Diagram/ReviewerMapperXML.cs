/*
 * Maps a Reviewer's Name, Initials, Color, ReviewerID and CurrentIndex cells to and from XML child
 * elements, each through the base Load or Save as a SimpleValue. The IX index and the Del flag are
 * carried as attributes. Every handler works on the Reviewer held in m_Reviewer, while the base
 * receives reviewer.ToReviewer().
 */
namespace Aspose.Diagram
{
	internal class ReviewerMapperXML: ReviewerMapper
	{
		Reviewer m_Reviewer = null;

		public ReviewerMapperXML(Reviewer reviewer, IASWriter xmlHelper)
			:base(reviewer.ToReviewer(),xmlHelper)
		{
			m_Reviewer = reviewer;
		}

		protected override void FillKeyFunc()
		{
			this.keyFunc["Name"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadName),
				new KeyFuncHandler(this.SaveName)
			};

			this.keyFunc["Initials"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadInitials),
				new KeyFuncHandler(this.SaveInitials)
			};

			this.keyFunc["Color"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadColor),
				new KeyFuncHandler(this.SaveColor)
			};

			this.keyFunc["ReviewerID"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadReviewerID),
				new KeyFuncHandler(this.SaveReviewerID)
			};

			this.keyFunc["CurrentIndex"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadCurrentIndex),
				new KeyFuncHandler(this.SaveCurrentIndex)
			};

		}

		/// <summary>
		/// Both reads pass the current values as fallbacks. IX is read as an integer and Del as a
		/// boolean.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_Reviewer.IX = xmlHelper.ReadAttributeInt("IX", m_Reviewer.IX);
			m_Reviewer.Del = xmlHelper.ReadAttributeBool("Del", m_Reviewer.Del);
		}

		/// <summary>
		/// Writes the attributes in the same order and under the same names that ReadAttributes
		/// uses, so a load followed by a save keeps IX and Del.
		/// </summary>
		protected override void SaveAttributes()
		{
			xmlHelper.SaveAttribIfNotDefault("IX", m_Reviewer.IX);
			xmlHelper.SaveAttribIfNotDefault("Del", m_Reviewer.Del);
		}

		/// <summary>
		/// As elsewhere, a cell that is not a SimpleValue reaches the base Load as null because of
		/// the as cast.
		/// </summary>
		public void LoadName()
		{
			this.Load(m_Reviewer.Name as SimpleValue);
		}

		public void LoadInitials()
		{
			this.Load(m_Reviewer.Initials as SimpleValue);
		}

		public void LoadColor()
		{
			this.Load(m_Reviewer.Color as SimpleValue);
		}

		public void LoadReviewerID()
		{
			this.Load(m_Reviewer.ReviewerID as SimpleValue);
		}

		public void LoadCurrentIndex()
		{
			this.Load(m_Reviewer.CurrentIndex as SimpleValue);
		}

		/// <summary>
		/// The element name comes from the caller and is passed to the base Save unchanged.
		/// </summary>
		public void SaveName(string element)
		{
			this.Save(element, m_Reviewer.Name as SimpleValue);
		}

		public void SaveInitials(string element)
		{
			this.Save(element, m_Reviewer.Initials as SimpleValue);
		}

		public void SaveColor(string element)
		{
			this.Save(element, m_Reviewer.Color as SimpleValue);
		}

		public void SaveReviewerID(string element)
		{
			this.Save(element, m_Reviewer.ReviewerID as SimpleValue);
		}

		public void SaveCurrentIndex(string element)
		{
			this.Save(element, m_Reviewer.CurrentIndex as SimpleValue);
		}

	}
}
