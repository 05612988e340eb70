/*
 * Disposable zpd whose Load is declared new, hiding any inherited Load with that parameter, and
 * maps an ohv to a tqw.
 */
using System;

interface IResourceLoader : zpd, IDisposable
{
    new tqw Load(ohv p0);
}
