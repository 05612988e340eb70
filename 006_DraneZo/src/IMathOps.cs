/*
 * Pairs descriptive accessors (a crq descriptor, a ColorSpaceKind mode, a size, a source, a target
 * and a PdfObject parent) with arithmetic over arrays. Each operation has a double form and a byte
 * form. Blend, Interpolate and Convolve also take an int count. Multiply and Blend have a mixed
 * form that takes a double array and a byte array and returns bytes.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IMathOps
{
    crq GetDescriptor();

    ColorSpaceKind GetMode();

    int GetSize();

    ITextValue GetSource();

    IResourceContainer GetTarget();

    PdfObject GetParent();

    double[] Add(double[] left, double[] right);

    byte[] Add(byte[] left, byte[] right);

    double[] Subtract(double[] left, double[] right);

    byte[] Subtract(byte[] left, byte[] right);

    /// <summary>
    /// The mixed form takes a double array on the left and a byte array on the right, and returns
    /// bytes, not doubles.
    /// </summary>
    byte[] Multiply(double[] left, byte[] right);

    byte[] Multiply(byte[] left, byte[] right);

    byte[] Blend(byte[] left, byte[] right, int count);

    byte[] Blend(double[] left, byte[] right, int count);

    double[] Interpolate(double[] left, double[] right, int count);

    byte[] Interpolate(byte[] left, byte[] right, int count);

    double[] Convolve(double[] left, double[] right, int count);

    byte[] Convolve(byte[] left, byte[] right, int count);
}
