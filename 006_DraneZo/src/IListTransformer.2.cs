/*
 * Turns a List of epl items into a List of aoh under an ojk context.
 */
using System.Collections.Generic;

internal interface IListTransformer
{
	List<aoh> Transform(List<epl> items, ojk context);
}
