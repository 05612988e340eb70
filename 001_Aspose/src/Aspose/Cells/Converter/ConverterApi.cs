/*
 * Two internal enums for the converter name an edition and a licensing state, each numbered 0 and
 * 1.
 */
using System;
using System.Data.Common;
namespace Aspose.Cells.Converter
{
	internal enum InnerEditionType
	{
		Professional,
		Enterprise
	}
	internal enum InnerLicenseState
	{
		Evaluation,
		Licensed
	}
}
