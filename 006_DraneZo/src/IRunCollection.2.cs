/*
 * Exposes the ITreeNode runs as a list, the first run alone, and a check for whether any runs
 * exist.
 */
using System.Collections.Generic;

internal interface IRunCollection
{
  ITreeNode GetFirstRun();

  List<ITreeNode> GetRuns();

  bool HasRuns();
}
