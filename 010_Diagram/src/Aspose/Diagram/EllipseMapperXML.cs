/*
 * Maps an Ellipse to and from XML. FillKeyFunc registers six cell names, and each is paired with a
 * LoadX/SaveX-style method below that passes the Ellipse's matching cell to the base LoadFunc or
 * SaveFunc. The IX and Del attributes are handled apart from the cells, through ReadAttributes and
 * SaveAttributes.
 */
using System;

namespace Aspose.Diagram
{
	internal class EllipseMapperXML : UmObjectMapperXML
	{
		/// <summary>
		/// The Ellipse whose cells and attributes are mapped; the base constructor receives only
		/// its UmObject.
		/// </summary>
		private Ellipse m_Ellipse;

		public EllipseMapperXML(Ellipse ellipse, XmlHelper xmlHelper)
			: base(ellipse.GetUmObject(), xmlHelper)
		{
			m_Ellipse = ellipse;
		}

		protected override void FillKeyFunc()
		{
			// Each key gets two MapperFunc entries built from the same name, and that name matches
			// the suffix of a Load and a Save method on this class.
			GetKeyFuncs().Add("X", new MapperFunc[] { new MapperFunc(this, "X"), new MapperFunc(this, "X") });
			GetKeyFuncs().Add("Y", new MapperFunc[] { new MapperFunc(this, "Y"), new MapperFunc(this, "Y") });
			GetKeyFuncs().Add("A", new MapperFunc[] { new MapperFunc(this, "A"), new MapperFunc(this, "A") });
			GetKeyFuncs().Add("B", new MapperFunc[] { new MapperFunc(this, "B"), new MapperFunc(this, "B") });
			GetKeyFuncs().Add("C", new MapperFunc[] { new MapperFunc(this, "C"), new MapperFunc(this, "C") });
			GetKeyFuncs().Add("D", new MapperFunc[] { new MapperFunc(this, "D"), new MapperFunc(this, "D") });
		}

		protected override void ReadAttributes()
		{
			// The current IX and Del values are passed to the helper with the attribute name, and
			// whatever it returns replaces them.
			m_Ellipse.IX = ReadAttributeHelper().ReadAttributeFunc("IX", m_Ellipse.IX);
			m_Ellipse.Del = ReadAttributeHelper().ReadAttributeFunc("Del", m_Ellipse.Del);
		}

		protected override void SaveAttributes()
		{
			SaveAttributeHelper().SaveAttributeFunc("IX", m_Ellipse.IX);
			SaveAttributeHelper().SaveAttributeFunc("Del", m_Ellipse.Del);
		}

		public void LoadX()
		{
			LoadFunc(m_Ellipse.X);
		}

		public void LoadY()
		{
			LoadFunc(m_Ellipse.Y);
		}

		public void LoadA()
		{
			LoadFunc(m_Ellipse.A);
		}

		public void LoadB()
		{
			LoadFunc(m_Ellipse.B);
		}

		public void LoadC()
		{
			LoadFunc(m_Ellipse.C);
		}

		public void LoadD()
		{
			LoadFunc(m_Ellipse.D);
		}

		/// <summary>
		/// The element argument is the tag name that SaveFunc writes for the X cell.
		/// </summary>
		public void SaveX(String element)
		{
			SaveFunc(element, m_Ellipse.X);
		}

		public void SaveY(String element)
		{
			SaveFunc(element, m_Ellipse.Y);
		}

		public void SaveA(String element)
		{
			SaveFunc(element, m_Ellipse.A);
		}

		public void SaveB(String element)
		{
			SaveFunc(element, m_Ellipse.B);
		}

		public void SaveC(String element)
		{
			SaveFunc(element, m_Ellipse.C);
		}

		public void SaveD(String element)
		{
			SaveFunc(element, m_Ellipse.D);
		}
	}
}
