using System.Collections.Generic;

internal interface IContainerNode : abh
{
	/// <summary>
	/// Owner and value each have a getter and a setter.
	/// </summary>
	rda GetOwner();

	IElement GetValue();

	List<pelnelin> GetChildren();

	void SetValue(IElement value);

	void SetOwner(rda owner);
}
