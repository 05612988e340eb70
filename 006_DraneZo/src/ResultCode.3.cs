/*
 * Eight result codes whose implicit values match their suffixes, from 0 to 7.
 */
using System.Resources;

internal enum ResultCode
{
    Code0,
    Code1,
    Code2,
    Code3,
    Code4,
    Code5,
    Code6,
    Code7
}
