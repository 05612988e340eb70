/// <summary>
/// Stores an index, a label, a left and top position and a lock flag behind the IDrawingState2
/// accessor methods. Index and label are fixed at construction, while left, top and the lock flag
/// have working setters. Scale returns a new instance with left and top multiplied by the constant
/// 0.24 and the other fields kept. Right and all four inner edges read 0 and Bottom reads the top
/// value; their setters have empty bodies, so writes to them are dropped.
/// </summary>
internal sealed class FontStyle2 : IDrawingState2 {
	private int index;
	private string label;
	private float left;
	private float top;
	private bool isLocked;

	public FontStyle2(int index, string label, float left, float top, bool isLocked) {
		this.index = index;
		this.label = label;
		this.left = left;
		this.top = top;
		this.isLocked = isLocked;
	}

	public IDrawingState2 Scale(float factor) {
		float scale = 0.24f;
		return new FontStyle2(index, label, left * scale, top * scale, isLocked);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int get_Index() {
		return index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string get_Label() {
		return label;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_Left() {
		return left;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_Left(float value) {
		left = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_Top() {
		return top;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_Top(float value) {
		top = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool get_IsLocked() {
		return isLocked;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_IsLocked(bool value) {
		isLocked = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_Right() {
		return 0f;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_Right(float value) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_Bottom() {
		return top;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_Bottom(float value) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_InnerLeft() {
		return 0f;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_InnerLeft(float value) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_InnerTop() {
		return 0f;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_InnerTop(float value) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_InnerRight() {
		return 0f;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_InnerRight(float value) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float get_InnerBottom() {
		return 0f;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void set_InnerBottom(float value) {
	}
}
