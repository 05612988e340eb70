/*
 * Rewrites an operator list so a drawn segment keeps its clip when shifted to a new origin.
 * ComputeClipTransform must run first: it folds the saved matrices into one transform, takes the
 * first MoveTo or Re clip entry as anchor and builds the translation that moves it onto the
 * origin. ApplyClip then either inserts that translation, copies the clip ahead of the segment,
 * or, with no anchor, wraps the segment in save, translate and restore.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Vector;

internal sealed class ClipRewriter
{
	/// <summary>
	/// Built as GSave, the offset matrix, copies of each clip entry from clipIndex on, then copied
	/// styles newer than the anchor; ApplyClip appends the segment and a GRestore.
	/// </summary>
	private List<Operator> clipOperators;

	/// <summary>
	/// Set when an anchor is found and not cleared in this class, so later ComputeClipTransform
	/// calls keep the first anchor.
	/// </summary>
	private bool hasClip;

	private bool balanced;

	private int clipIndex;

	private ConcatenateMatrix offsetMatrix;

	private int clipOperatorIndex;

	public bool HasClip()
	{
		return hasClip;
	}

	public void ApplyClip(List<Operator> segment, GraphicState graphicState, OperatorCollection collection, double offsetX, double offsetY)
	{
		if (hasClip)
		{
			if (balanced)
			{
				// Balanced: only the translation goes in, just before the anchor, because the
				// GRestores after the segment already close the state.
				collection.gzji().Insert(clipOperatorIndex - 1, offsetMatrix);
			}
			else
			{
				// Unbalanced: the segment is removed first; it lies after the anchor, so removing
				// it leaves the anchor's insert position unchanged.
				collection.gzji().RemoveRange(segment[0].Index - 1, segment.Count);
				clipOperators.AddRange(segment);
				clipOperators.Add(new GRestore());
				collection.gzji().InsertRange(clipOperatorIndex - 1, clipOperators);
			}
			collection.gziu = true;
			collection.__n102b5c41d8588d51af5f00f0();
			collection.gzju();
			graphicState.ClipsAndMatrices.Insert(clipIndex, offsetMatrix);
		}
		else
		{
			ConcatenateMatrix concatenateMatrix = new ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY);
			int index = segment[0].Index;
			((BaseOperatorCollection)collection).Insert(index + segment.Count, new GRestore());
			collection.Insert(index, new GSave(), concatenateMatrix);
			graphicState.ClipsAndMatrices.Add(concatenateMatrix);
		}
	}

	/// <summary>
	/// True only if no operator from the anchor up to the segment has one of the listed paint
	/// names, and the operators right after the segment are GRestores closing one level plus each
	/// GSave seen. Example: one GSave in between raises the count to 2, so two GRestores must
	/// follow; any other operator there returns false.
	/// </summary>
	public static bool IsBalancedGraphicsState(List<Operator> operators, int start, List<Operator> segment)
	{
		int num = 1;
		int num2 = segment[0].Index - 1;
		for (int i = start - 1; i < num2; i++)
		{
			Operator current = operators[i];
			if (current is GSave)
			{
				num++;
				continue;
			}
			string text = operators[i].__n5cd95e3ac8911995fbdbea91();
			if (text != null)
			{
				switch (text.Length)
				{
				case 1:
					switch (text[0])
					{
					case 'B':
					case 'F':
					case 'S':
					case 'b':
					case 'f':
					case 's':
						break;
					default:
						continue;
					}
					break;
				case 2:
					switch (text[0])
					{
					case 'f':
						if (!(text == StringTable.bjbg(391217617)))
						{
							continue;
						}
						break;
					case 'B':
						if (!(text == StringTable.bjbg(391225627)))
						{
							continue;
						}
						break;
					case 'b':
						if (!(text == StringTable.bjbg(391225616)))
						{
							continue;
						}
						break;
					case 'D':
						if (!(text == StringTable.bjbg(392082523)))
						{
							continue;
						}
						break;
					default:
						continue;
					}
					break;
				default:
					continue;
				}
				return false;
			}
		}
		// Index is one-based, so this is the list position just after the segment's last operator.
		for (int i = segment[segment.Count - 1].Index - 1 + 1; i < operators.Count; i++)
		{
			if (operators[i] is GRestore)
			{
				num--;
			}
			else
			{
				return false;
			}
			if (num == 0)
			{
				return true;
			}
		}
		return false;
	}

	public Matrix ComputeClipTransform(List<Operator> segment, GraphicState graphicState, List<Operator> allOperators, Point origin)
	{
		MoveTo moveTo = null;
		double offsetX = 0.0;
		double offsetY = 0.0;
		clipOperators = new List<Operator>();
		clipOperators.Add(new GSave());
		Matrix matrix = new Matrix();
		for (int num = 0; num < graphicState.ClipsAndMatrices.Count; num++)
		{
			if (graphicState.ClipsAndMatrices[num] is ConcatenateMatrix)
			{
				matrix = matrix.gzgm((graphicState.ClipsAndMatrices[num] as ConcatenateMatrix).Matrix);
			}
			else if (graphicState.ClipsAndMatrices[num] is MoveTo && !hasClip)
			{
				moveTo = graphicState.ClipsAndMatrices[num] as MoveTo;
				Point point = matrix.Transform(new Point(moveTo.X, moveTo.Y));
				point.X -= origin.X;
				point.Y -= origin.Y;
				// The anchor's device point minus origin and the matrix translation is unscaled
				// into user-space offsets; subtracting the anchor's own coordinates gives the
				// shift that puts it on origin.
				matrix.UnScale(point.X - matrix.E, point.Y - matrix.F, out offsetX, out offsetY);
				offsetX -= moveTo.X;
				offsetY -= moveTo.Y;
				offsetMatrix = new ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY);
				clipOperators.Add(offsetMatrix);
				matrix = matrix.gzgm(new Matrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY));
				clipOperatorIndex = moveTo.Index;
				clipIndex = num;
				hasClip = true;
			}
			else if (graphicState.ClipsAndMatrices[num] is Re && !hasClip)
			{
				Re re = graphicState.ClipsAndMatrices[num] as Re;
				Point point2 = matrix.Transform(new Point(re.X, re.Y));
				point2.X -= origin.X;
				point2.Y -= origin.Y;
				matrix.UnScale(point2.X - matrix.E, point2.Y - matrix.F, out offsetX, out offsetY);
				offsetX -= re.X;
				offsetY -= re.Y;
				offsetMatrix = new ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY);
				clipOperators.Add(offsetMatrix);
				matrix = matrix.gzgm(new Matrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY));
				clipOperatorIndex = re.Index;
				clipIndex = num;
				hasClip = true;
			}
			// The anchor and each later entry are copied, so clipOperators[2] matches
			// ClipsAndMatrices[clipIndex].
			if (hasClip)
			{
				Operator copy = graphicState.ClipsAndMatrices[num].gzih();
				clipOperators.Add(copy);
			}
		}
		if (hasClip)
		{
			balanced = IsBalancedGraphicsState(allOperators, clipOperatorIndex, segment);
			if (!balanced)
			{
				// Starts at 2 to skip the GSave and offset matrix at the head of clipOperators.
				int num2 = 2;
				for (int i = clipIndex; i < graphicState.ClipsAndMatrices.Count; i++)
				{
					graphicState.ClipsAndMatrices[i] = clipOperators[num2++];
				}
			}
			foreach (byte item in new List<byte>(graphicState.ColorsAndStyles.Keys))
			{
				Operator style = graphicState.ColorsAndStyles[item];
				if (style.Index > clipOperatorIndex)
				{
					Operator styleCopy = style.gzih();
					clipOperators.Add(styleCopy);
					if (!balanced)
					{
						graphicState.ColorsAndStyles[item] = styleCopy;
					}
				}
			}
		}
		return matrix;
	}
}
