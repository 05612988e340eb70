/*
 * Gives access to a page-level context: resources, settings, info, the page and its layout, an
 * item provider and annotations. It also creates field nodes from a FieldSpec.
 */
using System.Collections.Generic;
using DraneZo;

#nullable disable
#pragma warning disable CS1591
internal interface IDocumentContext5
{
  IParagraphList GetResources();

  PageSettings GetSettings();

  PageInfo GetInfo();

  Page GetPage();

  PageLayout GetLayout();

  IItemProvider GetItemProvider();

  IFieldNode CreateContext(FieldSpec spec);

  List<IOperatorInfo> GetAnnotations();
}
