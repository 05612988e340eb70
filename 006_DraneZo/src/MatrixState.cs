internal sealed class MatrixState
{
    /// <summary>
    /// 2要素のテーブル
    /// </summary>
    int[] vector;

    /// <summary>
    /// 2x2のテーブル
    /// </summary>
    int[][] matrix;

    public MatrixState()
    {
        //基本テーブル
        int[] r_baseChangeTarget = new int[2];

        //2x2テーブル
        int[][] r_changeTable = new int[2][];

        SetVector(r_baseChangeTarget);
        SetMatrix(r_changeTable);

        // Rows are created through GetMatrix, so they land in the array just stored; every cell
        // starts at 0.
        for (int pointcounter = 0; pointcounter < 2; ++pointcounter)
        {
            GetMatrix()[pointcounter] = new int[2];
        }

    }

    /// <summary>
    /// 2要素のテーブルを取得する
    /// </summary>
    /// <returns>2要素のテーブル</returns>
    internal int[] GetVector()
    {
        return this.vector;
    }

    /// <summary>
    /// 2要素のテーブルを設定する
    /// </summary>
    /// <param name="fil_value">code</param>
    internal void SetVector(int[] fil_value)
    {
        // The array is kept by reference, so later changes made by the caller show up here, and
        // the same holds for SetMatrix.
        this.vector = fil_value;
    }

    /// <summary>
    /// 2x2のテーブルを取得する
    /// </summary>
    /// <returns>2x2のテーブル</returns>
    internal int[][] GetMatrix()
    {
        return this.matrix;
    }

    /// <summary>
    /// 2x2のテーブルを設定する
    /// </summary>
    /// <param name="fil_value">code</param>
    internal void SetMatrix(int[][] fil_value)
    {
        this.matrix = fil_value;
    }
}
