/*
 * Rule set that adds, clears, validates and applies rules to channels with a sheet.
 */
using System.Collections.Generic;

internal interface IRuleCollection
{
    void ApplyRules(List<ChannelBase2> channels, SheetBase sheet);
    void AddRule(LinkTarget rule);
    void Clear();
    void Validate();
}
