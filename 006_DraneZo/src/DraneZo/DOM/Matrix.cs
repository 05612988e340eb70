/*
 * Represents a 2D affine transform as six doubles A–F, in the row-vector form
 * [[A,B,0],[C,D,0],[E,F,1]], where a point maps to (x·A + y·C + E, x·B + y·D + F). Static
 * factories build rotation, skew and scale matrices, and GetAngle turns a Rotation value into
 * radians for Rotation. Multiply composes transforms, Reverse inverts one, and the Transform
 * overloads apply a matrix to points and rectangles. ToArray writes the six values, in order A to
 * F, into a document array object.
 */
using System;

namespace DraneZo.DOM
{
    public sealed class Matrix
    {
        /// <summary>
        /// Holds A, B, C, D, E, F at indexes 0 to 5; A and D are the diagonal, and E and F are the
        /// translation.
        /// </summary>
        private double[] elements;

        /// <summary>
        /// The identity transform: A = D = 1, and all other entries are 0.
        /// </summary>
        public Matrix()
        {
            elements = new double[6];
            elements[0] = 1;
            elements[3] = 1;
        }

        /// <summary>
        /// Keeps the caller's array without copying it, so later writes to that array change this
        /// matrix.
        /// </summary>
        public Matrix(double[] matrixArray)
        {
            if (matrixArray.Length != 6)
                throw new ArgumentException();
            elements = matrixArray;
        }

        /// <summary>
        /// Shares the other matrix's array, so setting A–F on either matrix changes both.
        /// </summary>
        public Matrix(Matrix matrix)
        {
            elements = matrix.elements;
        }

        public Matrix(double a, double b, double c, double d, double e, double f)
            :
            this(new double[6] { a, b, c, d, e, f })
        { }
        public double A
        {
            get { return elements[0]; }
            set { elements[0] = value; }
        }
        public double B
        {
            get { return elements[1]; }
            set { elements[1] = value; }
        }
        public double C
        {
            get { return elements[2]; }
            set { elements[2] = value; }
        }

        public double D
        {
            get { return elements[3]; }
            set { elements[3] = value; }
        }

        public double E
        {
            get { return elements[4]; }
            set { elements[4] = value; }
        }

        public double F
        {
            get { return elements[5]; }
            set { elements[5] = value; }
        }
        #region overrides
        public override string ToString()
        {
            string format = ciq.aljq(-1651699896);
            return string.Format(format, A, B, C, D, E, F);
        }
        /// <summary>
        /// Compares the six entries through jvx.bpak; a non-Matrix argument falls back to reference
        /// equality.
        /// </summary>
        public override bool Equals(Object obj)
        {
            Matrix mtrx = obj as Matrix;
            if (mtrx != null)
            {

                return jvx.bpak(mtrx.A, this.A) && jvx.bpak(mtrx.B, this.B) && jvx.bpak(mtrx.C, this.C) &&
                    jvx.bpak(mtrx.D, this.D) && jvx.bpak(mtrx.E, this.E) && jvx.bpak(mtrx.F, this.F);
            }
            return base.Equals(obj);
        }
        #endregion
        internal cch ToArray(owt doc)
        {
            cch arr = new fmt(doc);

            arr.akli(new mff(this.A));
            arr.akli(new mff(this.B));

            arr.akli(new mff(this.C));
            arr.akli(new mff(this.D));

            arr.akli(new mff(this.E));
            arr.akli(new mff(this.F));

            return arr;
        }

        /// <summary>
        /// Rotates counterclockwise by alpha radians; for example, π/2 maps (1,0) to (0,1). E and F
        /// stay 0.
        /// </summary>
        public static Matrix Rotation(double alpha)
        {
            double[] doubles = new double[6];
            doubles[0] = Math.Cos(alpha);
            doubles[1] = Math.Sin(alpha);
            doubles[2] = -Math.Sin(alpha);
            doubles[3] = Math.Cos(alpha);
            return new Matrix(doubles);
        }
        internal static Matrix Skew(double alpha, double beta)
        {
            double[] doubles = new double[6];
            doubles[0] = 1;
            // The off-diagonal terms are tan(alpha) and tan(beta).
            doubles[1] = Math.Tan(alpha);
            doubles[2] = Math.Tan(beta);
            doubles[3] = 1;
            return new Matrix(doubles);
        }

        internal static Matrix Scale(double x, double y)
        {
            double[] doubles = new double[6];
            doubles[0] = x;
            doubles[3] = y;
            return new Matrix(doubles);
        }
        /// <summary>
        /// Any Rotation value other than on90, on180 or on270 gives 0.
        /// </summary>
        public static double GetAngle(Rotation rotation)
        {
            double angle = 0;
            switch (rotation)
            {
                case DraneZo.Rotation.on90: angle = Math.PI / 2; break;
                case DraneZo.Rotation.on180: angle = Math.PI; break;
                case DraneZo.Rotation.on270: angle = Math.PI * 3 / 2; break;
            }
            return angle;
        }
        private double[] ToFullArray()
        {
            double[] tmp = new double[9];
            tmp[0] = this.A;
            tmp[1] = this.B;
            tmp[2] = 0;

            tmp[3] = this.C;
            tmp[4] = this.D;
            tmp[5] = 0;

            tmp[6] = this.E;
            tmp[7] = this.F;
            tmp[8] = 1;
            return tmp;
        }

        /// <summary>
        /// Computes this × other on the full 3×3 forms, so the result applies this matrix first and
        /// then other. For example, Scale(2,2) followed by a translation of E=5 maps (1,1) to
        /// (7,2).
        /// </summary>
        public Matrix Multiply(Matrix other)
        {
            double[] M1, M2;
            int i, j, k;
            double tmp;
            M1 = this.ToFullArray();
            M2 = other.ToFullArray();
            double[] R = new double[9];
            for (i = 0; i < 3; ++i)
                for (j = 0; j < 3; ++j)
                {
                    tmp = 0;
                    for (k = 0; k < 3; ++k)
                        tmp += M1[i * 3 + k] * M2[k * 3 + j];
                    R[i * 3 + j] = tmp;
                }


            // Keeps only the first two columns of R; the third column of an affine product is
            // always (0,0,1).
            double[] doubles = new double[6];
            doubles[0] = R[0];
            doubles[1] = R[1];
            doubles[2] = R[3];
            doubles[3] = R[4];
            doubles[4] = R[6];
            doubles[5] = R[7];
            return new Matrix(doubles);
        }

        /// <summary>
        /// Adds the matrices entry by entry, translation included; this does not compose the two
        /// transforms.
        /// </summary>
        public Matrix Add(Matrix other)
        {
            return new Matrix(
              A + other.A, B + other.B,
              C + other.C, D + other.D,
              E + other.E, F + other.F);
        }

        public Point Transform(Point p)
        {
            return new Point(
                p.X * A + p.Y * C + E,
                p.X * B + p.Y * D + F);
        }

        /// <summary>
        /// Maps all four corners and returns their axis-aligned bounds, with the first corner
        /// seeding the minimum and maximum. For example, a 90° rotation of (0,0)–(2,1) gives left
        /// -1, bottom 0, right 0, top 2.
        /// </summary>
        public Rectangle Transform(Rectangle rect)
        {
            Point[] corners = new Point[4]
            {
                new Point(rect.LLX, rect.LLY),
                new Point(rect.LLX, rect.URY),
                new Point(rect.URX, rect.LLY),
                new Point(rect.URX, rect.URY)
            };
            double left = 0, right = 0, bottom = 0, top = 0;
            for (int i = 0; i < corners.Length; i++)
            {
                Point p = Transform(corners[i]);
                if (i == 0)
                    left = right = p.X;
                if (i == 0)
                    bottom = top = p.Y;

                left = Math.Min(left, p.X);
                right = Math.Max(right, p.X);
                bottom = Math.Min(bottom, p.Y);
                top = Math.Max(top, p.Y);
            }
            return new Rectangle(left, bottom, right, top);
        }

        /// <summary>
        /// Returns the inverse using the 2×2 determinant; for example, Scale(2,4) gives A 0.5 and D
        /// 0.25. When det is 0, the division yields infinite or NaN entries rather than an
        /// exception.
        /// </summary>
        public Matrix Reverse()
        {
            double det = A * D - C * B;
            return new Matrix(
                D / det, -B / det,
                -C / det, A / det,
                (C * F - E * D) / det,
                -(A * F - E * B) / det
                );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
