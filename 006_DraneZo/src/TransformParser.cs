/*
 * Turns a transform attribute string into a GDI+ Matrix, applies it to path nodes, and computes
 * the matrix that fits a viewBox into a target area. ParseTransformTokens splits the string into
 * named operations with float arguments, keyed 0, 1, 2 and so on in source order. ParseTransform
 * replays them onto one Matrix, and ApplyTransform converts the result for the target. Each
 * operation is identified below by the Matrix call it triggers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

internal sealed class TransformParser
{
	private FontSizeResolver fontSizeResolver;

	internal TransformParser(FontSizeResolver resolver)
	{
		fontSizeResolver = resolver;
	}

	internal void ApplyTransform(TreeNode9 node, Node5 target, SizeF size)
	{
		TransformMatrix4 transform = MatrixConverter.FromMatrix(ParseTransform(node.Attributes[StringDecoder2.GetString(1580706934)], size));
		if (target is GraphicsPath2 graphicsPath)
		{
			// A path with a tree gets the transform multiplied into it; otherwise the path's
			// matrix is replaced. Targets of any other type are left unchanged.
			if (graphicsPath.GetTree() != null)
			{
				graphicsPath.GetTree().Multiply(transform);
			}
			else
			{
				graphicsPath.SetMatrix(transform);
			}
		}
		else if (target is ClosedPath closedPath)
		{
			closedPath.ApplyTransform(transform);
		}
	}

	internal Matrix ParseTransform(string transform, SizeF size)
	{
		// Any exception while tokenizing or applying, such as too few arguments for an operation,
		// turns the whole result into the identity matrix and drops operations already applied.
		try
		{
			// Matrix calls default to prepend order, so the last listed operation acts on points
			// first, as in nested transforms.
			Matrix matrix = new Matrix();
			Dictionary<int, NamedValues2> dictionary = ParseTransformTokens(transform, size);
			// Keys run from 0 without gaps, so this loop replays operations in the order they
			// appear.
			for (int i = 0; i < dictionary.Count; i++)
			{
				NamedValues2 entry = dictionary[i];
				string name = entry.Name;
				float[] values = entry.Values;
				if (name == null)
				{
					continue;
				}
				int length = name.Length;
				switch (length)
				{
				case 6:
				{
					char first = name[0];
					if (first != 'm')
					{
						if (first != 'r')
						{
							break;
						}
						if (name == StringDecoder2.GetString(1580455751))
						{
							matrix.Rotate(values[0]);
						}
					}
					else if (name == StringDecoder2.GetString(1580396395))
					{
						// The six values become m11, m12, m21, m22, dx and dy of the new Matrix.
						matrix.Multiply(new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]));
					}
					break;
				}
				case 5:
				{
					char last = name[4];
					switch (last)
					{
					case 'X':
						if (name == StringDecoder2.GetString(1580396375))
						{
							// Angles are in degrees and Tan turns them into shear factors; for
							// example, 45 gives 1, so x gains y times 1.
							matrix.Shear((float)Math.Tan(values[0] / 180f * Math.PI), 0f);
						}
						break;
					case 'Y':
						if (name == StringDecoder2.GetString(1580396355))
						{
							matrix.Shear(0f, (float)Math.Tan(values[0] / 180f * Math.PI));
						}
						break;
					case 'e':
						if (name == StringDecoder2.GetString(1580455091))
						{
							matrix.Scale(values[0], values[1]);
						}
						break;
					case 'r':
						if (name == StringDecoder2.GetString(1580837360))
						{
							// Unlike the angle cases, these two values are passed to Shear
							// unchanged, as factors.
							matrix.Shear(values[0], values[1]);
						}
						break;
					}
					break;
				}
				case 9:
					if (name == StringDecoder2.GetString(1580455770))
					{
						matrix.Translate(values[0], values[1]);
					}
					break;
				case 4:
					if (name == StringDecoder2.GetString(1580380649))
					{
						// Both angles are converted; with one argument the second is zero, which
						// gives a purely horizontal shear.
						matrix.Shear((float)Math.Tan(values[0] / 180f * Math.PI), (float)Math.Tan(values[1] / 180f * Math.PI));
					}
					break;
				}
			}
			return matrix;
		}
		catch (Exception)
		{
			return new Matrix();
		}
	}

	internal Dictionary<int, NamedValues2> ParseTransformTokens(string transform, SizeF size)
	{
		// Splitting on the eight operation names leaves only the argument text between them, and
		// empty pieces are dropped.
		string[] parts = transform.Split(new string[8]
		{
			StringDecoder2.GetString(1580455751), StringDecoder2.GetString(1580455770), StringDecoder2.GetString(1580455091), StringDecoder2.GetString(1580837360), StringDecoder2.GetString(1580396375), StringDecoder2.GetString(1580396355), StringDecoder2.GetString(1580380649), StringDecoder2.GetString(1580396395)
		}, StringSplitOptions.RemoveEmptyEntries);
		Dictionary<int, NamedValues2> dictionary = new Dictionary<int, NamedValues2>();
		int count = 0;
		int start = 0;
		for (int i = 0; i < parts.Length; i++)
		{
			string part = parts[i];
			if (part.Trim().Length == 0)
			{
				continue;
			}
			// Recovers the name from the original string. It scans back from the argument text to
			// the nearest space, comma or ')' (or the start of the string), takes what lies
			// between, then trims it and removes two fixed substrings.
			int position = transform.IndexOf(part);
			for (int j = position; j >= 0; j--)
			{
				start = j;
				if (transform[j] == ' ' || transform[j] == ',' || transform[j] == ')')
				{
					break;
				}
			}
			string name = transform.Substring(start, position - start).Trim().Replace(StringDecoder2.GetString(1580704169), string.Empty)
				.Replace(StringDecoder2.GetString(1580704161), string.Empty);
			string arguments = part.Replace(StringDecoder2.GetString(1580704169), string.Empty).Replace(StringDecoder2.GetString(1580704161), string.Empty)
				.Trim();
			// Two names take arguments with units, converted by FontSizeResolver.ToPoints; all
			// others are parsed as invariant-culture floats.
			bool plainNumbers = name != StringDecoder2.GetString(1580455770) && name != StringDecoder2.GetString(1580396395);
			string[] tokens = arguments.Split(new string[2]
			{
				StringDecoder2.GetString(1580709144),
				StringDecoder2.GetString(1580706615)
			}, StringSplitOptions.RemoveEmptyEntries);
			// With zero tokens, tokens[0] throws, and ParseTransform turns that into the identity
			// matrix.
			if (tokens.Length <= 2)
			{
				float first = (plainNumbers ? float.Parse(tokens[0], CultureInfo.InvariantCulture) : fontSizeResolver.ToPoints(tokens[0], string.Empty, null));
				float second = 0f;
				// With only one argument the second value copies the first, except for the two
				// named operations below, where it stays zero; for example, a single scale
				// argument of 2 gives (2,2).
				bool zeroSecond = name == StringDecoder2.GetString(1580455770) || name == StringDecoder2.GetString(1580380649);
				second = ((tokens.Length <= 1) ? (zeroSecond ? 0f : first) : (plainNumbers ? float.Parse(tokens[1], CultureInfo.InvariantCulture) : fontSizeResolver.ToPoints(tokens[1], string.Empty, null)));
				dictionary.Add(count++, new NamedValues2(name, new float[2] { first, second }));
			}
			else if (tokens.Length == 3 && name == StringDecoder2.GetString(1580455751))
			{
				// Three arguments on the name that ParseTransform applies as Rotate become shift,
				// rotate, shift back, so the turn is about that point; "45 10 20" gives (10,20),
				// 45, then (-10,-20) after unit conversion.
				dictionary.Add(count++, new NamedValues2(StringDecoder2.GetString(1580455770), new float[2]
				{
					fontSizeResolver.ToPoints(tokens[1], string.Empty, null),
					fontSizeResolver.ToPoints(tokens[2], string.Empty, null)
				}));
				dictionary.Add(count++, new NamedValues2(StringDecoder2.GetString(1580455751), new float[1] { float.Parse(tokens[0], CultureInfo.InvariantCulture) }));
				dictionary.Add(count++, new NamedValues2(StringDecoder2.GetString(1580455770), new float[2]
				{
					0f - fontSizeResolver.ToPoints(tokens[1], string.Empty, null),
					0f - fontSizeResolver.ToPoints(tokens[2], string.Empty, null)
				}));
			}
			else if (name == StringDecoder2.GetString(1580396395))
			{
				// The first four arguments are plain factors and the last two are converted
				// offsets; fewer than six throw and extra ones are ignored. Other names with more
				// than two arguments produce no entry.
				dictionary.Add(count++, new NamedValues2(StringDecoder2.GetString(1580396395), new float[6]
				{
					float.Parse(tokens[0], CultureInfo.InvariantCulture),
					float.Parse(tokens[1], CultureInfo.InvariantCulture),
					float.Parse(tokens[2], CultureInfo.InvariantCulture),
					float.Parse(tokens[3], CultureInfo.InvariantCulture),
					fontSizeResolver.ToPoints(tokens[4], string.Empty, null),
					fontSizeResolver.ToPoints(tokens[5], string.Empty, null)
				}));
			}
		}
		return dictionary;
	}

	internal TransformMatrix4 ComputeFitTransform(float[] viewBox, float width, float height, string alignment)
	{
		// viewBox is read as [x, y, width, height]; the two ratios decide whether height or width
		// limits a uniform scale.
		TransformMatrix4 transform = new TransformMatrix4();
		float boxRatio = viewBox[2] / viewBox[3];
		float targetRatio = width / height;
		// One alignment value scales each axis on its own and ignores the aspect ratio.
		if (alignment == StringDecoder2.GetString(1580699529))
		{
			transform.Scale(width / viewBox[2], height / viewBox[3]);
			transform.Translate(0f - viewBox[0], 0f - viewBox[1]);
		}
		else if (boxRatio < targetRatio)
		{
			// The box is narrower than the target, so height sets the scale and the horizontal
			// slack, in viewBox units, is applied by alignment as none, half or all of it.
			float scale = height / viewBox[3];
			transform.Scale(scale, scale);
			if (alignment == StringDecoder2.GetString(1580336920) || alignment == StringDecoder2.GetString(1580337103) || alignment == StringDecoder2.GetString(1580337122))
			{
				transform.Translate(0f - viewBox[0], 0f - viewBox[1]);
			}
			else if (alignment == StringDecoder2.GetString(1580336937) || alignment == StringDecoder2.GetString(1580337116) || alignment == StringDecoder2.GetString(1580337139))
			{
				// Example: viewBox 0 0 100 50 into 400x100 gives scale 2 and a visible width of
				// 200, so the slack is -100; this branch shifts x by +50 and the last branch by
				// +100.
				transform.Translate(0f - viewBox[0] - (viewBox[2] - width * viewBox[3] / height) / 2f, 0f - viewBox[1]);
			}
			else
			{
				transform.Translate(0f - viewBox[0] - (viewBox[2] - width * viewBox[3] / height), 0f - viewBox[1]);
			}
		}
		else
		{
			// Equal ratios also land here; width sets the scale and the vertical slack is applied
			// the same way.
			float scale = width / viewBox[2];
			transform.Scale(scale, scale);
			if (alignment == StringDecoder2.GetString(1580336920) || alignment == StringDecoder2.GetString(1580336937) || alignment == StringDecoder2.GetString(1580336958))
			{
				transform.Translate(0f - viewBox[0], 0f - viewBox[1]);
			}
			else if (alignment == StringDecoder2.GetString(1580337103) || alignment == StringDecoder2.GetString(1580337116) || alignment == StringDecoder2.GetString(1580337133))
			{
				transform.Translate(0f - viewBox[0], 0f - viewBox[1] - (viewBox[3] - height * viewBox[2] / width) / 2f);
			}
			else
			{
				transform.Translate(0f - viewBox[0], 0f - viewBox[1] - (viewBox[3] - height * viewBox[2] / width));
			}
		}
		return transform;
	}
}
