/*
 * Collection-like property accessor that converts by type parameter and reports readiness.
 */
using System;

internal interface IValueEntry : ICollectionLike, IPropertyAccessor
{
	object Convert<T>();
	bool IsReady();
}
