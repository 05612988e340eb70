/*
 * Maps the lock cells of a Protection object to and from XML through an IASWriter helper.
 * FillKeyFunc registers seventeen cells, each with a load handler and a save handler. Every
 * handler reads or writes the Protection held in m_Protection, casting the cell to SimpleValue for
 * the base Load or Save. The Del flag is read and written as an attribute of the enclosing
 * element. ProtectionMapperXMLvx calls this FillKeyFunc before adding its own three cells, so this
 * table is the base of that one too.
 */
namespace Aspose.Diagram
{
	internal class ProtectionMapperXML: ProtectionMapper
	{
		/// <summary>
		/// The Protection passed to the constructor. The base is built from
		/// protection.ToProtection() instead, and every handler below reads and writes this field.
		/// </summary>
		Protection m_Protection = null;

		/// <summary>
		/// m_Protection is set only after the base constructor returns, so no handler may run
		/// during base construction.
		/// </summary>
		public ProtectionMapperXML(Protection protection, IASWriter xmlHelper)
			:base(protection.ToProtection(),xmlHelper  )
		{
			m_Protection = protection;
		}

		/// <summary>
		/// Each key names one lock cell and maps to a two-entry array, load handler first and save
		/// handler second. ProtectionMapperXMLvx relies on these entries being present before it
		/// adds its own.
		/// </summary>
		protected override void FillKeyFunc()
		{
			this.keyFunc["LockWidth"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockWidth),
				new KeyFuncHandler(this.SaveLockWidth)
			};

			this.keyFunc["LockHeight"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockHeight),
				new KeyFuncHandler(this.SaveLockHeight)
			};

			this.keyFunc["LockMoveX"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockMoveX),
				new KeyFuncHandler(this.SaveLockMoveX)
			};

			this.keyFunc["LockMoveY"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockMoveY),
				new KeyFuncHandler(this.SaveLockMoveY)
			};

			this.keyFunc["LockAspect"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockAspect),
				new KeyFuncHandler(this.SaveLockAspect)
			};

			this.keyFunc["LockDelete"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockDelete),
				new KeyFuncHandler(this.SaveLockDelete)
			};

			this.keyFunc["LockBegin"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockBegin),
				new KeyFuncHandler(this.SaveLockBegin)
			};

			this.keyFunc["LockEnd"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockEnd),
				new KeyFuncHandler(this.SaveLockEnd)
			};

			this.keyFunc["LockRotate"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockRotate),
				new KeyFuncHandler(this.SaveLockRotate)
			};

			this.keyFunc["LockCrop"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockCrop),
				new KeyFuncHandler(this.SaveLockCrop)
			};

			this.keyFunc["LockVtxEdit"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockVtxEdit),
				new KeyFuncHandler(this.SaveLockVtxEdit)
			};

			this.keyFunc["LockTextEdit"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockTextEdit),
				new KeyFuncHandler(this.SaveLockTextEdit)
			};

			this.keyFunc["LockFormat"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockFormat),
				new KeyFuncHandler(this.SaveLockFormat)
			};

			this.keyFunc["LockGroup"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockGroup),
				new KeyFuncHandler(this.SaveLockGroup)
			};

			this.keyFunc["LockCalcWH"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockCalcWH),
				new KeyFuncHandler(this.SaveLockCalcWH)
			};

			this.keyFunc["LockSelect"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockSelect),
				new KeyFuncHandler(this.SaveLockSelect)
			};

			this.keyFunc["LockCustProp"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadLockCustProp),
				new KeyFuncHandler(this.SaveLockCustProp)
			};

		}

		/// <summary>
		/// The current Del is passed as the fallback, so the helper has a value to return when the
		/// element has no Del attribute.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_Protection.Del = xmlHelper.ReadAttributeBool("Del", m_Protection.Del);
		}

		/// <summary>
		/// Writes Del under the same name that ReadAttributes reads, which keeps the flag across a
		/// load and a save.
		/// </summary>
		protected override void SaveAttributes()
		{
			xmlHelper.SaveAttribIfNotDefault("Del", m_Protection.Del);
		}

		/// <summary>
		/// All load handlers cast with as, so a cell of another type is handed to the base Load as
		/// null rather than failing the cast.
		/// </summary>
		public void LoadLockWidth()
		{
			this.Load(m_Protection.LockWidth as SimpleValue);
		}

		public void LoadLockHeight()
		{
			this.Load(m_Protection.LockHeight as SimpleValue);
		}

		public void LoadLockMoveX()
		{
			this.Load(m_Protection.LockMoveX as SimpleValue);
		}

		public void LoadLockMoveY()
		{
			this.Load(m_Protection.LockMoveY as SimpleValue);
		}

		public void LoadLockAspect()
		{
			this.Load(m_Protection.LockAspect as SimpleValue);
		}

		public void LoadLockDelete()
		{
			this.Load(m_Protection.LockDelete as SimpleValue);
		}

		public void LoadLockBegin()
		{
			this.Load(m_Protection.LockBegin as SimpleValue);
		}

		public void LoadLockEnd()
		{
			this.Load(m_Protection.LockEnd as SimpleValue);
		}

		public void LoadLockRotate()
		{
			this.Load(m_Protection.LockRotate as SimpleValue);
		}

		public void LoadLockCrop()
		{
			this.Load(m_Protection.LockCrop as SimpleValue);
		}

		public void LoadLockVtxEdit()
		{
			this.Load(m_Protection.LockVtxEdit as SimpleValue);
		}

		public void LoadLockTextEdit()
		{
			this.Load(m_Protection.LockTextEdit as SimpleValue);
		}

		public void LoadLockFormat()
		{
			this.Load(m_Protection.LockFormat as SimpleValue);
		}

		public void LoadLockGroup()
		{
			this.Load(m_Protection.LockGroup as SimpleValue);
		}

		public void LoadLockCalcWH()
		{
			this.Load(m_Protection.LockCalcWH as SimpleValue);
		}

		public void LoadLockSelect()
		{
			this.Load(m_Protection.LockSelect as SimpleValue);
		}

		public void LoadLockCustProp()
		{
			this.Load(m_Protection.LockCustProp as SimpleValue);
		}

		/// <summary>
		/// Save handlers pass the caller's element name through unchanged, so what is written
		/// depends on how the handler is invoked.
		/// </summary>
		public void SaveLockWidth(string element)
		{
			this.Save(element, m_Protection.LockWidth as SimpleValue);
		}

		public void SaveLockHeight(string element)
		{
			this.Save(element, m_Protection.LockHeight as SimpleValue);
		}

		public void SaveLockMoveX(string element)
		{
			this.Save(element, m_Protection.LockMoveX as SimpleValue);
		}

		public void SaveLockMoveY(string element)
		{
			this.Save(element, m_Protection.LockMoveY as SimpleValue);
		}

		public void SaveLockAspect(string element)
		{
			this.Save(element, m_Protection.LockAspect as SimpleValue);
		}

		public void SaveLockDelete(string element)
		{
			this.Save(element, m_Protection.LockDelete as SimpleValue);
		}

		public void SaveLockBegin(string element)
		{
			this.Save(element, m_Protection.LockBegin as SimpleValue);
		}

		public void SaveLockEnd(string element)
		{
			this.Save(element, m_Protection.LockEnd as SimpleValue);
		}

		public void SaveLockRotate(string element)
		{
			this.Save(element, m_Protection.LockRotate as SimpleValue);
		}

		public void SaveLockCrop(string element)
		{
			this.Save(element, m_Protection.LockCrop as SimpleValue);
		}

		public void SaveLockVtxEdit(string element)
		{
			this.Save(element, m_Protection.LockVtxEdit as SimpleValue);
		}

		public void SaveLockTextEdit(string element)
		{
			this.Save(element, m_Protection.LockTextEdit as SimpleValue);
		}

		public void SaveLockFormat(string element)
		{
			this.Save(element, m_Protection.LockFormat as SimpleValue);
		}

		public void SaveLockGroup(string element)
		{
			this.Save(element, m_Protection.LockGroup as SimpleValue);
		}

		public void SaveLockCalcWH(string element)
		{
			this.Save(element, m_Protection.LockCalcWH as SimpleValue);
		}

		public void SaveLockSelect(string element)
		{
			this.Save(element, m_Protection.LockSelect as SimpleValue);
		}

		/// <summary>
		/// LockCustProp is the last of the seventeen registered pairs. A new lock cell needs a Load
		/// method, a Save method and a FillKeyFunc entry like this one.
		/// </summary>
		public void SaveLockCustProp(string element)
		{
			this.Save(element, m_Protection.LockCustProp as SimpleValue);
		}

	}
}
