/*
 * Holds a 2D affine transform as six doubles A, B, C, D, TX, TY, the first two columns of a 3x3
 * matrix whose third column is fixed at 0, 0, 1. Points are treated as row vectors, so Transform
 * maps (x, y) to (A·x + C·y + TX, B·x + D·y + TY), and Scale does the same without the
 * translation. UnTransform and UnScale invert those maps through the determinant A·D − C·B, and
 * Multiply composes two transforms under the same convention. The array constructor, ToArray and
 * the indexer all use the order A, B, C, D, TX, TY.
 */
using Aspose.Font.Encoding;
using System;

namespace Aspose.Font
{
    /// <summary>
    /// Represents a 3x3 matrix that can be used to scale, rotate, shear, rotate,
    /// and translate points.
    /// </summary>
    public class TransformationMatrix : ICloneable
    {
        /// <summary>
        /// Backing fields for the six coefficients; nothing checks them, so any double, NaN
        /// included, can be stored.
        /// </summary>
        private double aValue;

        private double bValue;

        private double cValue;

        private double dValue;

        private double txValue;

        private double tyValue;

        /// <summary> Создание транформационной матрицы единичного преобразования. </summary>
        public TransformationMatrix()
        {
            // Identity transform: with A and D at 1 and the rest at 0, Transform returns its input
            // unchanged.
            A = 1.0;
            B = 0.0;
            C = 0.0;
            D = 1.0;
            TX = 0.0;
            TY = 0.0;
        }

        /// <summary> Создание транформационной матрицы по заданному массиву. </summary>
        public TransformationMatrix(double[] matrixArray)
        {
            // Only an array of exactly six values is accepted, read in the order A, B, C, D, TX,
            // TY; a null array fails earlier, on Length, with NullReferenceException.
            if (matrixArray.Length != 6)
            {
                throw new ArgumentException();
            }
            A = matrixArray[0];
            B = matrixArray[1];
            C = matrixArray[2];
            D = matrixArray[3];
            TX = matrixArray[4];
            TY = matrixArray[5];
        }

        /// <summary> Создание транформационной матрицы по заданным значениям. </summary>
        public TransformationMatrix(double a, double b, double c, double d, double tx, double ty)
        {
            A = a;
            B = b;
            C = c;
            D = d;
            TX = tx;
            TY = ty;
        }

        /// <summary> Свойство A транформационной матрицы. </summary>
        public double A
        {
            get
            {
                return aValue;
            }
            set
            {
                aValue = value;
            }
        }

        /// <summary> Свойство B транформационной матрицы. </summary>
        public double B
        {
            get
            {
                return bValue;
            }
            set
            {
                bValue = value;
            }
        }

        /// <summary> Свойство C транформационной матрицы. </summary>
        public double C
        {
            get
            {
                return cValue;
            }
            set
            {
                cValue = value;
            }
        }

        /// <summary> Свойство D транформационной матрицы. </summary>
        public double D
        {
            get
            {
                return dValue;
            }
            set
            {
                dValue = value;
            }
        }

        /// <summary> Свойство TX транформационной матрицы. </summary>
        public double TX
        {
            get
            {
                return txValue;
            }
            set
            {
                txValue = value;
            }
        }

        /// <summary> Свойство TY транформационной матрицы. </summary>
        public double TY
        {
            get
            {
                return tyValue;
            }
            set
            {
                tyValue = value;
            }
        }

        public void Transform(double x, double y, out double x1, out double y1)
        {
            x1 = A * x + C * y + TX;
            y1 = B * x + D * y + TY;
        }

        /// <summary>
        /// Solves the Transform equations backwards by Cramer's rule: with A = D = 2 and TX = 10,
        /// the point (22, 4) maps back to (6, 2). A zero determinant gives infinities or NaN,
        /// because double division does not throw.
        /// </summary>
        public void UnTransform(double x1, double y1, out double x, out double y)
        {
            x = (D * x1 - C * y1 - D * TX + C * TY) / (A * D - C * B);
            y = (A * y1 - B * x1 - A * TY + B * TX) / (A * D - C * B);
        }

        /// <summary>
        /// Inverse of Scale: the same formula as UnTransform with TX and TY left out, so it undoes
        /// only the linear part of the transform.
        /// </summary>
        public void UnScale(double x1, double y1, out double x, out double y)
        {
            x = (D * x1 - C * y1) / (A * D - C * B);
            y = (A * y1 - B * x1) / (A * D - C * B);
        }

        public void Scale(double x, double y, out double x1, out double y1)
        {
            x1 = A * x + C * y;
            y1 = B * x + D * y;
        }

        /// <summary> Умножение двух матриц, умножает ту, у которой вызывается метод слева.</summary>
        public TransformationMatrix Multiply(TransformationMatrix matrix)
        {
            // The result applies this transform first and then matrix. With this a translation by
            // TX = 10 and matrix a scale with A = D = 2, the result has A = D = 2 and TX = 20. It
            // maps (1, 0) to (22, 0), the same as translating to (11, 0) and then scaling. Neither
            // operand is changed.
            TransformationMatrix transformationMatrix = new TransformationMatrix();
            transformationMatrix.A = A * matrix.A + B * matrix.C;
            transformationMatrix.B = A * matrix.B + B * matrix.D;
            transformationMatrix.C = C * matrix.A + D * matrix.C;
            transformationMatrix.D = C * matrix.B + D * matrix.D;
            transformationMatrix.TX = TX * matrix.A + TY * matrix.C + matrix.TX;
            transformationMatrix.TY = TX * matrix.B + TY * matrix.D + matrix.TY;
            return transformationMatrix;
        }

        /// <summary> Получение значений матрицы в массиве. </summary>
        public double[] ToArray()
        {
            return new double[6] { A, B, C, D, TX, TY };
        }

        /// <summary>
        /// Read-only access in the ToArray order; any index outside 0 to 5 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return A;
                    case 1:
                        return B;
                    case 2:
                        return C;
                    case 3:
                        return D;
                    case 4:
                        return TX;
                    case 5:
                        return TY;
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Explicit implementation, so it can be reached only through an ICloneable reference; it
        /// returns a separate matrix with the same six values.
        /// </summary>
        object ICloneable.Clone()
        {
            return new TransformationMatrix(A, B, C, D, TX, TY);
        }

        /// <summary>
        /// Compares all six values with exact double equality, so results that differ only by
        /// rounding compare unequal, and a NaN in any field never matches.
        /// </summary>
        internal bool IsSameAs(TransformationMatrix other)
        {
            if (A == other.A && B == other.B && C == other.C && D == other.D && TX == other.TX)
            {
                return TY == other.TY;
            }
            return false;
        }
    }
}
