/// <summary>
/// Holds one ModelObject. It starts as a new instance, and SetModel can replace it.
/// </summary>
internal sealed class ModelHolder
{
	private ModelObject model;

	public ModelHolder()
	{
		SetModel(new ModelObject());
	}

	public ModelObject GetModel()
	{
		return model;
	}

	public void SetModel(ModelObject value)
	{
		model = value;
	}
}
