/*
 * Declares three Open overloads that return kyy: from a request alone, from a request with a
 * scheduler, or from a source and name as well.
 */
using DraneZo;

internal interface IDocumentOpener
{
    kyy Open(umw request);
    kyy Open(umw request, IScheduler scheduler);
    kyy Open(isc source, string name, umw request, IScheduler scheduler);
}
