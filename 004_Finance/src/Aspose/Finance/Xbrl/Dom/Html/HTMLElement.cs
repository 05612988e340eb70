namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents a base HTML element that can be overriden/extended by derived HTML elements.
	/// </summary>
	public class HTMLElement : Element
	{
		/// <summary>
		/// Every HTML element gets the same fixed namespace, and flag 256 is added to any flags
		/// passed in.
		/// </summary>
		internal HTMLElement(Document doc, string localName, string prefix = null, int flags = 0) 
			: base(doc, localName, prefix, XbrlNames2.XbrlToken21, flags | 256)
		{
		}

		/// <summary>
		/// Gets or sets the text base directionality of an html element. This attribute should 
		/// only be used to set the directionality on a Html element when used within a Xbrl or 
		/// any other document containing inline markup. To enable directionality with respect to  
		/// regular Html markup use the corresponding CSS styles.
		/// </summary>
		public string Dir
		{
			// These accessors go through GetAttribute and SetAttribute, so the name normalization
			// for this namespace applies, and setting null removes the attribute.
			get { return this.GetAttribute(StringTable.Literal034); }
			set { this.SetAttribute(StringTable.Literal034, value); }
		}

		/// <summary>
		/// Gets or sets the 'id' attribute of the current Html element.
		/// </summary>
		public string Id
		{
			get { return this.GetAttribute(StringTable.Literal062); }
			set { this.SetAttribute(StringTable.Literal062, value); }
		}

		/// <summary>
		/// Gets or sets the 'lang' attribute of the current Html element.
		/// </summary>
		public string Lang
		{
			get { return this.GetAttribute(StringTable.Literal012); }
			set { this.SetAttribute(StringTable.Literal012, value); }
		}

		/// <summary>
		/// Gets or sets the 'class' attribute of the current Html element.
		/// </summary>
		public string ClassName
		{
			get { return this.GetAttribute(StringTable.Literal005); }
			set { this.SetAttribute(StringTable.Literal005, value); }
		}

		/// <summary>
		/// Gets or sets the 'title' attribute of the current Html element.
		/// </summary>
		public string Title
		{
			get { return this.GetAttribute(StringTable.Literal016); }
			set { this.SetAttribute(StringTable.Literal016, value); }
		}

		internal override Node CloneNode(bool deep)
		{
			HTMLElement node = null;
			if (this.OwnerDocument is HtmlDocument)
			{
				node = (this.OwnerDocument as HtmlDocument).CreateElement(this.LocalName, this.Prefix);
			}
			else if (this.OwnerDocument is Aspose.Finance.Xbrl.Inline.InlineXbrlDocument)
			{
				node = (this.OwnerDocument as Aspose.Finance.Xbrl.Inline.InlineXbrlDocument).CreateHtmlElement(this.LocalName, this.Prefix);
			}
			this.CopyStateTo(node, deep);
			return node;
		}
	}
}
