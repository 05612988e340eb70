/*
 * Processes, tests for emptiness and slices lists of groups, optionally from a start index, and
 * reads or writes a key on frames.
 */
using System.Collections.Generic;

internal interface IListProcessor : INodeTree, FaceOptions {
List<Group> Process(List<Group> groups);
List<Group> Process(List<Group> groups, int start);
string GetKey(Frame frame);
void SetKey(Frame frame, syw key);
bool IsEmpty(List<Group> groups);
bool IsEmpty(List<Group> groups, int start);
List<Group> Slice(List<Group> groups, int start, int count);
}
