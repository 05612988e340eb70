/*
 * Tree node with settable index, level, slot, rank, weight, score and aaon style. It holds a
 * replaceable list of child IMutableNode items, so nodes nest recursively.
 */
using System.Collections.Generic;

internal interface IMutableNode
{
    int GetIndex();
    void SetIndex(int p0);
    int GetLevel();
    void SetLevel(int p0);
    List<IMutableNode> GetChildren();
    void SetChildren(List<IMutableNode> p0);
    int GetSlot();
    void SetSlot(int p0);
    int GetRank();
    void SetRank(int p0);
    aaon GetStyle();
    void SetStyle(aaon p0);
    float GetWeight();
    void SetWeight(float p0);
    float GetScore();
    void SetScore(float p0);
}
