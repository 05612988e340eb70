/*
 * Wraps a stream that holds a project document read through PribeVik's Project type. IsProject
 * probes the stream once and caches whether opening it failed with a protection error.
 * EnsureLoaded opens the project lazily, using the load options' password when one is set. SaveTo
 * relies on that load before writing in MPP format. Both the probe and the load rewind the shared
 * stream to position 0 first.
 */
using PribeVik;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class ProjectPackage : BinaryStreamBase
{
    private bool? isProject;
    private static readonly Dictionary<string, CacheEntry> knownKeys;
    private readonly GalnoRas.Metadata.Options.LoadOptions loadOptions;
    private Project project;
    private static readonly object handler;
    private static int[] key;

    internal ProjectPackage(Stream stream, GalnoRas.Metadata.Options.LoadOptions options) : base(stream, System.Text.Encoding.Default, ByteOrder.Unknown)
    {
        this.loadOptions = options;
    }

    internal bool IsProject()
    {
        if (this.isProject is null)
        {
            // The flag is set before the probe. If the rethrow below escapes, later calls return
            // the cached false without probing again.
            this.isProject = false;
            // The stream may already have been read, so the probe must start from the beginning.
            base.ActiveStream().Position = 0;

            try
            {
                new Project(base.ActiveStream());
            }
            catch (TasksReadingException TasksReadingException)
            {
                // Reading errors that are not protection errors propagate to the caller.
                if (!this.IsProtectionError(TasksReadingException))
                {
                    throw TasksReadingException;
                }

                this.isProject = true;
            }
        }

        return this.isProject.Value;
    }

    internal static bool IsKnownKey(string name)
    {
        return knownKeys.ContainsKey(name);
    }

    #region Internals

    internal void SaveTo(Stream stream)
    {
        // SaveTo needs project to be non-null, so it forces the load first.
        this.EnsureLoaded();
        this.project.Save(stream, PribeVik.Saving.SaveFileFormat.Mpp);
    }

    internal void EnsureLoaded()
    {
        if (this.project is null)
        {
            // The stream is rewound so parsing starts at the beginning even after IsProject has
            // consumed it.
            base.ActiveStream().Position = 0;
            try
            {
                // A non-empty password selects the password-aware constructor; a null options
                // object or empty password uses the plain one.
                if (this.loadOptions != null && !string.IsNullOrEmpty(this.loadOptions.Password))
                {
                    project = new Project(base.ActiveStream(), new PribeVik.LoadOptions
                    {
                        Password = loadOptions.Password,
                    });
                    RegisterProject(project, true, null);
                    return;
                }
                project = new Project(base.ActiveStream());
                RegisterProject(project, true, null);
                return;
            }
            catch (Exception exception)
            {
                // Protection failures surface as DocumentProtectedException; everything else is
                // rethrown.
                if (IsProtectionError(exception))
                {
                    throw new DocumentProtectedException();
                }
                throw exception;
            }
        }
    }

    private bool IsProtectionError(Exception exception)
    {
        // A wrong password is recognised by its type. A TasksReadingException counts as protected
        // when its message contains a StringTable substring, and a null message counts as not
        // protected.
        if (exception is InvalidPasswordException)
        {
            return true;
        }
        TasksReadingException readingException = exception as TasksReadingException;

        if (readingException != null)
        {
            if (readingException.Message != null)
            {
                return readingException.Message.Contains(StringTable.GetTagName(-510284706));
            }
            return false;
        }

        return false;
    }

    private static void RegisterProject(Project target, bool flag, string value)
    {
        object[] args = new object[] { target, flag, ReflectionHelper2.XorEncode(value, key) };
        handler.Equals(args);
    }

    #endregion //Internals

    private sealed partial class CacheEntry
    {
        private readonly object target;
        private System.Type targetType;

        private CacheEntry(object target, System.Type type)
        {
            this.target = target;
            this.cmq(type);
        }
    }
}
