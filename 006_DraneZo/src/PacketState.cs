/// <summary>
/// Mutable holder built on ChunkWriter from a MarkerKind, carrying three short settings and eleven
/// byte-array fields through plain getter and setter pairs. The threshold starts at 2048 and the
/// other two shorts start at 0. Every byte array starts null and stays null until its setter is
/// called. Setters keep the array reference they receive and getters return that same reference.
/// Changes made to an array after setting it, or to one returned by a getter, are therefore seen by
/// this object. No setter checks its argument, so null, empty or negative values are kept as given.
/// </summary>
internal sealed class PacketState : ChunkWriter
{
    private short _threshold = 2048;
    private short _mode;
    private short _level;
    private byte[] _header;
    private byte[] _payload;
    private byte[] _footer;
    private byte[] _nonce;
    private byte[] _salt;
    private byte[] _iv;
    private byte[] _key;
    private byte[] _signature;
    private byte[] _digest;
    private byte[] _extraData;
    private byte[] _trailer;

    public PacketState(MarkerKind asset)
        : base(asset)
    {
    }

    public short GetThreshold() {
        return _threshold; 
    }

    public void SetThreshold(short value) {
        _threshold = value; 
    }

    public short GetMode() {
        return _mode; 
    }

    public void SetMode(short value) {
        _mode = value; 
    }

    public short GetLevel() {
        return _level; 
    }

    public void SetLevel(short value) {
        _level = value; 
    }

    public byte[] GetHeader() {
        return _header; 
    }

    public void SetHeader(byte[] value) {
        _header = value; 
    }

    public byte[] GetPayload() {
        return _payload; 
    }

    public void SetPayload(byte[] value) {
        _payload = value; 
    }

    public byte[] GetFooter() {
        return _footer; 
    }

    public void SetFooter(byte[] value) {
        _footer = value; 
    }

    public byte[] GetNonce() {
        return _nonce; 
    }

    public void SetNonce(byte[] value) {
        _nonce = value; 
    }

    public byte[] GetSalt() {
        return _salt; 
    }

    public void SetSalt(byte[] value) {
        _salt = value; 
    }

    public byte[] GetIv() {
        return _iv; 
    }

    public void SetIv(byte[] value) {
        _iv = value; 
    }

    public byte[] GetKey() {
        return _key; 
    }

    public void SetKey(byte[] value) {
        _key = value; 
    }

    public byte[] GetSignature() {
        return _signature; 
    }

    public void SetSignature(byte[] value) {
        _signature = value; 
    }

    public byte[] GetDigest() {
        return _digest; 
    }

    public void SetDigest(byte[] value) {
        _digest = value; 
    }

    public byte[] GetExtraData() {
        return _extraData; 
    }

    public void SetExtraData(byte[] value) {
        _extraData = value; 
    }

    public byte[] GetTrailer() {
        return _trailer; 
    }

    public void SetTrailer(byte[] value) {
        _trailer = value; 
    }
}
