/*
 * Contract with a single Add method that takes one tvk value.
 */
using System.Linq.Expressions;
using System.Xml.XPath;

internal interface IAnnotationSink
{
	void Add(tvk annotation);
}
