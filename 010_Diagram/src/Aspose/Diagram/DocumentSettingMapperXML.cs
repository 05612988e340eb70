/*
 * Maps DocumentSettings to and from XML. FillKeyFunc pairs each child element name with a loader
 * and a saver, while ReadAttributes and SaveAttributes handle five values stored as attributes on
 * the settings element itself. Glue and snap settings travel as integers cast to and from their
 * enum types. Snap angles are written as a SnapAngles wrapper holding sa children, and
 * LoadSnapAngle appends each one on load.
 */
namespace Aspose.Diagram
{

	class DocumentSettingMapperXML : XMLDataMapper
	{
		/// <summary>
		/// The settings object that every loader fills and every saver reads.
		/// </summary>
		DocumentSettings m_ds;

		public DocumentSettingMapperXML(DocumentSettings ds, XmlHelper xmlHelper) : base(ds.GetCollection(), xmlHelper) 
		{
			m_ds = ds;
		}

		#region overrides
		protected override void FillKeyFunc()
		{
			GetKeyFunc().Add("GlueSettings", new Wrapper[] { new Wrapper(this, "LoadGlueSettings"), new Wrapper(this, "SaveGlueSettings") });
			GetKeyFunc().Add("SnapSettings", new Wrapper[] { new Wrapper(this, "LoadSnapSettings"), new Wrapper(this, "SaveSnapSettings") });
			GetKeyFunc().Add("SnapExtensions", new Wrapper[] { new Wrapper(this, "LoadSnapExtensions"), new Wrapper(this, "SaveSnapExtensions") });
			GetKeyFunc().Add("SnapAngles", new Wrapper[] { new Wrapper(this, "LoadSnapAngles"), new Wrapper(this, "SaveSnapAngles") });
			// sa has a loader only, because SaveSnapAngles writes the sa children itself through
			// SaveSnapAngle.
			GetKeyFunc().Add("sa", new Wrapper[] { new Wrapper(this, "LoadSnapAngle") });
			GetKeyFunc().Add("DynamicGridEnabled", new Wrapper[] { new Wrapper(this, "LoadDynamicGridEnabled"), new Wrapper(this, "SaveDynamicGridEnabled") });
			GetKeyFunc().Add("ProtectStyles", new Wrapper[] { new Wrapper(this, "LoadProtectStyles"), new Wrapper(this, "SaveProtectStyles") });
			GetKeyFunc().Add("ProtectShapes", new Wrapper[] { new Wrapper(this, "LoadProtectShapes"), new Wrapper(this, "SaveProtectShapes") });
			GetKeyFunc().Add("ProtectMasters", new Wrapper[] { new Wrapper(this, "LoadProtectMasters"), new Wrapper(this, "SaveProtectMasters") });
			GetKeyFunc().Add("ProtectBkgnds", new Wrapper[] { new Wrapper(this, "LoadProtectBkgnds"), new Wrapper(this, "SaveProtectBkgnds") });
			GetKeyFunc().Add("CustomMenusFile", new Wrapper[] { new Wrapper(this, "LoadCustomMenusFile"), new Wrapper(this, "SaveCustomMenusFile") });
			GetKeyFunc().Add("CustomToolbarsFile", new Wrapper[] { new Wrapper(this, "LoadCustomToolbarsFile"), new Wrapper(this, "SaveCustomToolbarsFile") });
			GetKeyFunc().Add("AttachedToolbars", new Wrapper[] { new Wrapper(this, "LoadAttachedToolbars"), new Wrapper(this, "SaveAttachedToolbars") });
		}

		protected override void ReadAttributes()
		{
			// Each attribute passes the current value as its default, so the setting can fall back
			// to what it already holds.
			m_ds.TopPage = GetReader().GetValueDefault("TopPage", m_ds.TopPage);
			m_ds.DefaultTextStyle = GetReader().GetValueDefault("DefaultTextStyle", m_ds.DefaultTextStyle);
			m_ds.DefaultLineStyle = GetReader().GetValueDefault("DefaultLineStyle", m_ds.DefaultLineStyle);
			m_ds.DefaultFillStyle = GetReader().GetValueDefault("DefaultFillStyle", m_ds.DefaultFillStyle);
			m_ds.DefaultGuideStyle = GetReader().GetValueDefault("DefaultGuideStyle", m_ds.DefaultGuideStyle);
		}

		/// <summary>
		/// Writes the same five attribute names that ReadAttributes reads; the two lists must match
		/// for values to round-trip.
		/// </summary>
		protected override void SaveAttributes()
		{
			GetWriter().AddAttribute("TopPage", m_ds.TopPage);
			GetWriter().AddAttribute("DefaultTextStyle", m_ds.DefaultTextStyle);
			GetWriter().AddAttribute("DefaultLineStyle", m_ds.DefaultLineStyle);
			GetWriter().AddAttribute("DefaultFillStyle", m_ds.DefaultFillStyle);
			GetWriter().AddAttribute("DefaultGuideStyle", m_ds.DefaultGuideStyle);
		}
		#endregion
		#region load
		/// <summary>
		/// The element text is an integer cast directly to the enum, so combined or unlisted values
		/// pass through unchecked; SaveGlueSettings casts back to int.
		/// </summary>
		public void LoadGlueSettings() { m_ds.GlueSettings = (GlueSettings)GetReader().GetElementTextInt(); }
		public void LoadSnapSettings() { m_ds.SnapSettings = (SnapSettings)GetReader().GetElementTextInt(); }
		public void LoadSnapExtensions() { m_ds.SnapExtensions = (SnapExtensions)GetReader().GetElementTextInt(); }
		/// <summary>
		/// Does nothing itself; the angles come from the sa children handled by LoadSnapAngle.
		/// </summary>
		public void LoadSnapAngles() { }

		public void LoadSnapAngle()
		{
			// Each sa element appends to SnapAngles in file order; nothing here clears the list
			// first.
			double angle = GetReader().GetElementTextDouble();
			m_ds.SnapAngles.Add(angle);
		}
		public void LoadDynamicGridEnabled() { m_ds.DynamicGridEnabled = GetReader().GetElementTextBool(); }
		public void LoadProtectStyles() { m_ds.ProtectStyles = GetReader().GetElementTextBool(); }
		public void LoadProtectShapes() { m_ds.ProtectShapes = GetReader().GetElementTextBool(); }
		public void LoadProtectMasters() { m_ds.ProtectMasters = GetReader().GetElementTextBool(); }
		public void LoadProtectBkgnds() { m_ds.ProtectBkgnds = GetReader().GetElementTextBool(); }
		public void LoadCustomMenusFile() { m_ds.CustomMenusFile = GetReader().GetElementTextString(); }
		public void LoadCustomToolbarsFile() { m_ds.CustomToolbarsFile = GetReader().GetElementTextString(); }
		public void LoadAttachedToolbars() { m_ds.AttachedToolbars = GetReader().GetBytesFromNode(); }
		#endregion
		#region save
		public void SaveGlueSettings(string element) { GetWriter().AddElementWithText(element, (int)m_ds.GlueSettings); }
		public void SaveSnapSettings(string element) { GetWriter().AddElementWithText(element, (int)m_ds.SnapSettings); }
		public void SaveSnapExtensions(string element) { GetWriter().AddElementWithText(element, (int)m_ds.SnapExtensions); }
		public void SaveSnapAngles(string element) 
		{
			// A collection that reports IsDefault writes nothing; otherwise the wrapper element is
			// always named SnapAngles, matching its key.
			if (!m_ds.SnapAngles.IsDefault)
			{
				GetWriter().AddElement("SnapAngles");
				SaveSnapAngle("sa");
				GetWriter().AddEndElement();
			}
		}
		public void SaveSnapAngle(string element) 
		{
			foreach (double angle in m_ds.SnapAngles)
			{
				// Writes one sa element per angle, in collection order.
				GetWriter().AddElementWithText(element, angle);
			}
		}
		public void SaveDynamicGridEnabled(string element) { GetWriter().AddElementWithText(element, m_ds.DynamicGridEnabled); }
		public void SaveProtectStyles(string element) { GetWriter().AddElementWithText(element, m_ds.ProtectStyles); }
		public void SaveProtectShapes(string element) { GetWriter().AddElementWithText(element, m_ds.ProtectShapes); }
		public void SaveProtectMasters(string element) { GetWriter().AddElementWithText(element, m_ds.ProtectMasters); }
		public void SaveProtectBkgnds(string element) { GetWriter().AddElementWithText(element, m_ds.ProtectBkgnds); }
		public void SaveCustomMenusFile(string element) { GetWriter().AddElementWithText(element, m_ds.CustomMenusFile); }
		public void SaveCustomToolbarsFile(string element) { GetWriter().AddElementWithText(element, m_ds.CustomToolbarsFile); }
		/// <summary>
		/// The toolbar bytes are written as base64 text, and LoadAttachedToolbars reads them back
		/// with GetBytesFromNode.
		/// </summary>
		public void SaveAttachedToolbars(string element) {
			byte[] bytes = m_ds.AttachedToolbars;
			GetWriter().AddElementWithBase64(element, bytes); 
		}
		#endregion
	}
}
