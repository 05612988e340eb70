/*
 * Three Convert overloads take miq data plus an opener, path or stream.
 */
using System.IO;

internal interface IDocumentConverter
{
	mvo<dzp.dzq, miq> Convert(miq data, IStreamOpener opener);

	mvo<dzp.dzq, miq> Convert(miq data, string filePath);

	mvo<dzp.dzq, miq> Convert(miq data, Stream stream);
}
