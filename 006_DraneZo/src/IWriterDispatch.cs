/*
 * Writes CSS style sheets, rule lists and single rules to a TextWriter, and exports container
 * elements to an export target; every member has a twin overload that adds section settings.
 */
using System.IO;

internal interface IWriterDispatch {
  void Write ( ICssStyleSheet styleSheet, TextWriter writer                    ) ; 
  void Write ( ICssStyleSheet styleSheet, TextWriter writer, ISectionSettings settings) ; 
  void Write ( ICssRuleList rules, TextWriter writer                    ) ; 
  void Write ( ICssRuleList rules, TextWriter writer, ISectionSettings settings) ; 
  void Write ( ICssRule rule, TextWriter writer                    ) ; 
  void Write ( ICssRule rule, TextWriter writer, ISectionSettings settings) ; 
  /// <summary>
  /// Export takes an export target ahead of the writer.
  /// </summary>
  void Export ( ContainerElement element, IExportTarget target, TextWriter writer              ) ; 
  void Export ( ContainerElement element, IExportTarget target, TextWriter writer, ISectionSettings settings) ; 
}
