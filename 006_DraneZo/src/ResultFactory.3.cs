/*
 * Builds an evc<T> from an msv source; T must be msv or derive from it.
 */
using System.Linq.Expressions;

internal delegate evc<T> ResultFactory<T>(msv source) where T : msv;
