/*
 * Reads the 3-D formatting elements of a ThreeDFormat object, such as bevels, lighting, rotation,
 * perspective and distance from ground, from VSDX XML. FillKeyFunc links each namespace-qualified
 * element name to a Load method bound to this instance. Most handlers pass one ThreeDFormat member
 * to GetStringFromContent. The bevel bottom type, top type, material, lighting type and rotation
 * type handlers also read the V attribute as an integer and cast it to that member's enum Value.
 * All handlers write into the single m_ThreeDFormat set in the constructor.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// This class perform mapping for ThreeDFormat element.
	/// </summary>
	internal class ThreeDFormatMapperVsdx : BaseMapperVsdx
	{
		/// <summary>
		/// Object being filled; every handler registered below writes into it.
		/// </summary>
		private ThreeDFormat m_ThreeDFormat;
        
        public ThreeDFormatMapperVsdx(ThreeDFormat threeDFormat, XmlHelper xmlHelper)
			: base(threeDFormat.Node, xmlHelper)
		{
			m_ThreeDFormat = threeDFormat;
			FillKeyFunc();
		}
		
		/// <summary>
		/// Keys are the namespace prefix followed directly by the element's local name, so they
		/// must match the XML element names exactly.
		/// </summary>
		protected void FillKeyFunc()
		{
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelBottomHeight"] =  new MakeAction(LoadBevelBottomHeight);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelBottomType"] =  new MakeAction(LoadBevelBottomType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelBottomWidth"] =  new MakeAction(LoadBevelBottomWidth);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelContourColor"] =  new MakeAction(LoadBevelContourColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelContourSize"] =  new MakeAction(LoadBevelContourSize);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelDepthColor"] =  new MakeAction(LoadBevelDepthColor);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelDepthSize"] =  new MakeAction(LoadBevelDepthSize);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelMaterialType"] =  new MakeAction(LoadBevelMaterialType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelLightingAngle"] =  new MakeAction(LoadBevelLightingAngle);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelLightingType"] =  new MakeAction(LoadBevelLightingType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelTopHeight"] =  new MakeAction(LoadBevelTopHeight);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelTopWidth"] =  new MakeAction(LoadBevelTopWidth);
			KeyFunctions[Constants.cst_MsvsdNamespace + "BevelTopType"] =  new MakeAction(LoadBevelTopType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "DistanceFromGround"] =  new MakeAction(LoadDistanceFromGround);
			KeyFunctions[Constants.cst_MsvsdNamespace + "Perspective"] =  new MakeAction(LoadPerspective);
			KeyFunctions[Constants.cst_MsvsdNamespace + "RotationType"] =  new MakeAction(LoadRotationType);
			KeyFunctions[Constants.cst_MsvsdNamespace + "RotationXAngle"] =  new MakeAction(LoadRotationXAngle);
			KeyFunctions[Constants.cst_MsvsdNamespace + "RotationYAngle"] =  new MakeAction(LoadRotationYAngle);
			KeyFunctions[Constants.cst_MsvsdNamespace + "RotationZAngle"] =  new MakeAction(LoadRotationZAngle);
		}
		
		 /// <summary>
		 /// Plain content read; the heights, widths, sizes, colors and angles take no V attribute
		 /// in this mapper.
		 /// </summary>
		 public void LoadBevelBottomHeight()
		{
			GetStringFromContent(m_ThreeDFormat.BevelBottomHeight);
		}
		
		 /// <summary>
		 /// Two-part read: the element content goes to the member's Ufe part first, then the V
		 /// attribute becomes the enum Value. When V is absent, the int.MinValue fallback is cast
		 /// as it is, so Value then holds that number.
		 /// </summary>
		 public void LoadBevelBottomType()
		{
			GetStringFromContent(m_ThreeDFormat.BevelBottomType.Ufe);
			m_ThreeDFormat.BevelBottomType.Value = (BevelTypeValue)m_XmlHelper.GetIntAttribute(Constants.cst_V, int.MinValue);
		}
		
		 public void LoadBevelBottomWidth()
		{
			GetStringFromContent(m_ThreeDFormat.BevelBottomWidth);
		}
		
		 public void LoadBevelContourColor()
		{
			GetStringFromContent(m_ThreeDFormat.BevelContourColor);
		}
		
		 public void LoadBevelContourSize()
		{
			GetStringFromContent(m_ThreeDFormat.BevelContourSize);
		}
		
		 public void LoadBevelDepthColor()
		{
			GetStringFromContent(m_ThreeDFormat.BevelDepthColor);
		}
		
		 public void LoadBevelDepthSize()
		{
			GetStringFromContent(m_ThreeDFormat.BevelDepthSize);
		}
		
		 /// <summary>
		 /// Same Ufe-then-V read as LoadBevelBottomType, with the integer cast to
		 /// BevelMaterialTypeValue.
		 /// </summary>
		 public void LoadBevelMaterialType()
		{
			GetStringFromContent(m_ThreeDFormat.BevelMaterialType.Ufe);
			m_ThreeDFormat.BevelMaterialType.Value = (BevelMaterialTypeValue)m_XmlHelper.GetIntAttribute(Constants.cst_V, int.MinValue);
		}
		
		 public void LoadBevelLightingAngle()
		{
			GetStringFromContent(m_ThreeDFormat.BevelLightingAngle);
		}
		
		 /// <summary>
		 /// Same two-part read, with the integer cast to BevelLightingTypeValue; the lighting angle
		 /// is handled separately as plain content.
		 /// </summary>
		 public void LoadBevelLightingType()
		{
			GetStringFromContent(m_ThreeDFormat.BevelLightingType.Ufe);
			m_ThreeDFormat.BevelLightingType.Value = (BevelLightingTypeValue)m_XmlHelper.GetIntAttribute(Constants.cst_V, int.MinValue);
		}
		
		 public void LoadBevelTopHeight()
		{
			GetStringFromContent(m_ThreeDFormat.BevelTopHeight);
		}
		
		 public void LoadBevelTopWidth()
		{
			GetStringFromContent(m_ThreeDFormat.BevelTopWidth);
		}
		
		 /// <summary>
		 /// The top type is cast to BevelTypeValue, the same enum as the bottom type, so both bevel
		 /// sides share one set of values.
		 /// </summary>
		 public void LoadBevelTopType()
		{
			GetStringFromContent(m_ThreeDFormat.BevelTopType.Ufe);
			m_ThreeDFormat.BevelTopType.Value = (BevelTypeValue)m_XmlHelper.GetIntAttribute(Constants.cst_V, int.MinValue);
		}
		
		 /// <summary>
		 /// Distance from ground and perspective are plain content reads with no enum part.
		 /// </summary>
		 public void LoadDistanceFromGround()
		{
			GetStringFromContent(m_ThreeDFormat.DistanceFromGround);
		}
		
		 public void LoadPerspective()
		{
			GetStringFromContent(m_ThreeDFormat.Perspective);
		}
		
		 /// <summary>
		 /// Rotation type uses the same Ufe-then-V pattern, cast to RotationTypeValue; the three
		 /// axis angles below are plain content reads.
		 /// </summary>
		 public void LoadRotationType()
		{
			GetStringFromContent(m_ThreeDFormat.RotationType.Ufe);
			m_ThreeDFormat.RotationType.Value = (RotationTypeValue)m_XmlHelper.GetIntAttribute(Constants.cst_V, int.MinValue);
		}
		
		 public void LoadRotationXAngle()
		{
			GetStringFromContent(m_ThreeDFormat.RotationXAngle);
		}
		
		 public void LoadRotationYAngle()
		{
			GetStringFromContent(m_ThreeDFormat.RotationYAngle);
		}
		
		 public void LoadRotationZAngle()
		{
			GetStringFromContent(m_ThreeDFormat.RotationZAngle);
		}
	}
}
