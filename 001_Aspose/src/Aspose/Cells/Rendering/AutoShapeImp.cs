/*
 * Holds one preset shape's geometry template: vertices, a segment code stream, a formula table,
 * default adjust values, text rectangles, template size and connection points. Any vertex or size
 * may be a formula reference instead of a literal. CalcValue evaluates a formula entry by index,
 * following references to other entries recursively. Through geometryRef it reports which size
 * references it used, so AutoShape can correct for the aspect ratio. Instances are read-only after
 * construction, but the static default arrays are shared by reference, so AutoShape clones defData
 * before overriding values.
 */
using System;
using System.Drawing ;

using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
  internal sealed class AutoShapeImp
  {    
    /// <summary>
    /// Fallback used when a template is built without text rectangles: a single rectangle.
    /// </summary>
    private static readonly Rect[] defaultTextRect = new Rect[] { new Rect(0, 0, 21600, 0x5460) };
    /// <summary>
    /// Shared default adjust arrays; a template holds them by reference, so writing into one would
    /// change every template using it, which is why AutoShape copies defData first.
    /// </summary>
    private static readonly int[] mso_sptDefault0 = new int[1];
    private static readonly int[] mso_sptDefault1400 = new int[] { 0x578 };
    private static readonly int[] mso_sptDefault1800 = new int[] { 0x708 };
    private static readonly int[] mso_sptDefault2500 = new int[] { 0x9c4 };
    private static readonly int[] mso_sptDefault2700 = new int[] { 0xa8c };
    private static readonly int[] mso_sptDefault3600 = new int[] { 0xe10 };
    private static readonly int[] mso_sptDefault3700 = new int[] { 0xe74 };
    private static readonly int[] mso_sptDefault5400 = new int[] { 0x1518 };
    private static readonly int[] mso_sptDefault8100 = new int[] { 0x1fa4 };
    private static readonly int[] mso_sptDefault10800 = new int[] { 0x2a30 };
    private static readonly int[] mso_sptDefault16200and5400 = new int[] { 0x3f48, 0x1518 };
    private static readonly int[] mso_sptArcDefault = new int[] { 0x10e0000, 0 };
    /// <summary>
    /// Four default connection points, used when a constructor receives null.
    /// </summary>
    private static readonly Point[] mso_sptStandardConnectionPoints = new Point[] { new Point(0x2a30, 0), new Point(0, 0x2a30), new Point(0x2a30, 0x5460), new Point(0x5460, 0x2a30) };
    /// <summary>
    /// The sign bit that AutoShape tests, together with the &lt; -1073741824 check, to spot
    /// formula-reference coordinates.
    /// </summary>
    internal const int marker = -2147483648;

    /// <summary>
    /// Vertices may hold formula references; elements is the code stream that NextSubshape decodes;
    /// calculationData is the table CalcValue indexes; width and height may also be formula
    /// references.
    /// </summary>
    public readonly Point[] vertices;
    public readonly UInt16[] elements;
    public readonly ShapeCalculationData[] calculationData;
    public readonly int[] defData;
    public readonly Rect[] textRects;
    public readonly int width;
    public readonly int height;
    public readonly Point[] connectionPoints;
    public readonly ConnectionDirection[] connectionDirections;

    /// <summary>
    /// Same as the full constructor but with no connection directions.
    /// </summary>
    internal AutoShapeImp( Point[] vertices, UInt16[] elements, ShapeCalculationData[] calculationData, int[] defData, Rect[] textRects, int width, int height, int xRef, int yRef, Point[] connectionPoints)
        : this(vertices, elements, calculationData, defData, textRects, width, height, xRef, yRef, connectionPoints, null)
    {
    }

    internal AutoShapeImp( Point[] vertices, UInt16[] elements, ShapeCalculationData[] calculationData, int[] defData, Rect[] textRects, int width, int height, int xRef, int yRef, Point[] connectionPoints, ConnectionDirection[] connectionDirections)
    {
        this.vertices = vertices;
        this.elements = elements;        
        this.calculationData = calculationData;
        this.defData = defData;
        // A null textRects falls back to the single default rectangle.
        if (textRects == null)
        {
            textRects = defaultTextRect;
        }
        this.textRects = textRects;
        this.width = width;
        this.height = height;
        // A null connectionPoints falls back to the standard four points.
        if (connectionPoints != null)
        {
            this.connectionPoints = connectionPoints;
        }
        else
        {
            this.connectionPoints = mso_sptStandardConnectionPoints;
        }
        this.connectionDirections = connectionDirections;
    }

    internal static AutoShapeImp GetShape( AutoShapeType2003 type)
    {
        return null;
    }

    /// <summary>
    /// Each entry has flags and three operands. Flag bit 0x2000 shifted left by k marks operand k
    /// as a reference instead of a literal, and the low 8 bits of the flags pick the operation.
    /// Nested references share geometryRef, so bits collect across the whole chain.
    /// </summary>
    internal float CalcValue(short index, int[] adjustValues, ref byte geometryRef)
    {
        if (calculationData == null)
        {
            throw new CellsException(ExceptionType.InvalidData, "Autoshape haven't calculation data");
        }
        int num1 = calculationData[index].flags;
        int[] numArray1 = new int[] { calculationData[index].data1, calculationData[index].data2, calculationData[index].data3 };
        double[] numArray2 = new double[] { calculationData[index].data1, calculationData[index].data2, calculationData[index].data3 };
        for (int num2 = 0; num2 < 3; num2++)
        {
            if ((num1 & (((int) 0x2000) << num2)) != 0)
            {
                // Bit 1024 points to another formula entry, whose index is the low 8 bits,
                // evaluated recursively.
                if ((numArray1[num2] & 1024) != 0)
                {
                    numArray2[num2] = this.CalcValue((short) (numArray1[num2] & 255), adjustValues, ref geometryRef);
                }
                else
                {
                    switch (numArray1[num2])
                    {
                        // Codes 320 to 323 supply 0, 0, the width and the height, each setting a
                        // geometryRef bit (1, 4, 2, 8) that drives the aspect correction in
                        // AutoShape.CalcValue.
                        case 320:
                            numArray2[num2] = 0.0;
                            geometryRef = (byte)(geometryRef | 1);
                            break;

                        case 321:
                            numArray2[num2] = 0.0;
                            geometryRef = (byte)(geometryRef | 4);
                            break;

                        case 322:
                            numArray2[num2] = width;
                            geometryRef = (byte)(geometryRef | 2);
                            break;

                        case 323:
                            numArray2[num2] = height;
                            geometryRef = (byte)(geometryRef | 8);
                            break;

                        // 327 reads adjustValues[0], up to 336 for adjustValues[9]. An index past
                        // the array keeps the literal operand already stored and only logs when
                        // debugging is on.
                        case 327:
                        case 328:
                        case 329:
                        case 330:
                        case 331:
                        case 332:
                        case 333:
                        case 334:
                        case 335:
                        case 336:                            
                            try
                            {
                                numArray2[num2] = adjustValues[numArray1[num2] - 327];
                            }
                            catch (IndexOutOfRangeException)
                            {
                                if (Aspose.Cells.Internal.Porting.PalDebugUtil.DebugEnabled())
                                    Aspose.Cells.Internal.Porting.PalDebugUtil.Debug("IndexOutOfRangeException in AutoShap.Adjust");
                            }
                            break;

                        // Any other reference code evaluates to 0.
                        default:
                            numArray2[num2] = 0.0;
                            break;
                    }
                }
            }
        }
        // Applies the operation to operands a, b and c. For example, 0 is a+b-c, so (100,30,10)
        // gives 120. 1 is a*b/c with zero factors skipped, so (10,0,2) gives 5. 2 averages a and
        // b, 4 caps a at b, 5 raises a to b, and 6 gives b when a > 0 and c otherwise.
        switch (num1 & 255)
        {
            case 0:
                numArray2[0] += numArray2[1] - numArray2[2];
                break;

            case 1:
                if (numArray2[1] != 0.0)
                {
                    numArray2[0] *= numArray2[1];
                }
                if (numArray2[2] != 0.0)
                {
                    numArray2[0] /= numArray2[2];
                }
                break;

            case 2:
                numArray2[0] = (numArray2[0] + numArray2[1])/2.0;
                break;

            case 3:
                numArray2[0] = Math.Abs(numArray2[0]);
                break;

            case 4:
                if (numArray2[0] > numArray2[1])
                {
                    numArray2[0] = numArray2[1];
                }
                break;

            case 5:
                if (numArray2[0] < numArray2[1])
                {
                    numArray2[0] = numArray2[1];
                }
                break;

            case 6:
                if (numArray2[0] > 0.0)
                {
                    numArray2[0] = numArray2[1];
                }
                else
                {
                    numArray2[0] = numArray2[2];
                }
                break;

            case 7:
                numArray2[0] = Math.Sqrt(((numArray2[0]*numArray2[0]) + (numArray2[1]*numArray2[1])) + (numArray2[2]*numArray2[2]));
                break;

            // Angles here are degrees times 65536. Op 8 returns atan2(b, a) in that form; ops 9
            // and 10 read b that way, so b = 90*65536 gives a*sin = a.
            case 8:
                numArray2[0] = MathUtil.RadiansToDegrees(Math.Atan2(numArray2[1], numArray2[0]))*65536.0;
                break;

            case 9:
                numArray2[0] *= Math.Sin((MathUtil.DegreesToRadians(numArray2[1])/65536.0));
                break;

            case 10:
                numArray2[0] *= Math.Cos((MathUtil.DegreesToRadians(numArray2[1])/65536.0));
                break;

            // Ops 11 and 12 scale a by the cosine or the sine of the direction of the vector (b,
            // c).
            case 11:
                numArray2[0] *= Math.Cos(Math.Atan2(numArray2[2], numArray2[1]));
                break;

            case 12:
                numArray2[0] *= Math.Sin(Math.Atan2(numArray2[2], numArray2[1]));
                break;

            case 13:
                numArray2[0] = Math.Sqrt(numArray2[0]);
                break;

            case 14:
                numArray2[0] += (numArray2[1] - numArray2[2])*65536.0;
                break;

            // Gives c*sqrt(1-(a/b)^2); when b is 0, a is returned unchanged.
            case 15:
                if (numArray2[1] != 0.0)
                {
                    numArray2[0] /= numArray2[1];
                    numArray2[0] = numArray2[2]*Math.Sqrt(1.0 - (numArray2[0]*numArray2[0]));
                }
                break;

            // b is passed straight to Math.Tan, so it is taken as radians.
            case 16:
                numArray2[0] *= Math.Tan(numArray2[1]);
                break;

            // When c is 0, the result is the hypotenuse of a and b; otherwise it is sqrt(c^2 -
            // a^2), with b standing in for a when a is 0.
            case 128:
                if (numArray2[2] == 0.0)
                {
                    numArray2[0] = Math.Sqrt((numArray2[0]*numArray2[0]) + (numArray2[1]*numArray2[1]));
                }
                else
                {
                    if (numArray2[0] == 0.0)
                    {
                        numArray2[0] = numArray2[1];
                    }
                    numArray2[0] = Math.Sqrt((numArray2[2]*numArray2[2]) - (numArray2[0]*numArray2[0]));
                }
                break;

            // Ops 129 and 130 rotate (a, b) about (10800,10800) by c scaled by the constant; 129
            // returns the new X and 130 the new Y.
            case 129:
                numArray2[2] *= 0.0017453292519943296;
                numArray2[0] = 10800.0 + (Math.Cos(numArray2[2])*(numArray2[0] - 10800.0)) + (Math.Sin(numArray2[2])*(numArray2[1] - 10800.0));
                break;

            case 130:
                numArray2[2] *= 0.0017453292519943296;
                numArray2[0] = 10800.0 - (Math.Sin(numArray2[2])*(numArray2[0] - 10800.0)) + (Math.Cos(numArray2[2])*(numArray2[1] - 10800.0));
                break;

        }
        // Operation codes not listed leave the first operand unchanged; the double is narrowed to
        // float here.
        return (float) numArray2[0];
    }

  }
}
