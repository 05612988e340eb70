/*
 * Conversion entry points returning a RenderOutcome. Each of four content kinds, ContentSource,
 * FontSource4, ImageContent and ShapeContent, has three overloads: from a SourceDocument to a
 * path, from a DocumentWrapper to a path, and from a DocumentWrapper to an IStreamProvider2.
 */
using System;
using System.Drawing.Text;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Tagged;
using DraneZo.Text;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
internal interface IFieldFactory2
{
/// <summary>
/// Path overloads take the output location as a string.
/// </summary>
RenderOutcome Convert(SourceDocument source, ContentSource content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, ContentSource content, string outputPath);
/// <summary>
/// Stream overloads take an IStreamProvider2 in place of a path; only DocumentWrapper overloads
/// have this form.
/// </summary>
RenderOutcome Convert(DocumentWrapper document, ContentSource content, IStreamProvider2 output);
RenderOutcome Convert(SourceDocument source, FontSource4 content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, FontSource4 content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, FontSource4 content, IStreamProvider2 output);
RenderOutcome Convert(SourceDocument source, ImageContent content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, ImageContent content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, ImageContent content, IStreamProvider2 output);
RenderOutcome Convert(SourceDocument source, ShapeContent content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, ShapeContent content, string outputPath);
RenderOutcome Convert(DocumentWrapper document, ShapeContent content, IStreamProvider2 output);
}
