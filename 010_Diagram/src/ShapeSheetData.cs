/// <summary>
/// Bag of fields derived from ControlData; the constructor sets nothing, so its arrays stay null
/// until assigned.
/// </summary>
internal sealed class ShapeSheetData: ControlData
{
 internal int rowCount;
 internal string[] names;
 internal byte flagsA;
 internal byte flagsB;
 internal int width;
 internal int height;
 internal string[] labels;
 internal string[] tags;
 internal int depth;
 internal string[] keys;
 internal int[] offsets;

 internal string[] values;
 internal ShapeSheetData()
 {
  
 }
}
