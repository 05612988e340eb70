/// <summary>
/// A mutable pair of name and value strings with internal getters and setters; both stay null until
/// set.
/// </summary>
internal sealed class PrimaryTargetType
   {
   	private string name;

   	private string value;

   	public PrimaryTargetType()
   	{
   	}

   	internal string GetName()
   	{
   		return name;
   	}

   	internal void SetName(string value)
   	{
   		name = value;
   	}

   	internal string GetValue()
   	{
   		return this.value;
   	}

   	internal void SetValue(string value)
   	{
   		this.value = value;
   	}
   }
