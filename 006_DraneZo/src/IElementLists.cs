/*
 * Get and set pairs for a list of text runs and a list of image boxes.
 */
using System.Collections.Generic;

internal interface IElementLists
{
	List<TextRun2> GetRuns();

	void SetRuns(List<TextRun2> runs);

	List<ImageBox> GetBoxes();

	void SetBoxes(List<ImageBox> boxes);
}
