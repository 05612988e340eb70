using System.IO;

using DraneZo;

using DraneZo.Text;

using DraneZo.Forms;

/// <summary>
/// SetLength takes an int, so lengths cannot exceed int.MaxValue, which is 2147483647.
/// </summary>
internal interface IStreamSource {
    Stream GetStream();

    void SetLength(int length, bool flush);
}
