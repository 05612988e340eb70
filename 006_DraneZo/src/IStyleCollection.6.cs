/*
 * Named style collection with enabled, visible, locked and hidden flags, rendering options, a
 * string indexer and many Render overloads; the synchronous Render calls return IGraphicsState5,
 * while the BeginRender variants return IAsyncResult.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#nullable disable
internal interface IStyleCollection
{
  bool HasItems();

  [IndexerName("Item")]
  IRequestChannel this[string p0] { get; }

  string GetName();

  bool GetEnabled();

  void SetEnabled(bool p0);

  bool GetVisible();

  void SetVisible(bool p0);

  DraneZo.RenderingOptions GetRenderingOptions();

  void SetRenderingOptions(
    DraneZo.RenderingOptions p0);

  bool IsLocked();

  void SetLocked(bool p0);

  bool IsHidden();

  void SetHidden(bool p0);

  IGraphicsState5 Render(
    MatchOptions p0,
    IPdfContentItem p1,
    IMapStore p2);

  /// <summary>
  /// Same inputs as the overload above, plus an out IRequest produced alongside the result.
  /// </summary>
  IGraphicsState5 Render(
    MatchOptions p0,
    IPdfContentItem p1,
    IMapStore p2,
    out IRequest p3);

  IAsyncResult BeginRender(
    MatchOptions p0,
    IPdfObject p1,
    IPropertyMap2 p2,
    IMapStore p3,
    IMatrixTransform p4);

  IGraphicsState5 Render(
    MatchOptions p0,
    IPdfObject p1,
    IPropertyMap2 p2,
    IMapStore p3,
    IMatrixTransform p4);

  /// <summary>
  /// Renders from a channel list, the same type Select returns, so Select's output can feed this
  /// overload directly.
  /// </summary>
  IGraphicsState5 Render(
    List<IRequestChannel> p0,
    IRequest p1);

  List<IRequestChannel> Select(
    IPdfObject p0,
    IKeyedSource p1);

  IAsyncResult BeginRender(
    MatchOptions p0,
    IPdfObject p1,
    IPropertyMap2 p2,
    IRequest p3);

  IGraphicsState5 Render(
    MatchOptions p0,
    IPdfObject p1,
    IPropertyMap2 p2,
    IRequest p3);

  IAsyncResult BeginRender(
    MatchOptions p0,
    IPdfContentItem p1,
    IRequest p2);

  IGraphicsState5 Render(
    MatchOptions p0,
    IPdfContentItem p1,
    IRequest p2);
}
