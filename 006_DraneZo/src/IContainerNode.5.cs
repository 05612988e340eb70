/*
 * abh node holding a settable IElement value and rda owner, and exposing a List of ast children.
 */
using System.Collections.Generic;

internal interface IContainerNode : abh
{
	rda GetOwner();

	IElement GetValue();

	List<ast> GetChildren();

	void SetValue(IElement value);

	void SetOwner(rda owner);
}
