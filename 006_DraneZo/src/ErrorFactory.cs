/*
 * Builds ctn values from a message or an exception, and builds qdy values from a tfa, a zhk and
 * either a string or an object.
 */
using System.Runtime.Versioning;

internal interface ErrorFactory
{
	ctn Create(string p0);

	ctn FromException(System.Exception p0, bool p1);

	qdy CreateWith(tfa p0, zhk p1, string p2);

	qdy CreateWith(tfa p0, zhk p1, object p2);
}
