using System;
using System.Collections.Generic;

/// <summary>
/// Every value is reached through plain get and set methods rather than properties, so each side
/// must be implemented separately.
/// </summary>
internal interface IDrawingSurface : IPropertySet
{
	string GetName2();

	IIndexedSet GetIndexedSet();

	void SetIndexedSet(IIndexedSet value);

	IEnumerable<zub.zuc> GetItems();

	Bounds2 GetBounds();

	void SetBounds(Bounds2 value);

	int GetCount();

	void Row(int value);

	StyleRecord GetStyleRecord();

	void Pen(StyleRecord value);

	MatrixValue GetMatrix();

	void SetMatrix(MatrixValue value);

	int GetLeft();

	void Column(int value);

	int GetWidth();

	void Offset(int value);

	int GetTop();

	void Top(int value);

	int GetIndex();

	void Left(int value);

	int GetRow();

	void Right(int value);

	int GetColumn();

	void Bottom(int value);

	int GetDepth();

	void Scale(int value);

	int GetSpacing();

	void SetSpacing(int value);

	int GetAlpha();

	void Opacity(int value);

	int GetMargin();

	void SetMargin(int value);

	int GetCapacity();

	void Priority(int value);

	int GetPriority();

	void Mode(int value);

	int GetWeight();

	void SetWeight(int value);

	int GetOrder();

	void Weight(int value);

	int GetFlags();

	void SetFlags(int value);

	float GetOpacity();

	void Ratio(float value);

	/// <summary>
	/// IsHidden and IsLocked each exist both as a getter and as a bool-taking overload, chosen by
	/// argument count.
	/// </summary>
	bool IsHidden();

	void IsVisible(bool value);

	cca GetFilter();

	void SetFilter(cca value);

	bool IsLocked();

	void IsLocked(bool value);

	bool IsSuppressed();

	void IsHidden(bool value);

	IStreamSource2 GetPayload();

	void Cursor(IStreamSource2 value);

	byte[] GetData();

	void Data(byte[] value);

	short GetStyleFlags();

	void Flags(short value);

	/// <summary>
	/// For these nullable shorts null is a separate state from zero, so an unset index cannot be
	/// read as index zero.
	/// </summary>
	short? GetExtraIndex();

	void SetExtraIndex(short? value);

	short? GetOptionalIndex();

	void Extra(short? value);

	boi GetSource();

	void SetSource(boi value);

	/// <summary>
	/// Measure's valid index range is not fixed by this interface.
	/// </summary>
	double Measure(int index);
}
