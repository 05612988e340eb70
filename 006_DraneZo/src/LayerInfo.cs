/// <summary>
/// Holds a layer's label, its bounding box as minimum and maximum X and Y, X and Y scale factors,
/// and a visibility flag. FromRecord builds instances and is the only place that sets the label.
/// The numeric fields and the flag can be changed afterwards through setters.
/// </summary>
internal sealed class LayerInfo : Pair6
{
	private string label;

	private float minX;

	private float minY;

	private float maxX;

	private float maxY;

	private float scaleX;

	private float scaleY;

	private bool isVisible;

	public string GetLabel()
	{
		return this.label;
	}

	public float GetMinX()
	{
		return this.minX;
	}

	public void SetMinX(float value)
	{
		this.minX = value;
	}

	public float GetMinY()
	{
		return this.minY;
	}

	public void SetMinY(float value)
	{
		this.minY = value;
	}

	public float GetMaxX()
	{
		return this.maxX;
	}

	public void SetMaxX(float value)
	{
		this.maxX = value;
	}

	public float GetMaxY()
	{
		return this.maxY;
	}

	public void SetMaxY(float value)
	{
		this.maxY = value;
	}

	public float GetScaleX()
	{
		return this.scaleX;
	}

	public void SetScaleX(float value)
	{
		this.scaleX = value;
	}

	public float GetScaleY()
	{
		return this.scaleY;
	}

	public void SetScaleY(float value)
	{
		this.scaleY = value;
	}

	public bool GetIsVisible()
	{
		return this.isVisible;
	}

	public void SetIsVisible(bool value)
	{
		this.isVisible = value;
	}

	/// <summary>
	/// Fields are read in a fixed order: label, four bounds, two scales, then visibility. Each
	/// number is read through a freshly created reader and cast to float.
	/// </summary>
	public static LayerInfo FromRecord(ReaderStream reader)
	{
		LayerInfo info = new LayerInfo();
		info.label = reader.ReadBitString();
		info.SetMinX((float)reader.CreateFlagReader().ReadNumber());
		info.SetMinY((float)reader.CreateFlagReader().ReadNumber());
		info.SetMaxX((float)reader.CreateFlagReader().ReadNumber());
		info.SetMaxY((float)reader.CreateFlagReader().ReadNumber());
		info.SetScaleX((float)reader.CreateCharReader().ReadScale());
		info.SetScaleY((float)reader.CreateCharReader().ReadScale());
		// Only a flag value of exactly 1 means visible; 0 or any other value gives false.
		info.SetIsVisible(reader.CreateTextReader().ReadFlag() == 1);
		return info;
	}
}
