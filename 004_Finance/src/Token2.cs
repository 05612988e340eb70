/// <summary>
/// Text fragment with offset and length; IsMarker and IsNotMarker test whether the instance is a
/// SegmentedRecord.
/// </summary>
class Token2 {
    internal string Text;
    internal int Offset;
    internal int Length;


	internal Token2() {
	}
	
	
	internal Token2(string strValue, int placeHolder) {
		Text = strValue;
		Offset = placeHolder;
	}
	
	
	internal bool IsNotMarker() {
		return (!(this is SegmentedRecord));
	}
	
	
	internal bool IsMarker() {

		return (this is SegmentedRecord);
	}
}
