/*
 * Declares getting an array of rrh runs from a yab source.
 */
using System.Web;
using DraneZo;

internal interface IRunProvider
{
    rrh[] GetRuns(yab source);
}
