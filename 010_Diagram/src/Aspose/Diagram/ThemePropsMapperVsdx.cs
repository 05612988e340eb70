/*
 * Reads the theme property elements of a ThemeProps object from VSDX XML. The constructor hands
 * the object's node and the XmlHelper to BaseMapperVsdx, then FillKeyFunc pairs each element name,
 * qualified with the Visio namespace, with a Load method bound to this instance. Every Load method
 * passes one ThemeProps member to GetStringFromContent, so all handlers share m_ThemeProps as
 * their only target and the mapper keeps no other state.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// This class perform mapping for ThemeProps element.
	/// </summary>
	internal class ThemePropsMapperVsdx : BaseMapperVsdx
	{
		/// <summary>
		/// Target that every Load handler writes into; it is set once in the constructor and never
		/// replaced.
		/// </summary>
		private ThemeProps m_ThemeProps;

        public ThemePropsMapperVsdx(ThemeProps themeProps, XmlHelper xmlHelper)
			: base(themeProps.Node, xmlHelper)
		{
			m_ThemeProps = themeProps;
			// The handlers are created from instance methods, so each mapper's delegates write
			// into its own m_ThemeProps rather than another mapper's.
			FillKeyFunc();
		}
		
		/// <summary>
		/// Each key is the namespace prefix joined directly to the local element name with no
		/// separator, so the names here must match the XML element names exactly, including case.
		/// </summary>
		protected void FillKeyFunc()
		{
			KeyFunctions[Constants.cst_MsvsdNamespace + "ThemeIndex"] =  new MakeAction(LoadThemeIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ColorSchemeIndex"] =  new MakeAction(LoadColorSchemeIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ConnectorSchemeIndex"] =  new MakeAction(LoadConnectorSchemeIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "EffectSchemeIndex"] =  new MakeAction(LoadEffectSchemeIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "FontSchemeIndex"] =  new MakeAction(LoadFontSchemeIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleLineColor"] =  new MakeAction(LoadQuickStyleLineColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleFillColor"] =  new MakeAction(LoadQuickStyleFillColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleShadowColor"] =  new MakeAction(LoadQuickStyleShadowColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleFontColor"] =  new MakeAction(LoadQuickStyleFontColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleLineMatrix"] =  new MakeAction(LoadQuickStyleLineMatrix);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleFillMatrix"] =  new MakeAction(LoadQuickStyleFillMatrix);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleEffectsMatrix"] =  new MakeAction(LoadQuickStyleEffectsMatrix);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleFontMatrix"] =  new MakeAction(LoadQuickStyleFontMatrix);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleType"] =  new MakeAction(LoadQuickStyleType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "QuickStyleVariation"] =  new MakeAction(LoadQuickStyleVariation);
			KeyFunctions[Constants.cst_MsvsdNamespace + "VariationColorIndex"] =  new MakeAction(LoadVariationColorIndex);
			KeyFunctions[Constants.cst_MsvsdNamespace + "VariationStyleIndex"] =  new MakeAction(LoadVariationStyleIndex);
		}
		
		 /// <summary>
		 /// The member object itself is passed rather than a value being assigned from a return, so
		 /// the content is read into the ThemeProps member that already exists.
		 /// </summary>
		 public void LoadThemeIndex()
		{
			GetStringFromContent(m_ThemeProps.ThemeIndex);
		}
		
		 public void LoadColorSchemeIndex()
		{
			GetStringFromContent(m_ThemeProps.ColorSchemeIndex);
		}
		
		 public void LoadConnectorSchemeIndex()
		{
			GetStringFromContent(m_ThemeProps.ConnectorSchemeIndex);
		}
		
		 public void LoadEffectSchemeIndex()
		{
			GetStringFromContent(m_ThemeProps.EffectSchemeIndex);
		}
		
		 public void LoadFontSchemeIndex()
		{
			GetStringFromContent(m_ThemeProps.FontSchemeIndex);
		}
		
		 /// <summary>
		 /// The QuickStyle color and matrix handlers follow the same pattern; none of them converts
		 /// the content, so any interpretation of it is left to the member's own type.
		 /// </summary>
		 public void LoadQuickStyleLineColor()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleLineColor);
		}
		
		 public void LoadQuickStyleFillColor()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleFillColor);
		}
		
		 public void LoadQuickStyleShadowColor()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleShadowColor);
		}
		
		 public void LoadQuickStyleFontColor()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleFontColor);
		}
		
		 public void LoadQuickStyleLineMatrix()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleLineMatrix);
		}
		
		 public void LoadQuickStyleFillMatrix()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleFillMatrix);
		}
		
		 public void LoadQuickStyleEffectsMatrix()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleEffectsMatrix);
		}
		
		 public void LoadQuickStyleFontMatrix()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleFontMatrix);
		}
		
		 /// <summary>
		 /// Quick style type and variation are read as content like the indices above, with no enum
		 /// cast done in this mapper.
		 /// </summary>
		 public void LoadQuickStyleType()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleType);
		}
		
		 public void LoadQuickStyleVariation()
		{
			GetStringFromContent(m_ThemeProps.QuickStyleVariation);
		}
		
		 /// <summary>
		 /// Variation indices are read the same way as the scheme indices above, with no range
		 /// check in this mapper.
		 /// </summary>
		 public void LoadVariationColorIndex()
		{
			GetStringFromContent(m_ThemeProps.VariationColorIndex);
		}
		
		 public void LoadVariationStyleIndex()
		{
			GetStringFromContent(m_ThemeProps.VariationStyleIndex);
		}
	}
}
