/*
 * Holds the options for a text replacement: whether a regular expression is used, what to do when
 * the font lacks a character, and whether the first match or all matches are replaced. A handler
 * attached from inside the library is notified whenever any option is set. Handlers are combined
 * into one delegate field without locks. Each setter raises the event after storing the new value,
 * even when the value has not changed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace DraneZo.Facades
{
    public sealed class ReplaceTextStrategy
    {
      private bool isRegularExpressionUsed;
      private ReplaceTextStrategy.NoCharacterAction noCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont;
      private EventHandler InternalChanged;
      /// <summary>
      /// This field has no initializer, so it starts at ReplaceFirst, the first member of the enum,
      /// while isRegularExpressionUsed starts as false.
      /// </summary>
      private ReplaceTextStrategy.Scope replaceScope;

      /// <summary>
      /// Adds the handler without a lock. It builds the combined delegate from the value it read,
      /// and CompareExchange installs it only if the field still holds that value. Otherwise the
      /// loop retries with the newer value, so an attach or detach running at the same time is not
      /// lost.
      /// </summary>
      internal void AttachChangeHandler(EventHandler Handler)
      {
        EventHandler changed = this.InternalChanged;
        EventHandler comparand;
        do
        {
          comparand = changed;
          EventHandler value = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) Handler);
          changed = Interlocked.CompareExchange<EventHandler>(ref this.InternalChanged, value, comparand);
        }
        while (changed != comparand);
      }

      /// <summary>
      /// Works like AttachChangeHandler but uses Delegate.Remove. Removing a handler that was never
      /// attached leaves the delegate as it was.
      /// </summary>
      internal void DetachChangeHandler(EventHandler Handler)
      {
        EventHandler changed = this.InternalChanged;
        EventHandler comparand;
        do
        {
          comparand = changed;
          EventHandler value = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) Handler);
          changed = Interlocked.CompareExchange<EventHandler>(ref this.InternalChanged, value, comparand);
        }
        while (changed != comparand);
      }

      public bool IsRegularExpressionUsed
      {
        get => this.isRegularExpressionUsed;
        set
        {
          this.isRegularExpressionUsed = value;
          // The ?. operator reads the field once, so a handler detached at the same moment cannot
          // lead to a call on null.
          this.InternalChanged?.Invoke((object) this, EventArgs.Empty);
        }
      }

      /// <summary>
      /// Represents the action when no character in given font has been found.
      /// </summary>
      public ReplaceTextStrategy.NoCharacterAction NoCharacterBehavior
      {
        get => this.noCharacterBehavior;
        set
        {
          this.noCharacterBehavior = value;
          this.InternalChanged?.Invoke((object) this, EventArgs.Empty);
        }
      }

      public ReplaceTextStrategy.Scope ReplaceScope
      {
        get => this.replaceScope;
        set
        {
          this.replaceScope = value;
          this.InternalChanged?.Invoke((object) this, EventArgs.Empty);
        }
      }

      public enum NoCharacterAction
      {
        ThrowException,
        UseStandardFont,
        ReplaceAnyway,
      }

      public enum Scope
      {
        ReplaceFirst,
        ReplaceAll,
      }
    }
}
