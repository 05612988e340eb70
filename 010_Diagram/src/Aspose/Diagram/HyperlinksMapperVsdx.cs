/*
 * Loads a hyperlink section. Each Row element creates a new Hyperlink with its N and Del
 * attributes and adds it to the collection. The cell elements that follow load their expressions
 * into that current hyperlink.
 */
using Aspose.Diagram.Common;

namespace Aspose.Diagram
{
	class HyperlinksMapperVsdx : AbsSectionMapperVsdx
	{
		HyperlinkCollection m_Hyperlinks;
		/// <summary>
		/// This is the hyperlink for the current row. It is null until the first Row, so the cell
		/// loaders require a Row before them.
		/// </summary>
		Hyperlink m_Hyperlink;

		
		public HyperlinksMapperVsdx(IXmlNode parentNode, HyperlinkCollection hyperlinks, XmlHelperBase xmlHelper) : base( parentNode,  xmlHelper) 
		{  
			m_Hyperlinks = hyperlinks;
			// FillKeyFunc1 is called from the constructor, and it is not an override.
			FillKeyFunc1();
			}
		
		protected void FillKeyFunc1()
		{
			//Hyperlink element
			this.GetMapperMethods().Add(SolvoRixonstants.Row, new KeyFunc(this, nameof(NewHyperlink)));
			this.GetMapperMethods().Add(SolvoRixonstants.Address, new KeyFunc(this, nameof(LoadAddress)));
			this.GetMapperMethods().Add(SolvoRixonstants.Description, new KeyFunc(this, nameof(LoadDescription)));
			this.GetMapperMethods().Add(SolvoRixonstants.Default, new KeyFunc(this, nameof(LoadDefault)));
			this.GetMapperMethods().Add(SolvoRixonstants.ExtraInfo, new KeyFunc(this, nameof(LoadExtraInfo)));
			this.GetMapperMethods().Add(SolvoRixonstants.Frame, new KeyFunc(this, nameof(LoadFrame)));
			this.GetMapperMethods().Add(SolvoRixonstants.Invisible, new KeyFunc(this, nameof(LoadInvisible)));
			this.GetMapperMethods().Add(SolvoRixonstants.NewWindow, new KeyFunc(this, nameof(LoadNewWindow)));
			this.GetMapperMethods().Add(SolvoRixonstants.SortKey, new KeyFunc(this, nameof(LoadSortKey)));
			this.GetMapperMethods().Add(SolvoRixonstants.SubAddress, new KeyFunc(this, nameof(LoadSubAddress)));
		}
		
		
		public void NewHyperlink()
		{
			// Every Row makes a new Hyperlink. Unlike the gradient-stop mapper, no lookup of an
			// existing entry is done here.
			m_Hyperlink = new Hyperlink(XmlHelper.DocumentXml);
		    // N and Del fall back to the new object's own defaults when the attributes are absent.
		    m_Hyperlink.Name = XmlHelper.ReadString(SolvoRixonstants.N, m_Hyperlink.Name);
		    m_Hyperlink.Del = XmlHelper.ReadInt(SolvoRixonstants.Del, m_Hyperlink.Del);
			// The hyperlink is added as soon as its row starts. The cell loaders that follow write
			// through m_Hyperlink.
			m_Hyperlinks.Add(m_Hyperlink);
		}
		
		public void LoadDescription()
		{
			TryLoadExpression(m_Hyperlink.Description);
		}
		
		public void LoadAddress()
		{
			TryLoadExpression(m_Hyperlink.Address);
		}
		
		public void LoadSubAddress()
		{
			TryLoadExpression(m_Hyperlink.SubAddress);
		}
		
		public void LoadExtraInfo()
		{
			TryLoadExpression(m_Hyperlink.ExtraInfo);
		}

		public void LoadFrame()
		{
			TryLoadExpression(m_Hyperlink.Frame);
		}

		public void LoadNewWindow()
		{
			TryLoadExpression(m_Hyperlink.NewWindow);
		}
		public void LoadDefault()
		{
			TryLoadExpression(m_Hyperlink.Default);
		}
		public void LoadInvisible()
		{
			TryLoadExpression(m_Hyperlink.Invisible);
		}
		public void LoadSortKey()
		{
			// SortKey is loaded like the other cells, into the hyperlink chosen by the latest Row.
			TryLoadExpression(m_Hyperlink.SortKey);
		}
	}

}
