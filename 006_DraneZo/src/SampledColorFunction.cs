/*
 * Base for color functions whose ComputeColor is left to subclasses. It holds five array settings
 * with plain accessors. SampleFunction runs a program array on the execution context with one
 * numeric input and reads back a double, and Clamp bounds a value to a range.
 */
using System;
using System.Drawing;

internal abstract class SampledColorFunction : ColorSpace4
{
    protected ArrayNode inputBuffer;
    protected ArrayNode outputBuffer;
    protected ArrayNode domain;
    protected ArrayNode range;
    protected ArrayNode options;

    public abstract Color ComputeColor(double[] inputs, ColorTransform5 transform, ExecutionContext context);

    public ArrayNode GetInputBuffer()
    {
        SampledColorFunction local = this;
        return local.inputBuffer;
    }

    public void SetInputBuffer(ArrayNode value)
    {
        inputBuffer = value;
    }

    public ArrayNode GetOutputBuffer()
    {
        SampledColorFunction local = this;
        return local.outputBuffer;
    }

    public void SetOutputBuffer(ArrayNode value)
    {
        outputBuffer = value;
    }

    public ArrayNode GetDomain()
    {
        SampledColorFunction local = this;
        return local.domain;
    }

    public void SetDomain(ArrayNode value)
    {
        domain = value;
    }

    public ArrayNode GetRange()
    {
        SampledColorFunction local = this;
        return local.range;
    }

    public void SetRange(ArrayNode value)
    {
        range = value;
    }

    public ArrayNode GetOptions()
    {
        SampledColorFunction local = this;
        return local.options;
    }

    public void SetOptions(ArrayNode value)
    {
        options = value;
    }

    protected double SampleFunction(double input, ArrayNode program, ExecutionContext context)
    {
        // The array gets one slot more than the program so that a DefaultDescriptor2 can be placed
        // after the program's elements.
        var encoding = new ArrayNode(program.Count() + 1, context.__neca8efd5b52613aca6521353());
        encoding.Disable();

        for (int i = 0; i < program.Count(); ++i)
        {
            ProtocolMessage colorSpace = program.GetElement(i);
            ProtocolMessage encode = null;
            // Elements that are column layouts are added through CreateLayout(false), and all
            // other elements through CloneMessage.
            if (colorSpace is IColumnLayout)
                encode = ((IColumnLayout)colorSpace).CreateLayout(false);
            else
                encode = colorSpace.CloneMessage();

            encoding.SetElement(i, encode);
        }

        encoding.SetElement(program.Count(), new DefaultDescriptor2());

        var function = new NumericValue5(input);
        // The input is pushed onto the context before the array executes, and the result is then
        // read back from the context as a double.
        context.Append(function);
        context.ExecuteAction(encoding);

        var got = context.__n2dae3be5500a1ea40adef360().ToDouble();
        return got;
    }

    /// <summary>
    /// For example, (1.5, 0, 1) gives 1. If min is greater than max, the max check runs last and
    /// wins: (0.5, 1, 0) gives 0.
    /// </summary>
    protected double Clamp(double value, double min, double max)
    {
        if (value < min)
            value = min;
        if (value > max)
            value = max;
        return value;
    }
}
