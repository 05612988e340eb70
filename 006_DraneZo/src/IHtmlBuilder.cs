/*
 * Fluent HTML builder: every method returns the builder, so calls chain to open elements with or
 * without attributes, add text, write empty elements and close.
 */
using System.Collections.Generic;



using DraneZo.Text;

internal interface IHtmlBuilder : IDocumentFactory  {
  IHtmlBuilder Element ( string     name           ) ; 
  IHtmlBuilder ElementWithAttributes ( string     name, Dictionary<string, DashSegment> attributes) ; 
  IHtmlBuilder Close (                ) ; 
  IHtmlBuilder Text ( string     text            ) ; 
  IHtmlBuilder EmptyElement ( string     name, Dictionary<string, DashSegment> attributes) ; 
}
