/*
 * Factory whose generic Create returns an object for type T.
 */
using System.Linq.Expressions;
using System.Xml.XPath;

internal interface IObjectFactory : IConfigReader, IReadyNotifier2
{
	object Create<T>();
}
