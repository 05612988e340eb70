/*
 * Tree node exposing its value, parent, children list, state, and current and first selections.
 */
using System.Collections.Generic;
using DraneZo;
internal interface ITreeNode
{
IStreamObject GetValue();
ITreeNode GetParent();
IChannelState GetCurrent();
IContentSource GetState();
List<ITreeNode> GetChildren();
IChannelState GetFirstSelection();
}
