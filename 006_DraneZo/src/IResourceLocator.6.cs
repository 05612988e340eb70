/*
 * Looks up a qvk resource by its string path.
 */
using System.Drawing.Drawing2D;

internal interface IResourceLocator
{
	qvk Locate(string path);
}
