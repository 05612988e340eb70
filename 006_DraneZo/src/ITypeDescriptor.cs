/*
 * Pairs an integer id with the Type it describes.
 */
using System;

internal interface ITypeDescriptor
{
	int GetId();

	Type GetDescribedType();
}
