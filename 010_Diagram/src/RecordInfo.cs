/*
 * Stores document summary properties as ten strings and three timestamps, each behind a plain
 * get/set pair with no validation. The strings start as null, and a date never set reads back as
 * DateTime.MinValue.
 */
using System;

internal sealed class RecordInfo
	{
		private string title;
		private string author;
		private string keywords;
		private string subject;
		private string company;
		private string manager;
		private string category;
		private string description;
		private string hyperlinkBase;
		private string template;

		/// <summary>
		/// All three dates default to DateTime.MinValue, so MinValue means either that no setter
		/// ran or that MinValue was assigned explicitly.
		/// </summary>
		private DateTime created = DateTime.MinValue;

		private DateTime modified = DateTime.MinValue;

		private DateTime printed = DateTime.MinValue;

		public string GetTitle()
		{
			return title;
		}

		/// <summary>
		/// Setters store the value exactly as given, null and empty strings included.
		/// </summary>
		public void SetTitle(string e)
		{
			title = e;
		}

		public string GetAuthor()
		{
			return author;
		}

		public void SetAuthor(string e)
		{
			author = e;
		}

		public string GetKeywords()
		{
			return keywords;
		}

		public void SetKeywords(string e)
		{
			keywords = e;
		}

		public string GetSubject()
		{
			return subject;
		}

		public void SetSubject(string e)
		{
			subject = e;
		}

		public string GetCompany()
		{
			return company;
		}

		public void SetCompany(string e)
		{
			company = e;
		}

		public string GetManager()
		{
			return manager;
		}

		public void SetManager(string e)
		{
			manager = e;
		}

		public string GetCategory()
		{
			return category;
		}

		public void SetCategory(string e)
		{
			category = e;
		}

		public string GetDescription()
		{
			return description;
		}

		public void SetDescription(string e)
		{
			description = e;
		}

		public string GetHyperlinkBase()
		{
			return hyperlinkBase;
		}

		public void SetHyperlinkBase(string e)
		{
			hyperlinkBase = e;
		}

		public string GetTemplate()
		{
			return template;
		}

		public void SetTemplate(string e)
		{
			template = e;
		}

		public DateTime GetCreated()
		{
			return created;
		}

		public void SetCreated(DateTime e)
		{
			created = e;
		}

		public DateTime GetModified()
		{
			return modified;
		}

		public void SetModified(DateTime e)
		{
			modified = e;
		}

		public DateTime GetPrinted()
		{
			return printed;
		}

		public void SetPrinted(DateTime e)
		{
			printed = e;
		}
	}
