/// <summary>
/// An Attribute3 carrying an AttrName and four independent bytes, each with its own getter and
/// setter.
/// </summary>
internal sealed class NamedByteAttribute : Attribute3 {
    private byte firstByte;
    private byte secondByte;
    private byte thirdByte;
    private byte fourthByte;
    /// <summary>
    /// format goes to the base constructor; the name is kept in the inherited gfnd field.
    /// </summary>
    public NamedByteAttribute(SampleFormat format, Aspose.Pcl.Creader.Attr.AttrName name, byte first, byte second, byte third, byte fourth) : base(format) {
        gfnd = name;
        firstByte = first;
        secondByte = second;
        thirdByte = third;
        fourthByte = fourth;
    }
    public byte GetFirstByte() {
        return firstByte;
    }
    public void SetFirstByte(byte value) {
        firstByte = value;
    }
    public byte GetSecondByte() {
        return secondByte;
    }
    public void SetSecondByte(byte value) {
        secondByte = value;
    }
    public byte GetThirdByte() {
        return thirdByte;
    }
    public void SetThirdByte(byte value) {
        thirdByte = value;
    }
    public byte GetFourthByte() {
        return fourthByte;
    }
    public void SetFourthByte(byte value) {
        fourthByte = value;
    }
}
