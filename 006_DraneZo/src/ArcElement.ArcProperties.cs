internal sealed partial class ArcElement : bgn
{
	/// <summary>
	/// Builds an arc with every property given, and passes initialize through to the base
	/// constructor.
	/// </summary>
	internal ArcElement(awr owner, System.Drawing.PointF position, System.Drawing.SizeF size, float angle, bool clockwise, fdt direction, bool initialize = true) : base(owner, initialize)
	{
		this.angle = 0.0f;
		this.position = position;
		this.size = size;
		this.angle = angle;
		this.clockwise = clockwise;
		this.direction = direction;
	}
	/// <summary>
	/// Leaves position, size, direction and clockwise at their defaults. Only angle is set, to
	/// zero.
	/// </summary>
	internal ArcElement(awr owner) : base(owner, true)
	{
		angle = 0.0f;
	}
	/// <summary>
	/// Reads the five arc attributes from the XML element before the base class reads its own. The
	/// angle defaults to 0 when the attribute is absent.
	/// </summary>
	internal override void __na6ff82a732567b071344b40b(System.Xml.XmlElement element) {
		position = aob.ahvk(element, ea.zqe(-2023216278), true);
		size = aob.ahvl(element, ea.zqe(-2022952378), true, null);
		angle = aob.ahve(element, ea.zqe(-2023011508), 0.0f, true);
		clockwise = aob.ahvi(element, ea.zqe(-2023011496), true);
		direction = aob.ahvj<fdt>(element, ea.zqe(-2023011477), true);
		base.__na6ff82a732567b071344b40b(element);
	}
	/// <summary>
	/// Hands this arc to the visitor's arc-specific callback. No child traversal happens here.
	/// </summary>
	internal override void __ndb769d2e34980f280b43e137(kgq visitor) {
		visitor.__ncf571c9c0d974dac16c76e33(this);
	}
	public System.Drawing.PointF GetPosition() {
		System.Drawing.PointF result = position;
		return result;
	}
	public void SetPosition(System.Drawing.PointF value) {
		position = value;
	}
	public System.Drawing.SizeF GetSize() {
		System.Drawing.SizeF result = size;
		return result;
	}
	public void SetSize(System.Drawing.SizeF value) {
		size = value;
	}
	public float GetAngle() {
		float result = angle;
		return result;
	}
	public void SetAngle(float value) {
		angle = value;
	}
	public bool IsClockwise() {
		bool result = clockwise;
		return result;
	}
	public void SetClockwise(bool value) {
		clockwise = value;
	}
	public fdt GetDirection() {
		fdt result = direction;
		return result;
	}
	public void SetDirection(fdt value) {
		direction = value;
	}

	/// <summary>
	/// Builds the arc's text as a sequence of tokens: prefix, width, height, angle, a token chosen
	/// by IsClockwise, a token chosen by whether direction is fdt.Clockwise, and then the position.
	/// When amdp() is true the position is written relative to previousPoint. For example, previous
	/// (10, 5) and position (15, 20) emit 5 and 15.
	/// </summary>
	internal override string __n356665b307cfbb308135e335(string prefix, ref System.Drawing.PointF previousPoint) {
		string[] parts = {
			prefix,
			hgs.bsvt(GetSize().Width),
			ea.zqe(-2022936626),
			hgs.bsvt(GetSize().Height),
			ea.zqe(-2022936075),
			hgs.bsvt(GetAngle()),
			ea.zqe(-2022936075),
			IsClockwise() ? ea.zqe(-2022955479) : ea.zqe(-2022944522),
			ea.zqe(-2022936075),
			GetDirection() == fdt.Clockwise ? ea.zqe(-2022955479) : ea.zqe(-2022944522),
			ea.zqe(-2022936075),
			hgs.bsvt(GetPosition().X - (amdp() ? previousPoint.X : 0.0f)),
			ea.zqe(-2022936626),
			hgs.bsvt(GetPosition().Y - (amdp() ? previousPoint.Y : 0.0f))
		};
		string text = string.Concat(parts);
		// Stores the absolute position, not the emitted offset, so the next element measures from
		// this arc.
		previousPoint = GetPosition();
		string result = text;
		return result;
	}

	/// <summary>
	/// Copies the arc in deep mode with the same djhj owner through the base copy routine.
	/// </summary>
	public ArcElement Duplicate() {
		ArcElement result = (ArcElement)__na588140585b1465abf11b4b3(true, djhj);
		return result;
	}
	/// <summary>
	/// Calls djhr first, then builds a bare arc for the new owner and fills it through the field
	/// copy. The deep flag is not consulted here.
	/// </summary>
	internal override oew CreateCopy(bool deep, awr owner) {
		djhr();
		ArcElement copy = new ArcElement(owner);
		copy.__nc4744a3662b8f0d5277c7074(this);
		oew result = copy;
		return result;
	}
	/// <summary>
	/// Copies the five arc fields before letting the base class copy its own state.
	/// </summary>
	internal override void __nc4744a3662b8f0d5277c7074(oew other) {
		ArcElement source = (ArcElement)other;
		position = source.position;
		size = source.size;
		angle = source.angle;
		clockwise = source.clockwise;
		direction = source.direction;
		base.__nc4744a3662b8f0d5277c7074(source);
	}
}
