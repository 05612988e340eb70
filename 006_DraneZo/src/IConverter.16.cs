/*
 * Declares fourteen Convert overloads in two groups of seven. Those taking an outputPath return
 * una, and the rest return kbl<hjg>. Within each group the input is an hjg document, a
 * DocumentContext or an input path. The context and path forms add orq load options, and only path
 * forms add a password. Every overload takes fia options and a gdh progress value.
 */
using System;

internal interface IConverter
{
    una Convert(hjg document, fia options, gdh progress, string outputPath);

    una Convert(DocumentContext context, fia options, gdh progress, string outputPath);

    una Convert(DocumentContext context, orq loadOptions, fia options, gdh progress, string outputPath);

    una Convert(string inputPath, fia options, gdh progress, string outputPath);

    una Convert(string inputPath, orq loadOptions, fia options, gdh progress, string outputPath);

    una Convert(string inputPath, string password, fia options, gdh progress, string outputPath);

    una Convert(string inputPath, string password, orq loadOptions, fia options, gdh progress, string outputPath);

    kbl<hjg> Convert(hjg document, fia options, gdh progress);

    kbl<hjg> Convert(DocumentContext context, fia options, gdh progress);

    kbl<hjg> Convert(DocumentContext context, orq loadOptions, fia options, gdh progress);

    kbl<hjg> Convert(string inputPath, fia options, gdh progress);

    kbl<hjg> Convert(string inputPath, orq loadOptions, fia options, gdh progress);

    kbl<hjg> Convert(string inputPath, string password, fia options, gdh progress);

    kbl<hjg> Convert(string inputPath, string password, orq loadOptions, fia options, gdh progress);
}
