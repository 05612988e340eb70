/*
 * Holds a list of request statuses behind a plain get/set property.
 */
using System.Collections.Generic;

internal sealed class UsageContainer
{
	public List<RequestStatus> Usages
	{
		get
		{
			return this.usages;
		}
		set
		{
			this.usages = value;
		}
	}

	private List<RequestStatus> usages;
}
