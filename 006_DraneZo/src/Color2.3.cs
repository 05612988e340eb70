///
/// Contains RGB color information
///
internal sealed class Color2 {

	private float red;

	private float green;

	private float blue;

	private ColorSpaceType colorSpace;

	private ColorPattern pattern;

	private bool isOverprint;

	///
	/// default constructor
	///
	public Color2() {
		Initialize();
	}

	///
	/// create an RGB instance from short values
	///
	public Color2(short r, short g, short b) {
		Initialize();
		// Each channel stays at its field default of 0 unless its argument lies strictly between
		// -1 and 256, so Color2(300, 10, -5) gives red 0, green 10 and blue 0.
		if(r > -1 && r < 256)
			red = r;
		if(g > -1 && g < 256)
			green = g;
		if(b > -1 && b < 256)
			blue = b;
	}

	///
	/// create an RGB instance from int values
	///
	public Color2(int r, int g, int b) {
		Initialize();
		if(r > -1 && r < 256)
			red = r;
		if(g > -1 && g < 256)
			green = g;
		if(b > -1 && b < 256)
			blue = b;
	}

	///
	/// create an RGB instance from float values
	///
	public Color2(float r, float g, float b) {
		Initialize();
		// For floats the same test admits fractions, so -0.5 and 255.9 are both kept as given.
		if(r > -1 && r < 256)
			red = r;
		if(g > -1 && g < 256)
			green = g;
		if(b > -1 && b < 256)
			blue = b;
	}

		private void Initialize()
		{
			// Only the color space is reset, to the enum's default value; channels, pattern and
			// overprint keep their field defaults.
			colorSpace = default(ColorSpaceType);
		}
	#region Properties

	///
	/// R
	///
	public float GetRed() {
		return red;
	} // get method
	
	/// <summary>
	/// The setters store any value, without the range check the constructors apply.
	/// </summary>
	public void SetRed(float value) {

		red = value;

	} // set method

	///
	/// G
	///
	public float GetGreen() {
		return green;
	} // get method
	
	public void SetGreen(float value) {

		green = value;

	} // set method

	///
	/// B
	///
	public float GetBlue() {
		return blue;
	} // get method
	
	public void SetBlue(float value) {

		blue = value;

	} // set method

	public ColorSpaceType GetColorSpace() {
		return colorSpace;
	}

	public void SetColorSpace(ColorSpaceType value) {
		colorSpace = value;
	}

	public ColorPattern GetPattern() {
		return pattern;
	}

	public void SetPattern(ColorPattern value) {
		pattern = value;
	}

	public bool GetIsOverprint() {
		return isOverprint;
	}

	public void SetIsOverprint(bool value) {
		isOverprint = value;
	}

	
	#endregion Properties

	public object Clone() {
		// The copy is built through the float constructor and then gets the color space and
		// overprint flag. A non-null pattern is replaced by the result of its
		// __n97f7dcc5aeca9ff15095ca00 call, and a null pattern stays null.
		Color2 copy = new Color2(red, green, blue);
		copy.SetColorSpace(colorSpace);
		copy.isOverprint = isOverprint;
		if(pattern != null)
			copy.SetPattern((ColorPattern)pattern.__n97f7dcc5aeca9ff15095ca00());
		
		return copy;
	}
	public override bool Equals(object obj) {
		Color2 other = obj as Color2;
		if(other == null)
			return false;
		// Colors in different spaces are never equal. In the Separation space only the pattern
		// references are compared, so channels and overprint are ignored. In every other space the
		// channels and overprint are compared and the pattern is ignored.
		if(colorSpace.Equals(other.GetColorSpace()))    {
			if(colorSpace.Equals(ColorSpaceType.Separation)) {
				if(pattern == other.GetPattern())
					return true;
			} else {
				if(red == other.GetRed() && green == other.GetGreen() && blue == other.GetBlue() && isOverprint == other.isOverprint)
					return true;
			}

		} 

		return false;        
	}
}
