/*
 * Turns queued numbers into a list of SvgTransform objects. AddValue queues operands, and each
 * Add* method consumes the whole queue into one transform, appends it and clears the queue.
 * GetValue returns that same list.
 */
using System;
using System.Collections.Generic;

internal sealed class PathBuilder : ValueHolder25<List<SvgTransform>>
{
    public void AddValue(float p0)
    {
        _operands.Add(p0);
    }

    public void AddHorizontalLine()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        item.SetSkewY(_operands[0]);
        _elements.Add(item);
        _operands.Clear();
    }

    public void AddVerticalLine()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        item.SetSkewX(_operands[0]);
        _elements.Add(item);
        _operands.Clear();
    }

    public void AddCubicCurve()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        float num = _operands[0];
        // With one operand the rotation centre is (0, 0), so rotate(30) becomes SetRotate(30, 0,
        // 0); otherwise operands 1 and 2 give the centre.
        float y = (_operands.Count == 1) ? 0f : _operands[1];
        float y2 = (_operands.Count == 1) ? 0f : _operands[2];
        item.SetRotate(num, y, y2);
        _elements.Add(item);
        _operands.Clear();
    }

    public void AddQuadraticCurve()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        float x = _operands[0];
        // A lone operand scales both axes, so scale(2) becomes SetScale(2, 2).
        float y = (_operands.Count == 1) ? _operands[0] : _operands[1];
        item.SetScale(x, y);
        _elements.Add(item);
        _operands.Clear();
    }

    public void AddMatrixTransform()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        item.SetMatrix(new SvgMatrix(_operands[0], _operands[1], _operands[2], _operands[3], _operands[4], _operands[5]));
        _elements.Add(item);
        _operands.Clear();
    }

    public void AddMoveTo()
    {
        SvgTransform item = new SvgTransform(_graphicsFactory);
        float x = _operands[0];
        // A missing y defaults to 0, so translate(5) becomes SetTranslate(5, 0).
        float y = (_operands.Count == 1) ? 0f : _operands[1];
        item.SetTranslate(x, y);
        _elements.Add(item);
        _operands.Clear();
    }

    public void ScaleLastByPowerOfTen(long p0)
    {
        // Applies an exponent to the newest queued operand, so 1.5 with p0 = 2 becomes 150; with
        // an empty queue the index is out of range and this throws.
        _operands[_operands.Count - 1] *= (float)Math.Pow(10.0, p0);
    }

    public override List<SvgTransform> GetValue()
    {
        return _elements;
    }

    private IGraphicsFactory _graphicsFactory;
    readonly List<SvgTransform> _elements;
    readonly List<float> _operands;
}
