/// <summary>
/// Holds a ShapeContainer, an AffineMatrix6, an unsigned 16-bit flags value and up to two signed
/// values. The constructor stores both values when advance is nonzero, only width when advance is
/// zero and width is nonzero, and no array when both are zero. The getters return 0 for any value
/// not stored, so width 0 with advance 5 stores [0, 5] and both getters behave as expected.
/// </summary>
internal sealed class OperandInstruction
{
    private ShapeContainer _target;
    private AffineMatrix6 _context;
    private ushort _flags;
    private short[] _values;

    internal OperandInstruction(ShapeContainer font, AffineMatrix6 text, ushort glyphID, short width, short advance)
    {
        _target = font;
        _context = text;
        _flags = glyphID;
        if (advance != 0)
        {
            _values = new short[2];
            _values[0] = width;
            _values[1] = advance;
        }
        else if (width != 0)
        {
            _values = new short[1];
            _values[0] = width;
        }
    }

    public ShapeContainer GetTarget() {
        return _target; 
    }

    public AffineMatrix6 GetContext() {
        return _context; 
    }

    internal ushort GetFlags() {
        return _flags; 
    }

    internal short GetFirstValue() {
        if (_values == null || _values.Length == 0)
        {
            return 0; 
        }

        return _values[0]; 
    }

    internal short GetSecondValue() {
        if (_values == null || _values.Length < 2)
        {
            return 0; 
        }

        return _values[1]; 
    }
}
