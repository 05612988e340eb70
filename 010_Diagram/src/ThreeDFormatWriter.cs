///       <para>Exports <see cref="Aspose.Diagram.Shape"></see>'s 3-D elements.</para>
///      
internal sealed class ThreeDFormatWriter
{
	private Aspose.Diagram.ThreeDFormat format;

	private XmlStreamWriter writer;

	internal ThreeDFormatWriter(Aspose.Diagram.ThreeDFormat format, XmlStreamWriter writer)
	{
		this.format = format;
		this.writer = writer;
	}

	///       <para>Exports several elements about the shape's 3-D.</para>
	///      
	internal void WriteAll()
	{
		// Bevel lighting, bevel material and rotation type are left out when Undefined; the other
		// elements are always written.
		WriteBevelBottomHeight();
		WriteBevelBottomType();
		WriteBevelBottomWidth();
		WriteBevelContourColor();
		WriteBevelContourSize();
		WriteBevelDepthColor();
		WriteBevelDepthSize();
		WriteBevelLightingAngle();
		WriteBevelLightingType();
		WriteBevelMaterialType();
		WriteBevelTopHeight();
		WriteBevelTopWidth();
		WriteBevelTopType();
		WriteRotationType();
		WriteDistanceFromGround();
		WritePerspective();
		WriteRotationXAngle();
		WriteRotationYAngle();
		WriteRotationZAngle();
	}

	///       <para>Exports BevelBottomHeight element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelBottomHeight: Specifies the height of the corrugations along the underside of the shape's contour. </para>
	///      
	/// </remarks>
	internal void WriteBevelBottomHeight()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231374881), format.BevelBottomHeight);
	}

	///       <para>Exports BevelBottomWidth element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelBottomWidth: Specifies the width of the corrugations along the underside of the shape's contour. </para>
	///      
	/// </remarks>
	internal void WriteBevelBottomWidth()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231374937), format.BevelBottomWidth);
	}

	///       <para>Exports BevelBottomType element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelBottomType: Specifies the cross-sectional, outlined shape of the corrugations along the underside of the shape's contour (e.g., circular, rectangular, angled). </para>
	///      
	/// </remarks>
	internal void WriteBevelBottomType()
	{
		// The formula text and the numeric enum value are written together.
		writer.WriteFormulaElement(StringTable.GetString2(-231374962), format.BevelBottomType.Ufe, (int)format.BevelBottomType.Value);
	}

	///       <para>Exports BevelContourColor element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelContourColor: Specifies the color of the shape's contour. </para>
	///      
	/// </remarks>
	internal void WriteBevelContourColor()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231374956), format.BevelContourColor);
	}

	///       <para>Exports BevelContourSize element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelContourSize: Specifies the height or depth of the contour added (from 0 to 4 inches). </para>
	///      
	/// </remarks>
	internal void WriteBevelContourSize()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375236), format.BevelContourSize);
	}

	///       <para>Exports BevelDepthColor element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelDepthColor: Specifies the color of the corrugations. </para>
	///      
	/// </remarks>
	internal void WriteBevelDepthColor()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231375285), format.BevelDepthColor);
	}

	///       <para>Exports BevelDepthSize element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelDepthSize: Specifies the distance from the shape's contour to the bottom face of the shape (z-axis). </para>
	///      
	/// </remarks>
	internal void WriteBevelDepthSize()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375279), format.BevelDepthSize);
	}

	///       <para>Exports BevelLightingAngle element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelLightingAngle: Specifies the angle from which the perspective-scene lighting appears relative to the shape in its fixed position (3-D only). </para>
	///      
	/// </remarks>
	internal void WriteBevelLightingAngle()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375298), format.BevelLightingAngle);
	}

	///       <para>Exports BevelLightingType element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelLightingType: Specifies the primary lighting scheme applied (e.g., normal, bright, harsh, daylight, twolight). </para>
	///      
	/// </remarks>
	internal void WriteBevelLightingType()
	{
		// An Undefined lighting type produces no element at all rather than a placeholder value.
		if (format.BevelLightingType.Value != Aspose.Diagram.BevelLightingTypeValue.Undefined)
		{
			writer.WriteFormulaElement(StringTable.GetString2(-231375353), format.BevelLightingType.Ufe, (int)format.BevelLightingType.Value);
		}
	}

	///       <para>Exports BevelMaterialType element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelMaterialType: Specifies the material complement to the lighting scheme applied to the shape (e.g., metal, plastic, wireframe, matte, powder). </para>
	///      
	/// </remarks>
	internal void WriteBevelMaterialType()
	{
		if (format.BevelMaterialType.Value == Aspose.Diagram.BevelMaterialTypeValue.Undefined)
		{
			return;
		}
		writer.WriteFormulaElement(StringTable.GetString2(-231375121), format.BevelMaterialType.Ufe, (int)format.BevelMaterialType.Value);
	}

	///       <para>Exports BevelTopHeight element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelTopHeight: Specifies the height of the corrugations along the top of the shape's contour. </para>
	///      
	/// </remarks>
	internal void WriteBevelTopHeight()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375113), format.BevelTopHeight);
	}

	///       <para>Exports BevelTopWidth element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelTopWidth: Specifies the width of the corrugations along the top of the shape's contour. </para>
	///      
	/// </remarks>
	internal void WriteBevelTopWidth()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375140), format.BevelTopWidth);
	}

	///       <para>Exports RotationType element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>RotationType: Specifies the 3-D rotation preset to be applied to the shape. </para>
	///      
	/// </remarks>
	internal void WriteRotationType()
	{
		if (format.RotationType.Value == Aspose.Diagram.RotationTypeValue.Undefined)
		{
			return;
		}
		writer.WriteFormulaElement(StringTable.GetString2(-231375192), format.RotationType.Ufe, (int)format.RotationType.Value);
	}

	///       <para>Exports BevelTopType element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>BevelTopType: Specifies the cross-sectional, outlined shape of the corrugations along the top of the shape's contour (e.g., circular, rectangular, angled). </para>
	///      
	/// </remarks>
	internal void WriteBevelTopType()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231375173), format.BevelTopType.Ufe, (int)format.BevelTopType.Value);
	}

	///       <para>Exports DistanceFromGround element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>DistanceFromGround: Specifies the perspective which the 3-D scene is left from the object. </para>
	///      
	/// </remarks>
	internal void WriteDistanceFromGround()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375226), format.DistanceFromGround);
	}

	///       <para>Exports Perspective element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>Perspective: Specifies the location above a plane from which a 3-D scene is being viewed. </para>
	///      
	/// </remarks>
	internal void WritePerspective()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375505), format.Perspective);
	}

	///       <para>Exports RotationXAngle element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>RotationXAngle: Specifies the rotation about the x-axis of the shape in its fixed position. </para>
	///      
	/// </remarks>
	internal void WriteRotationXAngle()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375495), format.RotationXAngle);
	}

	///       <para>Exports RotationYAngle element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>RotationYAngle: Specifies the rotation about the y-axis of the shape in its fixed position. </para>
	///      
	/// </remarks>
	internal void WriteRotationYAngle()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375546), format.RotationYAngle);
	}

	///       <para>Exports RotationZAngle element of the 3-D.</para>
	///      
	/// <remarks>
	///       <para>RotationZAngle: Specifies the rotation about the z-axis of the shape in its fixed position. </para>
	///      
	/// </remarks>
	internal void WriteRotationZAngle()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231375533), format.RotationZAngle);
	}
}
