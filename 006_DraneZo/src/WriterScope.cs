/*
 * Holds the output writer and context built from document options, and hands out clones that read
 * both through the original scope. The original may create and register its own writer, and
 * disposing the original releases that registration. The GetLocation overloads walk from a
 * declaration to its rule, its stylesheet and then a location, giving null at the first missing
 * link.
 */
using System;
using System.IO;

internal sealed class WriterScope : IDisposable
{
    /// <summary>
    /// Reads through root, so a clone sees the original's writer, and sees null once the original
    /// has been disposed.
    /// </summary>
    public qzy GetWriter()
    {
        return root.writer;
    }

    public rou GetContext()
    {
        return root.context;
    }

    public bool GetIsOwner()
    {
        return isOwner;
    }

    public void SetIsOwner(bool value)
    {
        isOwner = value;
    }

    public WriterScope Clone()
    {
        return new WriterScope(this);
    }

    /// <summary>
    /// The writer comes from options.GetEncoding() when that is non-null. When it is null and
    /// options.IsLocked() holds, a new qzy is created, registered under the mode (or the given
    /// location if there is no mode) and titled. When it is null and not locked, the writer stays
    /// null.
    /// </summary>
    private WriterScope(TextWriter textWriter, IDocumentOptions options, FilePath location)
    {
        root = this;
        SetIsOwner(options.IsStrict());
        context = (rou)(object)options.GetSettings().__n043460e359932ec6b03965d4(options, textWriter);
        bool flag = options.GetEncoding() == null;
        if (flag)
        {
            bool flag2 = options.IsLocked();
            if (flag2)
            {
                writer = new qzy(options.GetScope());
                registration = writer.ekvj(options.GetMode() ?? location);
                writer.ekuz().cmwd(options.GetTitle());
                return;
            }
        }
        writer = options.GetEncoding();
    }

    /// <summary>
    /// A clone keeps only root, and its own fields stay unset. GetIsOwner on a clone therefore
    /// reports false until set, and disposing a clone releases nothing belonging to the original.
    /// </summary>
    private WriterScope(WriterScope from)
    {
        root = from.root;
    }

    public void Dispose()
    {
        root = null;
        writer = null;
        context = null;
        bool flag = registration != null;
        if (flag)
        {
            registration.Dispose();
            registration = null;
        }
    }

    /// <summary>
    /// Prefers the sheet's __na93ea5a1da56f2436d42c347 value, falls back to deriving a location
    /// from the owner node, and gives null when neither exists.
    /// </summary>
    private static FilePath GetLocation(ICssStyleSheet sheet)
    {
        bool flag = sheet.__na93ea5a1da56f2436d42c347() != null;
        FilePath result;
        if (flag)
        {
            result = new FilePath(sheet.__na93ea5a1da56f2436d42c347());
        }
        else
        {
            bool flag2 = sheet.OwnerNode != null;
            if (flag2)
            {
                result = ElementInfo.whe.fufx(SourceItem.klo.cwxt(sheet.OwnerNode));
            }
            else
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Only the first rule decides the location of a rule list.
    /// </summary>
    private static FilePath GetLocation(ICSSRuleList rules)
    {
        bool flag = rules.Length != 0;
        FilePath result;
        if (flag)
        {
            result = GetLocation(rules[0]);
        }
        else
        {
            result = null;
        }
        return result;
    }

    private static FilePath GetLocation(ICssRule2 rule)
    {
        bool flag = rule.ParentStyleSheet != null;
        FilePath result;
        if (flag)
        {
            result = GetLocation(rule.ParentStyleSheet);
        }
        else
        {
            result = null;
        }
        return result;
    }

    private static FilePath GetLocation(ICssStyleDeclaration declaration)
    {
        bool flag = declaration.ParentRule2 == null;
        FilePath result;
        if (flag)
        {
            result = null;
        }
        else
        {
            result = GetLocation(declaration.ParentRule2);
        }
        return result;
    }

    private WriterScope root;

    private qzy writer;

    private rou context;

    private IDisposable registration;

    private bool isOwner;
}
