/*
 * Three standard values, numbered 0 to 2 in declaration order.
 */
using System.Runtime.CompilerServices;


internal enum PdfStandard
{

	Pdf15,

	PdfA1a,

	PdfA1b
}
