/// <summary>
/// Groups an image, its CodecInfo and its EncoderParameters so the three can be passed around as
/// one value, with a plain getter and setter for each. Because this is a struct, a setter called on
/// a copy, such as one returned by a property, changes only that copy.
/// </summary>
internal struct ImageEncodingState {
	private System.Drawing.Image image;
	private CodecInfo codecInfo;
	private System.Drawing.Imaging.EncoderParameters encoderParameters;

	public System.Drawing.Image GetImage() {
		return this.image;
	}

	public void SetImage(System.Drawing.Image value) {
		this.image = value;
	}

	public CodecInfo GetCodecInfo() {
		return this.codecInfo;
	}

	public void SetCodecInfo(CodecInfo value) {
		this.codecInfo = value;
	}

	public System.Drawing.Imaging.EncoderParameters GetEncoderParameters() {
		return this.encoderParameters;
	}

	public void SetEncoderParameters(System.Drawing.Imaging.EncoderParameters value) {
		this.encoderParameters = value;
	}
}
