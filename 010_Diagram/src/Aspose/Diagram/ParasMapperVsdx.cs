using System;
using Com.Aspose.Core.System;
using Com.Aspose.Diagram.Transformation;
using Aspose.Diagram;
using com.aspose.diagram;
using Aspose.Diagram.Drawing;
namespace Aspose.Diagram
{
	/// <summary>
	///Represents the mapper class of Para object for .vsdx format.
	/// </summary>
	class ParasMapperVsdx : RowsMapperBase
	{
		private ParaCollection m_Paras;
		private Para m_Para;
		private Diagram m_Diagram;
		/// <summary>
		///Initializes a new instance of the <see cref="ParasMapperVsdx" /> class.
		/// </summary>
		public ParasMapperVsdx(Node parentNode, ParaCollection paras, Diagram diagram, XmlHelperBase xmlHelper) :base(parentNode, xmlHelper)
		{

			m_Paras = paras;
			m_Diagram = diagram;
			FillKeyFunc();
		}

		/// <summary>
		/// Fills the key function.
		/// </summary>
		protected void FillKeyFunc()
		{
			GetKeyFunc().Add("Row", new SetKey[] { new SetKey(this, "NewPara") });
			GetKeyFunc().Add("IndFirst", new SetKey[] { new SetKey(this, "LoadIndFirst") });
			GetKeyFunc().Add("IndLeft", new SetKey[] { new SetKey(this, "LoadIndLeft") });
			GetKeyFunc().Add("IndRight", new SetKey[] { new SetKey(this, "LoadIndRight") });
			GetKeyFunc().Add("SpLine", new SetKey[] { new SetKey(this, "LoadSpLine") });
			GetKeyFunc().Add("SpBefore", new SetKey[] { new SetKey(this, "LoadSpBefore") });
			GetKeyFunc().Add("SpAfter", new SetKey[] { new SetKey(this, "LoadSpAfter") });
			GetKeyFunc().Add("HorzAlign", new SetKey[] { new SetKey(this, "LoadHorzAlign") });
			GetKeyFunc().Add("Bullet", new SetKey[] { new SetKey(this, "LoadBullet") });
			GetKeyFunc().Add("BulletStr", new SetKey[] { new SetKey(this, "LoadBulletStr") });
			GetKeyFunc().Add("BulletFont", new SetKey[] { new SetKey(this, "LoadBulletFont") });
			GetKeyFunc().Add("LocalizeBulletFont", new SetKey[] { new SetKey(this, "LoadLocalizeBulletFont") });
			GetKeyFunc().Add("BulletFontSize", new SetKey[] { new SetKey(this, "LoadBulletFontSize") });
			GetKeyFunc().Add("TextPosAfterBullet", new SetKey[] { new SetKey(this, "LoadTextPosAfterBullet") });
			GetKeyFunc().Add("Flags", new SetKey[] { new SetKey(this, "LoadFlags") });
		} 

		/// <summary>
		/// Handles the Para element.
		/// </summary>
		public void NewPara()
		{
			//get IX of Para
			int IX = GetXmlHelper().TryGetValue("IX", Int32.MinValue);
			// A Row whose IX is already in the collection reuses that Para, so later cells update
			// it and no duplicate is added.
			if (m_Paras.IsExist(IX))
			{
				m_Para = m_Paras[IX];
				return;
			}
			
			// A Row without an IX gets Int32.MinValue as its index, and it is stored under that
			// value.
			m_Para = new Para(GetParentNode());
			m_Para.IX = IX;

			//add Para to Paras collection
			m_Paras.Add(m_Para);
		}

		/// <summary>
		/// Handles the IndFirst element.
		/// </summary>
		public void LoadIndFirst()
		{
			// Every cell handler writes into m_Para, so a cell element that comes before any Row
			// element finds m_Para still null.
			Load(m_Para.IndFirst);
		}

		/// <summary>
		/// Handles the IndLeft element.
		/// </summary>
		public void LoadIndLeft()
		{
			Load(m_Para.IndLeft);
		}

		/// <summary>
		/// Handles the IndRight element.
		/// </summary>
		public void LoadIndRight()
		{
			Load(m_Para.IndRight);
		}

		/// <summary>
		/// Handles the SpLine element.
		/// </summary>
		public void LoadSpLine()
		{
			Load(m_Para.SpLine);
		}

		/// <summary>
		/// Handles the SpBefore element.
		/// </summary>
		public void LoadSpBefore()
		{
			Load(m_Para.SpBefore);
		}

		/// <summary>
		/// Handles the SpAfter element.
		/// </summary>
		public void LoadSpAfter()
		{
			Load(m_Para.SpAfter);
		}

		/// <summary>
		/// Handles the HorzAlign element.
		/// </summary>
		public void LoadHorzAlign()
		{
			Load(m_Para.HorzAlign.Ufe);
			// A missing Value attribute leaves Int32.MinValue, which is cast to the enum
			// unchanged.
			m_Para.HorzAlign.Value = (HorzAlignValue)GetXmlHelper().TryGetValue("Value", Int32.MinValue);
		}

		/// <summary>
		/// Handles the Bullet element.
		/// </summary>
		public void LoadBullet()
		{
			Load(m_Para.Bullet.Ufe);
			m_Para.Bullet.Value = (BulletValue)GetXmlHelper().TryGetValue("Value", Int32.MinValue);
		}

		/// <summary>
		/// Handles the BulletStr element.
		/// </summary>
		public void LoadBulletStr()
		{
			Load(m_Para.BulletStr);
		}

		/// <summary>
		/// Handles the BulletFont element.
		/// </summary>
		public void LoadBulletFont()
		{
			Load(m_Para.BulletFont.Ufe);
			StrValue value = new StrValue(String.Empty);
			Load(value);
			// A numeric value is taken as a font ID directly; for example "3" sets the value to 3.
			if (Com.Aspose.Core.System.Utils.IsNumeric(value.Value))
			{
				m_Para.BulletFont.Value = Int32.Parse(value.Value);
			} 
			else 
			{
				Aspose.Diagram.Font font = null;
				// An empty value skips the font lookup, and a name not found in Fonts keeps the
				// previous BulletFont value.
				if (value.Value.Length > 0)
				{
					font = m_Diagram.Fonts.GetItemByNameU(value.Value);
				}
				m_Para.BulletFont.Value = ((font != null)) ? (font.ID) : (m_Para.BulletFont.Value);
			}
		}

		/// <summary>
		/// Handles the LocalizeBulletFont element.
		/// </summary>
		public void LoadLocalizeBulletFont()
		{
			Load(m_Para.LocalizeBulletFont.Ufe);
			// As with HorzAlign, a missing Value becomes Int32.MinValue cast to the enum.
			m_Para.LocalizeBulletFont.Value = (LocalizeFontValue)GetXmlHelper().TryGetValue("Value", Int32.MinValue);
		}

		/// <summary>
		/// Handles the BulletFontSize element.
		/// </summary>
		public void LoadBulletFontSize()
		{
			Load(m_Para.BulletFontSize);
		}

		/// <summary>
		/// Handles the TextPosAfterBullet element.
		/// </summary>
		public void LoadTextPosAfterBullet()
		{
			Load(m_Para.TextPosAfterBullet);
		}

		/// <summary>
		/// Handles the Flags element.
		/// </summary>
		public void LoadFlags()
		{
			Load(m_Para.Flags);
		}
	}
}
