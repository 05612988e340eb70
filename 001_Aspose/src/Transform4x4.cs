/*
 * Holds a 4×4 float transform for row vectors: the 3×3 linear part sits in the upper left,
 * translation in row 3, and the last column is fixed to 0, 0, 0, 1. Rotations post-multiply the
 * current matrix in place, so each new rotation applies after the ones already present. ToMatrix
 * projects the result to a 2D System.Drawing matrix.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class Transform4x4
{
    public readonly float[,] Elements = new float[4, 4];

    public Transform4x4()
    {
        SetElements(1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f);
    }

    public Transform4x4(float m11, float m12, float m13, float m21, float m22, float m23, float m31, float m32, float m33, float dx, float dy, float dz)
    {
        SetElements(m11, m12, m13, m21, m22, m23, m31, m32, m33, dx, dy, dz);
    }

    private void SetElements(float m11, float m12, float m13, float m21, float m22, float m23, float m31, float m32, float m33, float dx, float dy, float dz)
    {
        Elements[0, 0] = m11;
        Elements[0, 1] = m12;
        Elements[0, 2] = m13;
        Elements[0, 3] = 0f;
        Elements[1, 0] = m21;
        Elements[1, 1] = m22;
        Elements[1, 2] = m23;
        Elements[1, 3] = 0f;
        Elements[2, 0] = m31;
        Elements[2, 1] = m32;
        Elements[2, 2] = m33;
        Elements[2, 3] = 0f;
        Elements[3, 0] = dx;
        Elements[3, 1] = dy;
        Elements[3, 2] = dz;
        Elements[3, 3] = 1f;
    }

    public void MultiplyBy(Transform4x4 other)
    {
        // Each result row depends only on the same row of this matrix, so buffering one row lets
        // it be written back without corrupting the sums still being formed.
        float[] row = new float[4];
        for (int r = 0; r < 4; r++)
        {
            for (int col = 0; col < 4; col++)
            {
                row[col] = 0f;
                for (int k = 0; k < 4; k++)
                {
                    row[col] += Elements[r, k] * other.Elements[k, col];
                }
            }
            for (int col = 0; col < 4; col++)
            {
                Elements[r, col] = row[col];
            }
        }
    }

    public void RotateX(double angle)
    {
        // Angles are in radians; for example, RotateX(π/2) maps y to z and z to -y for row
        // vectors.
        Transform4x4 rotation = new Transform4x4(1f, 0f, 0f, 0f, (float)Math.Cos(angle), (float)Math.Sin(angle), 0f, (float)(-Math.Sin(angle)), (float)Math.Cos(angle), 0f, 0f, 0f);
        MultiplyBy(rotation);
    }

    public void RotateY(double angle)
    {
        Transform4x4 rotation = new Transform4x4((float)Math.Cos(angle), 0f, (float)(-Math.Sin(angle)), 0f, 1f, 0f, (float)Math.Sin(angle), 0f, (float)Math.Cos(angle), 0f, 0f, 0f);
        MultiplyBy(rotation);
    }

    public void RotateZ(double angle)
    {
        Transform4x4 rotation = new Transform4x4((float)Math.Cos(angle), (float)Math.Sin(angle), 0f, (float)(-Math.Sin(angle)), (float)Math.Cos(angle), 0f, 0f, 0f, 1f, 0f, 0f, 0f);
        MultiplyBy(rotation);
    }

    public Matrix ToMatrix()
    {
        // Keeps only m11, m12, m21, m22 and the x and y translation, discarding every z term.
        return new Matrix(Elements[0, 0], Elements[0, 1], Elements[1, 0], Elements[1, 1], Elements[3, 0], Elements[3, 1]);
    }
}
