/*
 * Declares two methods, CreateFilter and Resolve, and each maps an image source to a content
 * filter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IRequestHandler
{
    IContentFilter CreateFilter(ImageSource2 source);

    IContentFilter Resolve(ImageSource2 source);
}
