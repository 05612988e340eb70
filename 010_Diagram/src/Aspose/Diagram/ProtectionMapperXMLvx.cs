/*
 * Extends the protection mapping with three more lock cells. They are loaded through the key
 * table, but they are written by a Save override as a separate element after the inherited output.
 */
namespace Aspose.Diagram
{
	internal class ProtectionMapperXMLvx : ProtectionMapperXML
		
	{
		/// <summary>
		/// Refers to the same Protection handed to the base constructor. It is needed because the
		/// base's field is private and the three extra cells must be reached here.
		/// </summary>
		Protection m_Protection = null;
		public ProtectionMapperXMLvx(Protection protection, IASWriter xmlHelper)
			:base(protection, xmlHelper)
		{
			m_Protection = protection;
		}

		protected override void FillKeyFunc()
		{
			// The base entries are filled first. The three new entries hold only a load handler,
			// so nothing saves them through the table and Save writes them instead.
			base.FillKeyFunc();
			this.keyFunc["LockFromGroupFormat"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockFromGroupFormat)
			};

			this.keyFunc["LockThemeColors"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockThemeColors)
			};

			this.keyFunc["LockThemeEffects"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockThemeEffects)
			};

		}

		public override void Save()
		{
			// While the helper reports an iterator nothing is written at all: neither the
			// inherited cells nor the extra element.
			if (xmlHelper.IsIterator())
			{
				return;
			}
			base.Save();
			// The extra element is written only if at least one of the three cells is not default.
			// If all three are default, only the base output appears. The element reuses the
			// current ElementName at level 1.
			if ((!m_Protection.LockFromGroupFormat.IsDefault) || (!m_Protection.LockThemeColors.IsDefault) || (!m_Protection.LockThemeEffects.IsDefault))
			{
				xmlHelper.StartElement(xmlHelper.ElementName(), 1);
				SaveLockFromGroupFormat("LockFromGroupFormat");
				SaveLockThemeColors("LockThemeColors");
				SaveLockThemeEffects("LockThemeEffects");
				xmlHelper.EndElement();
			}
		}

		public void LoadLockFromGroupFormat()
		{
			this.Load(m_Protection.LockFromGroupFormat as SimpleValue);
		}

		public void LoadLockThemeColors()
		{
			this.Load(m_Protection.LockThemeColors as SimpleValue);
		}

		public void LoadLockThemeEffects()
		{
			this.Load(m_Protection.LockThemeEffects as SimpleValue);
		}

		public void SaveLockFromGroupFormat(string element)
		{
			this.Save(element, m_Protection.LockFromGroupFormat as SimpleValue, 1);
		}

		public void SaveLockThemeColors(string element)
		{
			this.Save(element, m_Protection.LockThemeColors as SimpleValue, 1);
		}

		public void SaveLockThemeEffects(string element)
		{
			this.Save(element, m_Protection.LockThemeEffects as SimpleValue, 1);
		}

	}
}
