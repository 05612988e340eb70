/*
 * Three format values, Pdf15 as 0, PdfA1a as 1 and PdfA1b as 2.
 */
using System.Runtime.CompilerServices;


internal enum PdfFormat2
{

	Pdf15,

	PdfA1a,

	PdfA1b
}
