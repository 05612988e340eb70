using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Interprets one command line from the drawing stream. The static flags are shared by every
/// instance, so pending, nesting and initialized state carries from one command to the next until a
/// matching command resets it.
/// </summary>
internal sealed class ScriptCommand : CloneableBase
{
    protected internal string commandText;
    protected internal static bool IsPending;
    protected internal static int NestingDepth;
    protected internal static bool IsInitialized;

    public ScriptCommand(string matrix) :  base(StringDecoder2.GetString(1580385257), false)
    {
        this.commandText=matrix;
    }

    /// <summary>
    /// Returns false only when the finishing command arrives with the host nullable flag set. The
    /// value stack then holds a single pushed string and the nesting depth is cleared.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        if (context.IsHostModeSet())
        {
            return ProcessHostMode(context);
        }
        // Matching is done on ToString(), which puts a fixed prefix before the command text.
        // Contains checks are tried in order, so a text matching two keys only takes the first
        // branch.
        String s = this.ToString();
        if (s.Contains(StringDecoder2.GetString(1580224746)))
        {
            IsPending = false;
            NestingDepth = 0;
            // The nullable flag is set only once. Once it has a value, later header commands never
            // change it.
            if (s.Contains(StringDecoder2.GetString(1580224767)) && !context.GetHostNullableFlag().HasValue)
            {
                context.SetHostNullableFlag(true);
            }
            else if (!context.GetHostNullableFlag().HasValue)
            {
                context.SetHostNullableFlag(false);
            }
        }
        else if (s.Equals(StringDecoder2.GetString(1580248340)))
        {
            if (context.GetHostNullableFlag() == true)
            {
                context.GetValueStackView().Clear();
                context.GetValueStackView().PushString(StringDecoder2.GetString(1580221318));
                NestingDepth = 0;
                return false;
            }
            else
                context.SetHostFlagS(true);
        }
        else if (s.Contains(StringDecoder2.GetString(1580224752))) {
            String fontName = ParseValue(commandText);
            // Only one font value is stored as itself. Any other value, including a null from a
            // failed parse, is replaced by a single fixed default.
            if (fontName.Equals(StringDecoder2.GetString(1580205422)))
                context.GetCurrentScope().GetGraphics().Metadata()[StringDecoder2.GetString(1580219083)] = fontName;
            else
                context.GetCurrentScope().GetGraphics().Metadata()[StringDecoder2.GetString(1580219083)] = StringDecoder2.GetString(1580205440);
        }
        else if (s.Contains(StringDecoder2.GetString(1580224668)))
        {
            float[] values = ParseFloats(commandText, 4);
            if (values != null)
            {
                // Only the four linear parts are taken. Translation is always zero, so the values
                // 1 0 0 1 give an identity matrix and no reset.
                Matrix mtx = new Matrix(values[0], values[1], values[2], values[3], 0.0f, 0.0f);
                context.GetCurrentScope().GetGraphics().Metadata()[StringDecoder2.GetString(1580205383)] = mtx;
                if (!mtx.IsIdentity)
                {
                    GraphicsElement graphics = context.GetCurrentScope().GetGraphics();
                    graphics.ResetWithFlag(false);
                    IState state = graphics as IState;
                    if (state != null)
                    {
                        state.Validate((string)null);
                    }
                }
            }
        }
        else if (s.Contains(StringDecoder2.GetString(1580224673)) && context.GetCurrentScope().GetGraphics().IsVisibleValue())
        {
            // This branch only acts when the nullable flag is true and nothing is pending. For
            // bounds 10 20 110 220 the page becomes 100 by 200.
            if (context.GetHostNullableFlag() == true && !IsPending)
            {
                int[] bounds = ParseInts(commandText, 4);
                if (bounds != null)
                {
                    int width = bounds[2] - bounds[0];
                    int height = bounds[3] - bounds[1];
                    // Zero-sized bounds are ignored, but negative sizes are not. Bounds 50 0 10 10
                    // give a width of -40 and still pass.
                    if (width != 0 && height != 0)
                    {
                        GraphicsElement graphics = context.GetCurrentScope().GetGraphics();
                        bool changed = HasChanged(graphics, width, height, bounds[0], bounds[1]);
                        if (changed)
                        {
                            graphics.SetPageSize(new Size(width, height));
                            LayeredDictionary.StoreQuad(graphics.Metadata(), StringDecoder2.GetString(1580218937),
                                new IntQuad(bounds[0], bounds[1], 0, 0));
                            graphics.ResetWithFlag(false);
                            IState state = graphics as IState;
                            if (state != null)
                            {
                                state.Validate((string)null);
                            }
                        }
                    }
                }
            }
        }
        else if (s.Contains(StringDecoder2.GetString(1580225357)) && context.GetCurrentScope().GetGraphics().IsVisibleValue())
        {
            // This branch runs whatever the nullable flag holds. It stores the origin in x, y
            // order.
            if (!IsPending)
            {
                int[] bounds = ParseInts(commandText, 4);
                if (bounds != null)
                {
                    int w = bounds[2] - bounds[0];
                    int h = bounds[3] - bounds[1];

                    if (w != 0 && h != 0)
                    {
                        GraphicsElement graphics = context.GetCurrentScope().GetGraphics();
                        bool changed = HasChanged(graphics, w, h, bounds[0], bounds[1]);
                        if (changed)
                        {
                            graphics.SetPageSize(new Size(w, h));
                            LayeredDictionary.StoreQuad(graphics.Metadata(), StringDecoder2.GetString(1580218937),
                                new IntQuad(bounds[0], bounds[1], 0, 0));
                            graphics.ResetWithFlag(false);
                            IState state = graphics as IState;
                            if (state != null)
                            {
                                state.Validate((string)null);
                            }
                        }
                    }
                }
            }
        }
        else if (s.Equals(StringDecoder2.GetString(1580207395)))
        {
            // While IsInitialized stays true, this command no longer increases the nesting depth.
            // It only marks the stream as pending.
            if (!IsInitialized)
            {
                if (NestingDepth == 0)
                {
                    SaveState(context);
                    IsInitialized = true;
                }
                NestingDepth++;
            }
            IsPending = true;
        }
        else if (s.Equals(StringDecoder2.GetString(1580207311)))
        {
            IsPending = true;
        }
        else if (s.Contains(StringDecoder2.GetString(1580225365)))
        {
            // State is saved only at the outermost level, when the depth is zero. Deeper levels
            // only count up.
            if (NestingDepth == 0)
            {
                SaveState(context);
                IsInitialized = true;
            }
            NestingDepth++;
        }
        else if (s.Equals(StringDecoder2.GetString(1580207445)))
        {
            IsPending = true;
            context.SetHostFlagU(true);
        }

        return true;
    }

    private void SaveState(ExecutionContext context)
    {
        GraphicsElement graphics = context.GetCurrentScope().GetGraphics();
        if (graphics != null)
        {
            // Only these two graphics types have state to save. Other types are left as they are.
            if (graphics is RecordingCanvas canvas)
            {
                canvas.SaveMatrix();
            }
            else if (graphics is PageRenderer7 renderer)
            {
                renderer.Rewind();
            }
        }
    }

    /// <summary>
    /// Check for diff: changes w,h,x,y.
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private bool HasChanged(GraphicsElement graphics, int width, int height, int x, int y)
    {
        // A missing stored origin counts as 0,0. A first command whose origin is 0,0 and whose
        // size matches the page therefore reports no change.
        IntQuad point = graphics.GetPointProperty(StringDecoder2.GetString(1580218937));
        int px = 0, py = 0;
        if (point != null)
        {
            px = point.First;
            py = point.Second;
        }
        return ((graphics.GetPageSize().Width != width) || (graphics.GetPageSize().Height != height) || (px != x) || (py != y));
    }

    /// <summary>
    /// In host mode nothing is drawn. Values go into the host settings, and byte offsets go into
    /// the host record: index 0 is the start and index 1 is the end.
    /// </summary>
    private bool ProcessHostMode(ExecutionContext context)
    {
        BrushSettings settings = context.GetHostSource();
        String s = this.ToString();
        if (s.Contains(StringDecoder2.GetString(1580224746)))
        {
            IsPending = false;
            if (s.Contains(StringDecoder2.GetString(1580224767)) && !context.GetHostNullableFlag().HasValue)
            {
                context.SetHostNullableFlag(true);
            }
            else if (!context.GetHostNullableFlag().HasValue)
            {
                context.SetHostNullableFlag(false);
            }
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetHeaderEnd(offsets[1]);
        }
        else if (s.Contains(StringDecoder2.GetString(1580225387)))
        {
            // The text after the first colon and the one character after it becomes the value. For
            // "k: v" that is "v". The first value found wins.
            if (settings.GetName() == null)
                settings.SetName(s.Substring(Math.Min(s.IndexOf(':') + 2, s.Length)));
        }
        else if (s.Contains(StringDecoder2.GetString(1580225403)))
        {
            if (settings.GetLabel() == null)
                settings.SetLabel(s.Substring(Math.Min(s.IndexOf(':') + 2, s.Length)));
        }
        else if (s.Contains(StringDecoder2.GetString(1580225286)))
        {
            if (settings.GetTitle() == null)
                settings.SetTitle(s.Substring(Math.Min(s.IndexOf(':') + 2, s.Length)));
        }
        else if (s.Contains(StringDecoder2.GetString(1580224752)) || s.Contains(StringDecoder2.GetString(1580224668)))
        {
            return true;
        }
        else if (s.Contains(StringDecoder2.GetString(1580225300)))
        {
            // An order of zero counts as unset, so a later nonzero value replaces it. A text that
            // is not a number is skipped.
            int order;
            if (settings.GetOrder() == 0 && int.TryParse(s.Substring(Math.Min(s.IndexOf(':') + 2, s.Length)), out order))
                settings.SetOrder(order);
        }
        else if (s.Contains(StringDecoder2.GetString(1580225314)))
        {
            // Unlike name, label and title, the tag is overwritten every time.
            context.GetHostSource().SetTag(s.Substring(Math.Min(s.IndexOf(':') + 2, s.Length)));
        }
        else if (s.Contains(StringDecoder2.GetString(1580224673)))
        {
            // This can store null indices if parsing fails. The offsets are still recorded.
            int[] indices = ParseInts(commandText, 4);
            settings.SetIndices(indices);
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetIndicesStart(offsets[0]);
            context.GetHostRecord().SetIndicesEnd(offsets[1]);
            context.GetHostRecord().AddSegment(new SegmentInfo(StringDecoder2.GetString(1580224673), offsets[0], offsets[1]));
        }
        else if (s.Contains(StringDecoder2.GetString(1580225357)))
        {
            return true;
        }
        else if (s.Contains(StringDecoder2.GetString(1580225487)))
        {
            float[] weights = ParseFloats(commandText, 4);
            settings.SetWeights(weights);
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetWeightsStart(offsets[0]);
            context.GetHostRecord().SetWeightsEnd(offsets[1]);
            context.GetHostRecord().AddSegment(new SegmentInfo(StringDecoder2.GetString(1580225487), offsets[0], offsets[1]));
        }
        else if (s.Contains(StringDecoder2.GetString(1580225494)))
        {
            float[] positions = ParseFloats(commandText, 4);
            settings.SetPositions(positions);
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetPositionsStart(offsets[0]);
            context.GetHostRecord().SetPositionsEnd(offsets[1]);
            context.GetHostRecord().AddSegment(new SegmentInfo(StringDecoder2.GetString(1580225494), offsets[0], offsets[1]));
        }
        else if (s.Equals(StringDecoder2.GetString(1580204684)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetBlockStart(offsets[0]);
            context.GetHostRecord().SetBlockEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580207382)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetSectionEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580207164)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetGroupStart(offsets[0]);
            context.GetHostRecord().SetGroupEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580207311)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetMarkStart(offsets[0]);
            context.GetHostRecord().SetMarkEnd(offsets[1]);
        }
        else if (s.Contains(StringDecoder2.GetString(1580225510)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetTagStart(offsets[0]);
        }
        else if (s.Contains(StringDecoder2.GetString(1580225408)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetTagEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580225440)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetEntryStart(offsets[0]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580225102)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetEntryEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580207232)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetBodyEnd(offsets[1]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580207445)))
        {
            IsPending = true;
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetCloseStart(offsets[0]);
        }
        else if (s.Equals(StringDecoder2.GetString(1580248340)))
        {
            long[] offsets = context.GetHostOffsets(s);
            context.GetHostRecord().SetFinishStart(offsets[0]);
            if (context.GetHostNullableFlag() == true)
            {
                context.GetValueStackView().Clear();
                context.GetValueStackView().PushString(StringDecoder2.GetString(1580221318));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null instead of throwing.
    /// </summary>
    private string ParseValue(string s)
    {
        try
        {
            return s.Trim().Substring(s.Trim().IndexOf(':') + 1).Trim();
        } catch (Exception) {
            return null;
        }
    }

    /// <summary>
    /// Returns null if any part fails to parse. With fewer than amount parts, the missing slots
    /// stay 0. The split limit keeps any extra text inside the last part, and that part then fails
    /// to parse.
    /// </summary>
    private int[] ParseInts(string s, int amount)
    {
        int[] result = new int[amount];
        try
        {
            string[] parts = s.Trim().Substring(s.Trim().IndexOf(':') + 1)
                .Split(new char[] { ' ' }, amount, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < parts.Length; index++)
            {
                result[index] = Convert.ToInt32(parts[index]);
            }
        } catch (Exception) {
            return null;
        }
        return result;
    }

    private float[] ParseFloats(string s, int amount)
    {
        float[] result = new float[amount];
        try
        {
            string[] parts = s.Trim().Substring(s.Trim().IndexOf(':') + 1)
                .Split(new char[] { ' ' }, amount, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < parts.Length; index++)
            {
                // Parses with a fixed format provider, so the decimal separator does not depend on
                // the current culture.
                result[index] = Convert.ToSingle(parts[index], ValueParser2.FormatProvider);
            }
        }
        catch (Exception) {
            return null;
        }
        return result;
    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580225114);
    }

    public string GetCommandText()
    {
        return commandText;
    }

    public override int GetHashCode()
    {
        return commandText.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // Compares the command strings by reference, not by content, while GetHashCode uses
        // content. Equal texts from different instances are therefore unequal unless they share
        // one string.
        return obj is ScriptCommand other && ReferenceEquals(commandText, other.commandText);
    }

    public override object Clone()
    {
        return new ScriptCommand(commandText);
    }

    public override string GetSummary()
    {
        return commandText;
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580711229) + commandText;
    }
}
