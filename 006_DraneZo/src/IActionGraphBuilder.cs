/*
 * Builds an ActionGraph either directly or from a caller-supplied indexed map and action
 * dictionary, and Connect links two ActionBase3 nodes.
 */
using System.Collections.Generic;
using System.Linq;

internal interface IActionGraphBuilder
{
    ActionGraph Build(bool strict);
    bool IsValid();
    ActionGraph BuildWithMap(IndexedMap<int, Dictionary<int, List<ActionBase3>>> map, Dictionary<int, ActionBase3> actions, bool strict, bool reuse);
    void Connect(ActionBase3 from, ActionBase3 to);
}
