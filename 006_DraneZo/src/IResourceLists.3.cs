/*
 * Gets and replaces read-only lists of zpp pages and ryq images.
 */
using System.Collections.Generic;

internal interface IResourceLists
{
  IReadOnlyList<zpp> GetPages();

  void SetPages(IReadOnlyList<zpp> pages);

  IReadOnlyList<ryq> GetImages();

  void SetImages(IReadOnlyList<ryq> images);
}
