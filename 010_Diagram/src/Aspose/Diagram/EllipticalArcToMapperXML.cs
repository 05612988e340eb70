/*
 * Maps an EllipticalArcTo row to and from XML using the same pattern as the ellipse mapper: six
 * cells, X, Y, A, B, C and D, plus the IX and Del attributes. FillKeyFunc binds each cell name to
 * a pair of MapperFunc entries. Each entry resolves to a public LoadName or SaveName method here,
 * which hands the row's cell to the base LoadFunc or SaveFunc.
 */
using System;

namespace Aspose.Diagram
{
	internal class EllipticalArcToMapperXML : UmObjectMapperXML
	{
		/// <summary>
		/// Holds the typed row that the Load and Save methods read from and write to. The base
		/// class is given only the row's UmObject.
		/// </summary>
		private EllipticalArcTo m_EllipticalArcTo;

		public EllipticalArcToMapperXML(EllipticalArcTo ellipticalarcto, XmlHelper xmlHelper)
			: base(ellipticalarcto.GetUmObject(), xmlHelper)
		{
			m_EllipticalArcTo = ellipticalarcto;
		}

		protected override void FillKeyFunc()
		{
			// The string passed to MapperFunc is the cell name, the same one used in LoadX and
			// SaveX, so renaming a method without changing this string separates the two.
			GetKeyFuncs().Add("X", new MapperFunc[] { new MapperFunc(this, "X"), new MapperFunc(this, "X") });
			GetKeyFuncs().Add("Y", new MapperFunc[] { new MapperFunc(this, "Y"), new MapperFunc(this, "Y") });
			GetKeyFuncs().Add("A", new MapperFunc[] { new MapperFunc(this, "A"), new MapperFunc(this, "A") });
			GetKeyFuncs().Add("B", new MapperFunc[] { new MapperFunc(this, "B"), new MapperFunc(this, "B") });
			GetKeyFuncs().Add("C", new MapperFunc[] { new MapperFunc(this, "C"), new MapperFunc(this, "C") });
			GetKeyFuncs().Add("D", new MapperFunc[] { new MapperFunc(this, "D"), new MapperFunc(this, "D") });
		}

		protected override void ReadAttributes()
		{
			// IX is read before Del. Each call gets the attribute name and the current value, and
			// its result is stored back on the row.
			m_EllipticalArcTo.IX = ReadAttributeHelper().ReadAttributeFunc("IX", m_EllipticalArcTo.IX);
			m_EllipticalArcTo.Del = ReadAttributeHelper().ReadAttributeFunc("Del", m_EllipticalArcTo.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes the attributes in the same order they are read.
			SaveAttributeHelper().SaveAttributeFunc("IX", m_EllipticalArcTo.IX);
			SaveAttributeHelper().SaveAttributeFunc("Del", m_EllipticalArcTo.Del);
		}

		public void LoadX()
		{
			LoadFunc(m_EllipticalArcTo.X);
		}

		public void LoadY()
		{
			LoadFunc(m_EllipticalArcTo.Y);
		}

		public void LoadA()
		{
			LoadFunc(m_EllipticalArcTo.A);
		}

		public void LoadB()
		{
			LoadFunc(m_EllipticalArcTo.B);
		}

		public void LoadC()
		{
			LoadFunc(m_EllipticalArcTo.C);
		}

		public void LoadD()
		{
			LoadFunc(m_EllipticalArcTo.D);
		}

		/// <summary>
		/// Receives the element name from the caller and writes the X cell under it.
		/// </summary>
		public void SaveX(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.X);
		}

		public void SaveY(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.Y);
		}

		public void SaveA(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.A);
		}

		public void SaveB(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.B);
		}

		public void SaveC(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.C);
		}

		public void SaveD(String element)
		{
			SaveFunc(element, m_EllipticalArcTo.D);
		}
	}
}
