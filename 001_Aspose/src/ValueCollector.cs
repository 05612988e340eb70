using System.Text;
using Aspose.Cells;

/// <summary>
/// Matcher that copies integer levels from successive tree positions into a caller-supplied array.
/// Each call fills the next slot, and a non-integer column fails the match.
/// </summary>
internal sealed class ValueCollector : IMatcher
{
  private int[] values;
  /// <summary>
  /// Starts at -1 so the first call writes slot 0. It advances even on failure, so failed calls
  /// leave their slot unchanged and the array must hold one slot per call.
  /// </summary>
  private int index = -1;

  internal ValueCollector(int[] values)
  {
    this.values = values;
  }

  public bool Matches(TreeNode node, int position)
  {
    ++this.index;
    if (node.GetColumn(position) != ValueKind5.Integer)
    {
      if (ExceptionFormatter.ShouldLog())
      {
        StringBuilder message = new StringBuilder(StringTable.xjd(-301451347));
        CellsHelper.cbpb(message, node.GetDepth(), node.onh(position));
        ExceptionFormatter.LogMessage(message.ToString());
      }
      return false;
    }
    this.values[this.index] = node.GetLevel(position);
    return true;
  }
}
