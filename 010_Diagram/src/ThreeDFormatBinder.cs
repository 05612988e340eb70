/*
 * Maps 3D format property names to apply methods that copy values from a source onto a
 * ThreeDFormat. Bind(string) compares the name against string-table entries and runs the first
 * method that matches. Bind() registers the same names with MethodInvoker entries that target
 * methods named through the string table. Enumerated properties first pass their Ufe part to
 * ApplyFormulaError. They then read an integer from the source, with int.MinValue as the second
 * argument, and cast it to the enum type.
 */
using Aspose.Diagram;

internal sealed class ThreeDFormatBinder : ProcessorBase
{
	/// <summary>
	/// Every apply method writes to this target.
	/// </summary>
	private ThreeDFormat format;

	/// <summary>
	/// The base receives the value from aci.agas() and nm, and the format itself is kept for the
	/// apply methods.
	/// </summary>
	public ThreeDFormatBinder(Aspose.Diagram.ThreeDFormat aci, DisposableBase nm) : base(aci.agas(),nm)
	{
		this.format = aci;
	}

	public void Bind(string name)
	{
		// A null name returns at once; a name matching no entry passes every comparison and
		// changes nothing.
		if (name == null)
		{
			return;
		}
		// Comparisons run in order, and only the first matching branch runs for a given name.
		if (name == StringTable.GetString2(-231374881))
			this.ApplyBevelBottomHeight();
		else if (name == StringTable.GetString2(-231374962))
			this.ApplyBevelBottomType();
		else if (name == StringTable.GetString2(-231374937))
			this.ApplyBevelBottomWidth();
		else if (name == StringTable.GetString2(-231374956))
			this.ApplyBevelContourColor();
		else if (name == StringTable.GetString2(-231375236))
			this.ApplyBevelContourSize();
		else if (name == StringTable.GetString2(-231375285))
			this.ApplyBevelDepthColor();
		else if (name == StringTable.GetString2(-231375279))
			this.ApplyBevelDepthSize();
		else if (name == StringTable.GetString2(-231375298))
			this.ApplyBevelLightingAngle();
		else if (name == StringTable.GetString2(-231375353))
			this.ApplyBevelLightingType();
		else if (name == StringTable.GetString2(-231375121))
			this.ApplyBevelMaterialType();
		else if (name == StringTable.GetString2(-231375113))
			this.ApplyBevelTopHeight();
		else if (name == StringTable.GetString2(-231375173))
			this.ApplyBevelTopType();
		else if (name == StringTable.GetString2(-231375140))
			this.ApplyBevelTopWidth();
		else if (name == StringTable.GetString2(-231375226))
			this.ApplyDistanceFromGround();
		else if (name == StringTable.GetString2(-231375505))
			this.ApplyPerspective();
		else if (name == StringTable.GetString2(-231375192))
			this.ApplyRotationType();
		else if (name == StringTable.GetString2(-231375495))
			this.ApplyRotationXAngle();
		else if (name == StringTable.GetString2(-231375546))
			this.ApplyRotationYAngle();
		else if (name == StringTable.GetString2(-231375533))
			this.ApplyRotationZAngle();
	}

	protected void Bind()
	{
		// These keys are the same string-table entries tested in Bind(string), so a new property
		// has to be added in both places to work through either path.
		GetOptions().Register(StringTable.GetString2(-231374881), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283068)) });
		GetOptions().Register(StringTable.GetString2(-231374962), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283352)) });
		GetOptions().Register(StringTable.GetString2(-231374937), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283342)) });
		GetOptions().Register(StringTable.GetString2(-231374956), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283371)) });
		GetOptions().Register(StringTable.GetString2(-231375236), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283399)) });
		GetOptions().Register(StringTable.GetString2(-231375285), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283428)) });
		GetOptions().Register(StringTable.GetString2(-231375279), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283226)) });
		GetOptions().Register(StringTable.GetString2(-231375298), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283249)) });
		GetOptions().Register(StringTable.GetString2(-231375353), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283284)) });

		GetOptions().Register(StringTable.GetString2(-231375121), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283280)) });
		GetOptions().Register(StringTable.GetString2(-231375113), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283308)) });
		GetOptions().Register(StringTable.GetString2(-231375173), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283587)) });
		GetOptions().Register(StringTable.GetString2(-231375140), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283644)) });
		GetOptions().Register(StringTable.GetString2(-231375226), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283668)) });
		GetOptions().Register(StringTable.GetString2(-231375505), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283663)) });
		GetOptions().Register(StringTable.GetString2(-231375192), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283681)) });
		GetOptions().Register(StringTable.GetString2(-231375495), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283482)) });
		GetOptions().Register(StringTable.GetString2(-231375546), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283505)) });
		GetOptions().Register(StringTable.GetString2(-231375533), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231283504)) });
	}

	public void ApplyBevelBottomHeight()
	{
		// Size, height, width, angle and distance properties go through ApplyFormulaError alone.
		ApplyFormulaError(this.format.BevelBottomHeight);
	}

	public void ApplyBevelBottomType()
	{
		ApplyFormulaError(this.format.BevelBottomType.Ufe);
        // The formula part is applied before the enum value is set. The value is read with the
        // same string-table key that every enumerated property in this class uses.
        this.format.BevelBottomType.Value = (BevelTypeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyBevelBottomWidth()
	{
		ApplyFormulaError(this.format.BevelBottomWidth);
	}

	public void ApplyBevelContourColor()
	{
		// Colors go through ApplyValue instead of ApplyFormulaError.
		ApplyValue(this.format.BevelContourColor);
	}

	public void ApplyBevelContourSize()
	{
		ApplyFormulaError(this.format.BevelContourSize);
	}

	public void ApplyBevelDepthColor()
	{
		ApplyValue(this.format.BevelDepthColor);
	}

	public void ApplyBevelDepthSize()
	{
		ApplyFormulaError(this.format.BevelDepthSize);
	}

	public void ApplyBevelMaterialType()
	{
		ApplyFormulaError(this.format.BevelMaterialType.Ufe);
		// Same two steps as the other enumerated properties, cast to BevelMaterialTypeValue.
		this.format.BevelMaterialType.Value = (BevelMaterialTypeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyBevelLightingAngle()
	{
		ApplyFormulaError(this.format.BevelLightingAngle);
	}

	public void ApplyBevelLightingType()
	{
        ApplyFormulaError(this.format.BevelLightingType.Ufe);
		// Same two steps, cast to BevelLightingTypeValue.
		this.format.BevelLightingType.Value = (BevelLightingTypeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyBevelTopHeight()
	{
		ApplyFormulaError(this.format.BevelTopHeight);
	}

	public void ApplyBevelTopWidth()
	{
		ApplyFormulaError(this.format.BevelTopWidth);
	}

	public void ApplyBevelTopType()
	{
        ApplyFormulaError(this.format.BevelTopType.Ufe);
		// Top bevel type shares BevelTypeValue with the bottom bevel type.
		this.format.BevelTopType.Value = (BevelTypeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyDistanceFromGround()
	{
		ApplyFormulaError(this.format.DistanceFromGround);
	}

	public void ApplyPerspective()
	{
		// Perspective goes through ApplyValue, like the two colors.
		ApplyValue(this.format.Perspective);
	}

	public void ApplyRotationType()
	{
        ApplyFormulaError(this.format.RotationType.Ufe);
		// Same two steps, cast to RotationTypeValue.
		this.format.RotationType.Value = (RotationTypeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ApplyRotationXAngle()
	{
		ApplyFormulaError(this.format.RotationXAngle);
	}

	public void ApplyRotationYAngle()
	{
		ApplyFormulaError(this.format.RotationYAngle);
	}

	public void ApplyRotationZAngle()
	{
		ApplyFormulaError(this.format.RotationZAngle);
	}
}
