/*
 * Disposable contract that builds an IAccessPolicy from a formula engine and an ilm.
 */
using System;

interface IPageRenderer2 : IDisposable
{
	IAccessPolicy CreateRenderer(IFormulaEngine p0, ilm p1);
}
