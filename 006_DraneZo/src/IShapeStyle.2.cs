/*
 * Shape style contract with a settable fill, stroke, stroke width and visibility, a collection of
 * TextRun items that can be added or removed, and kjd effects.
 */
using System.Collections.Generic;

internal interface IShapeStyle
{
    zoq GetFill();
    void SetFill(zoq fill);
    zoq GetStroke();
    void SetStroke(zoq stroke);
    float GetStrokeWidth();
    void SetStrokeWidth(float width);
    bool GetIsVisible();
    void SetIsVisible(bool visible);
    void AddRange(List<TextRun> runs);
    void Add(TextRun run);
    kjd GetEffects();
    void Remove(TextRun run);
}
