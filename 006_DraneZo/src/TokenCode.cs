/*
 * Fifteen codes; each CodeN has the value N, so Code0 is 0 and Code14 is 14.
 */
using System.Runtime.CompilerServices;


internal enum TokenCode
{

	Code0,

	Code1,

	Code2,

	Code3,

	Code4,

	Code5,

	Code6,

	Code7,

	Code8,

	Code9,

	Code10,

	Code11,

	Code12,

	Code13,

	Code14
}
