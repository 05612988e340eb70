using Aspose.Diagram;
using Com.Aspose.Diagram.Transformation;
using Aspose.Diagram.Transformation;

namespace Aspose.Diagram
{
	/// <summary>
	///Represents the mapper class of Protection object for .vsdx format.
	/// </summary>
	class ProtectionMapperVsdx : MapperBase
	{
		/// <summary>
		/// Lock cells are written straight into this Protection object, and the mapper has no other
		/// state.
		/// </summary>
		private Protection m_Protection;
		/// <summary>
		///Initializes a new instance of the <see cref="ProtectionMapperVsdx" /> class.
		/// </summary>
		public ProtectionMapperVsdx(Protection protection, XmlHelperBase xmlHelper) :base(protection.GetRootNode(), xmlHelper)
		{

			m_Protection = protection;
			FillKeyFunc();
		}

		/// <summary>
		/// Fills the key function.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Each lock element is routed to a handler with the same name plus a Load prefix, and
			// only these twenty names are handled.
			GetKeyFunc().Add("LockWidth", new SetKey[] { new SetKey(this, "LoadLockWidth") });
			// These registrations are keyed by element name, so each lock name is added only once.
			GetKeyFunc().Add("LockHeight", new SetKey[] { new SetKey(this, "LoadLockHeight") });
			GetKeyFunc().Add("LockMoveX", new SetKey[] { new SetKey(this, "LoadLockMoveX") });
			GetKeyFunc().Add("LockMoveY", new SetKey[] { new SetKey(this, "LoadLockMoveY") });
			GetKeyFunc().Add("LockAspect", new SetKey[] { new SetKey(this, "LoadLockAspect") });
			GetKeyFunc().Add("LockDelete", new SetKey[] { new SetKey(this, "LoadLockDelete") });
			GetKeyFunc().Add("LockBegin", new SetKey[] { new SetKey(this, "LoadLockBegin") });
			GetKeyFunc().Add("LockEnd", new SetKey[] { new SetKey(this, "LoadLockEnd") });
			GetKeyFunc().Add("LockRotate", new SetKey[] { new SetKey(this, "LoadLockRotate") });
			GetKeyFunc().Add("LockCrop", new SetKey[] { new SetKey(this, "LoadLockCrop") });
			GetKeyFunc().Add("LockVtxEdit", new SetKey[] { new SetKey(this, "LoadLockVtxEdit") });
			GetKeyFunc().Add("LockTextEdit", new SetKey[] { new SetKey(this, "LoadLockTextEdit") });
			GetKeyFunc().Add("LockFormat", new SetKey[] { new SetKey(this, "LoadLockFormat") });
			GetKeyFunc().Add("LockGroup", new SetKey[] { new SetKey(this, "LoadLockGroup") });
			GetKeyFunc().Add("LockCalcWH", new SetKey[] { new SetKey(this, "LoadLockCalcWH") });
			GetKeyFunc().Add("LockSelect", new SetKey[] { new SetKey(this, "LoadLockSelect") });
			GetKeyFunc().Add("LockCustProp", new SetKey[] { new SetKey(this, "LoadLockCustProp") });
			GetKeyFunc().Add("LockFromGroupFormat", new SetKey[] { new SetKey(this, "LoadLockFromGroupFormat") });
			GetKeyFunc().Add("LockThemeColors", new SetKey[] { new SetKey(this, "LoadLockThemeColors") });
			GetKeyFunc().Add("LockThemeEffects", new SetKey[] { new SetKey(this, "LoadLockThemeEffects") });
		} 

		/// <summary>
		/// Handles the LockWidth element.
		/// </summary>
		public void LoadLockWidth()
		{
			// Every lock handler only loads the cell of the same name through the shared Load
			// overload, with no conversion or checks.
			Load(m_Protection.LockWidth);
		}

		/// <summary>
		/// Handles the LockHeight element.
		/// </summary>
		public void LoadLockHeight()
		{
			Load(m_Protection.LockHeight);
		}

		/// <summary>
		/// Handles the LockMoveX element.
		/// </summary>
		public void LoadLockMoveX()
		{
			Load(m_Protection.LockMoveX);
		}

		/// <summary>
		/// Handles the LockMoveY element.
		/// </summary>
		public void LoadLockMoveY()
		{
			Load(m_Protection.LockMoveY);
		}

		/// <summary>
		/// Handles the LockAspect element.
		/// </summary>
		public void LoadLockAspect()
		{
			Load(m_Protection.LockAspect);
		}

		/// <summary>
		/// Handles the LockDelete element.
		/// </summary>
		public void LoadLockDelete()
		{
			Load(m_Protection.LockDelete);
		}

		/// <summary>
		/// Handles the LockBegin element.
		/// </summary>
		public void LoadLockBegin()
		{
			Load(m_Protection.LockBegin);
		}

		/// <summary>
		/// Handles the LockEnd element.
		/// </summary>
		public void LoadLockEnd()
		{
			Load(m_Protection.LockEnd);
		}

		/// <summary>
		/// Handles the LockRotate element.
		/// </summary>
		public void LoadLockRotate()
		{
			Load(m_Protection.LockRotate);
		}

		/// <summary>
		/// Handles the LockCrop element.
		/// </summary>
		public void LoadLockCrop()
		{
			Load(m_Protection.LockCrop);
		}

		/// <summary>
		/// Handles the LockVtxEdit element.
		/// </summary>
		public void LoadLockVtxEdit()
		{
			Load(m_Protection.LockVtxEdit);
		}

		/// <summary>
		/// Handles the LockTextEdit element.
		/// </summary>
		public void LoadLockTextEdit()
		{
			Load(m_Protection.LockTextEdit);
		}

		/// <summary>
		/// Handles the LockFormat element.
		/// </summary>
		public void LoadLockFormat()
		{
			Load(m_Protection.LockFormat);
		}

		/// <summary>
		/// Handles the LockGroup element.
		/// </summary>
		public void LoadLockGroup()
		{
			Load(m_Protection.LockGroup);
		}

		/// <summary>
		/// Handles the LockCalcWH element.
		/// </summary>
		public void LoadLockCalcWH()
		{
			Load(m_Protection.LockCalcWH);
		}

		/// <summary>
		/// Handles the LockSelect element.
		/// </summary>
		public void LoadLockSelect()
		{
			Load(m_Protection.LockSelect);
		}

		/// <summary>
		/// Handles the LockCustProp element.
		/// </summary>
		public void LoadLockCustProp()
		{
			Load(m_Protection.LockCustProp);
		}

		/// <summary>
		/// Handles the LockFromGroupFormat element.
		/// </summary>
		public void LoadLockFromGroupFormat()
		{
			// LockFromGroupFormat is a separate cell and is loaded independently of LockFormat.
			Load(m_Protection.LockFromGroupFormat);
		}

		/// <summary>
		/// Handles the LockThemeColors element.
		/// </summary>
		public void LoadLockThemeColors()
		{
			// The two theme locks are separate cells, so loading one does not change the other.
			Load(m_Protection.LockThemeColors);
		}

		/// <summary>
		/// Handles the LockThemeEffects element.
		/// </summary>
		public void LoadLockThemeEffects()
		{
			Load(m_Protection.LockThemeEffects);
		}
	}
}
