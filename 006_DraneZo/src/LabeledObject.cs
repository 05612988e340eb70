/// <summary>
/// Abstract base that stores one name string with a plain getter and setter.
/// </summary>
internal abstract class LabeledObject
{
		private string name;

		public string GetName()
		{
				return this.name;
		}

		public void SetName(string value)
		{
				this.name = value;
		}
}
