/*
 * Extends the DevExpress navigation bar with custom painting and keyboard navigation across
 * groups. The constructor wires handlers that make non-normal group captions bold and hand-paint
 * enabled links that are hot or pressed. Focus handling hides the selection while the control is
 * unfocused: LostFocus saves the selected link into currentLink and clears it, and Enter restores
 * that link or moves on to an enabled one. Up and Down call SelectNextLink, which relies on
 * FindNearItemLink. That search walks links in order, skips disabled ones, and steps through
 * visible groups with wrap-around via NextGroup and GetNextVisibleGroup.
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class NavbarControlEx : NavBarControl
  {
    /// <summary>
    /// Holds the link that was selected when focus was last lost, shared between the LostFocus and
    /// Enter handlers.
    /// </summary>
    private NavBarItemLink currentLink;

    public NavbarControlEx()
    {
      this.CustomDrawGroupCaption += (sender, e) =>
      {
        // Any state other than Normal, such as hot or pressed, draws the caption in bold.
        if (e.ObjectInfo.State != DevExpress.Utils.Drawing.ObjectState.Normal)
        {
          e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
        }
      };
      this.CustomDrawLink += (sender, e) =>
      {
        // Only hot and pressed links are painted here. In every other state e.Handled stays false,
        // so default painting applies.
        if (e.ObjectInfo.State == DevExpress.Utils.Drawing.ObjectState.Hot || e.ObjectInfo.State == DevExpress.Utils.Drawing.ObjectState.Pressed)
        {
          var rNonCocancelT = e.RealBounds;
          // The rectangle shrunk by one pixel on each side is the area used for the gradient and
          // for layout.
          rNonCocancelT.Inflate(-1, -1);
          var formatT = new StringFormat();
          formatT.LineAlignment = StringAlignment.Center;
          // With HotkeyPrefix.Show, an ampersand in the caption is drawn as an underlined
          // mnemonic.
          formatT.HotkeyPrefix = HotkeyPrefix.Show;
          var args = e.ObjectInfo as NavLinkInfoArgs;

          // Disabled links are left to default painting, even when they are hot or pressed.
          if (args.Link.Enabled)
          {
            Rectangle rt, rtext;
            if (args.Link.Group.GroupCaptionUseImage == NavBarImage.Large)
            {
              rt = rNonCocancelT;
              // Centres a 32-pixel-wide image box. For example, a width of 100 inflates by -(68)/2
              // = -34 on each side, leaving 32, and the box is also shrunk by 2 pixels vertically.
              rt.Inflate(-(rNonCocancelT.Width - 32) / 2, -2);
              rtext = rNonCocancelT;
              Convert.ToInt16(e.Graphics.MeasureString(e.Caption, e.Appearance.Font).Height);
              formatT.Alignment = StringAlignment.Center;
            }
            else
            {
              rt = rNonCocancelT;
              // In the small-image layout the image gets a 16-pixel column offset by (2,2), and
              // the caption starts 23 pixels in from the left.
              rt.Width = 16;
              rt.Offset(2, 2);
              rtext = new Rectangle(rNonCocancelT.Left + 23, rNonCocancelT.Top, rNonCocancelT.Width - 23, rNonCocancelT.Height);
              formatT.Alignment = StringAlignment.Near;
            }
            switch (e.ObjectInfo.State)
            {
              case DevExpress.Utils.Drawing.ObjectState.Hot:
                // The hot state paints a white background, draws the image and caption one pixel
                // higher, and uses black text.
                e.Handled = true;
                var hgbT = new LinearGradientBrush(rNonCocancelT, Color.White, Color.White, LinearGradientMode.Horizontal);
                rt.Offset(0, -1);
                rtext.Offset(0, -1);
                e.Graphics.FillRectangle(Brushes.White, e.RealBounds);
                e.Graphics.FillRectangle(hgbT, rNonCocancelT);

                if (e.Image != null)
                {
                  e.Graphics.DrawImageUnscaled(e.Image, rt);
                }
                e.Graphics.DrawString(e.Caption, e.Appearance.Font, Brushes.Black, rtext, formatT);
                hgbT.Dispose();
                break;
              // The outer condition admits only Hot and Pressed, so this branch paints the pressed
              // state. It fills with the solid colour, draws a bold white caption, and then
              // disposes the brushes and font it created.
              default:
                hgbT = new LinearGradientBrush(rNonCocancelT, Color.FromArgb(49, 106, 197), Color.FromArgb(49, 106, 197), LinearGradientMode.Horizontal);
                var fontT = new Font(e.Appearance.Font, FontStyle.Bold);
                var fillT = new SolidBrush(Color.FromArgb(49, 106, 197));
                e.Graphics.FillRectangle(fillT, e.RealBounds);
                e.Graphics.FillRectangle(hgbT, rNonCocancelT);

                if (e.Image != null)
                {
                  e.Graphics.DrawImageUnscaled(e.Image, rt);
                }
                e.Graphics.DrawString(e.Caption, fontT, Brushes.White, rtext, formatT);
                fontT.Dispose();
                fillT.Dispose();
                hgbT.Dispose();
                break;
            }
            // Marking the event handled stops the default renderer from drawing over the custom
            // paint.
            e.Handled = true;
          }
          // Disposed whether or not the link was enabled, because it is created before that check.
          formatT.Dispose();
        }
      };

      this.Enter += (sender, e) =>
      {
        // With no remembered link, the first enabled link is selected by searching forward.
        if (currentLink == null)
        {
          Trace.WriteLine("Got Focus:Current null");
          SelectNextLink(true);
          return;
        }
        else
        {
          // If the remembered link has been disabled, the search moves forward to another enabled
          // link. Because LostFocus cleared SelectedLink, the search starts from the first visible
          // group.
          if (!currentLink.Enabled)
          {
            SelectNextLink(true);
          }
          else
          {
            this.SelectedLink = currentLink;
          }
        }
        Trace.WriteLine("Got Focus:Current " + currentLink.Caption);
      };
      this.LostFocus += (sender, e) =>
      {
        // The link is saved only when something is selected, so losing focus with no selection
        // keeps the previously remembered link.
        if (this.SelectedLink != null)
        {
          currentLink = this.SelectedLink;
          if (currentLink != null)
          {
            Trace.WriteLine("Current " + currentLink.Caption);
          }
          else
          {
            Trace.WriteLine("Current null");
          }
        }
        this.SelectedLink = null;
      };
    }

    /// <summary>
    /// Scans from the first or the last group and stops at the first visible one. If none is
    /// visible, it returns the last group examined; it returns null only when there are no groups.
    /// </summary>
    private NavBarGroup GetFirstVisibleGroup(bool forward)
    {
      NavBarGroup group = null;
      if (forward)
      {
        for (int i = 0; i < this.Groups.Count; i++)
        {
          group = this.Groups[i];
          if (group.Visible)
          {
            break;
          }
        }
      }
      else
      {
        for (int i = this.Groups.Count - 1; i >= 0; i--)
        {
          group = this.Groups[i];
          if (group.Visible)
          {
            break;
          }
        }
      }
      return group;
    }

    /// <summary>
    /// Scans from index in the given direction and, if it ends on a hidden group without having
    /// started at the edge, rescans once from the opposite end. For example, with four groups where
    /// only group 1 is visible, a forward scan from 2 checks 2 and 3, restarts at 0, and returns
    /// group 1.
    /// </summary>
    private NavBarGroup GetNextVisibleGroup(int index, bool forward)
    {
      NavBarGroup ret = null;
      if (forward)
      {
        for (int i = index; i < this.Groups.Count; i++)
        {
          ret = this.Groups[i];
          if (ret.Visible)
          {
            break;
          }
        }
        if (!ret.Visible && index > 0)
        {
          ret = GetNextVisibleGroup(0, forward);
        }
      }
      else
      {
        for (int i = index; i >= 0; i--)
        {
          ret = this.Groups[i];
          if (ret.Visible)
          {
            break;
          }
        }
        if (!ret.Visible && index < this.Groups.Count - 1)
        {
          ret = GetNextVisibleGroup(this.Groups.Count - 1, false);
        }
      }
      return ret;
    }

    /// <summary>
    /// A null group yields the first visible group in the given direction. Otherwise it returns the
    /// neighbouring visible group, wrapping past the last or first index. With no groups at all it
    /// returns null.
    /// </summary>
    private NavBarGroup NextGroup(NavBarGroup group, bool forward)
    {
      Trace.WriteLine($"NextGroup forward:{forward}");
      NavBarGroup nextGroup = null;
      if (this.Groups.Count == 0)
      {
        return null;
      }
      if (group == null)
      {
        nextGroup = GetFirstVisibleGroup(forward);
      }
      else if (forward)
      {
        if (this.Groups.IndexOf(group) < this.Groups.Count - 1)
        {
          nextGroup = GetNextVisibleGroup(this.Groups.IndexOf(group) + 1, forward);
        }
        else
        {
          nextGroup = GetNextVisibleGroup(0, forward);
        }
      }
      else
      {
        if (this.Groups.IndexOf(group) > 0)
        {
          nextGroup = GetNextVisibleGroup(this.Groups.IndexOf(group) - 1, false);
        }
        else
        {
          nextGroup = GetNextVisibleGroup(this.Groups.Count - 1, false);
        }
      }
      Trace.WriteLine($"Group {nextGroup.Caption}");
      return nextGroup;
    }

    /// <summary>
    /// Starts from the selected link, or from just before the first link of the first visible group
    /// when nothing is selected. It returns the first enabled link in the given direction, crossing
    /// into further groups as needed, and returns null after a full circle finds none.
    /// </summary>
    private NavBarItemLink FindNearItemLink(bool forward)
    {
      NavBarItemLink startLink = this.SelectedLink;
      NavBarGroup group;
      if (startLink == null)
      {
        group = NextGroup(null, forward);
      }
      else
      {
        group = startLink.Group;
      }
      if (group == null)
      {
        return null;
      }
      NavBarGroup beginGroup = group;
      int index;
      if (startLink != null)
      {
        index = group.ItemLinks.IndexOf(startLink);
      }
      else
      {
        // Placing the index just outside the list means the first step examines link 0 going
        // forward or the last link going backward.
        index = forward ? -1 : group.ItemLinks.Count;
      }
      bool extendedSearch = false;
      bool wrapped = false;
      do
      {
        if (forward)
        {
          if (index < group.ItemLinks.Count - 1)
          {
            if (group.ItemLinks[index + 1].Enabled)
            {
              return group.ItemLinks[index + 1];
            }
            else
            {
              index++;
              extendedSearch = true;
            }
          }
          else
          {
            group = NextGroup(group, forward);
            // The first return to the starting group sets extendedSearch, so the loop continues
            // through the links before the start link. The wrapped flag then ends the loop on the
            // second arrival. For example, with links A, B (selected) and C (disabled) in a single
            // group, a forward search skips C, wraps back to the same group, and returns A.
            extendedSearch = !wrapped && group == beginGroup;
            wrapped |= group == beginGroup;
            index = -1;
          }
        }
        else
        {
          if (index > 0 && group.ItemLinks.Count > 0)
          {
            if (group.ItemLinks[index - 1].Enabled)
            {
              return group.ItemLinks[index - 1];
            }
            else
            {
              index--;
              extendedSearch = true;
            }
          }
          else
          {
            group = NextGroup(group, forward);
            extendedSearch = !wrapped && group == beginGroup;
            wrapped |= group == beginGroup;
            // The index is set to the link count so the next step reads the new group's last link.
            index = group.ItemLinks.Count;
          }
        }
      } while (group != beginGroup || extendedSearch);
      return null;
    }

    public void SelectNextLink(bool forward)
    {
      NavBarItemLink nextLink = FindNearItemLink(forward);
      // A null result clears the selection. A found link whose group is collapsed gets its group
      // expanded and is scrolled into view.
      this.SelectedLink = nextLink;
      if (this.SelectedLink != null && !this.SelectedLink.Group.Expanded)
      {
        this.SelectedLink.Group.Expanded = true;
        base.ViewInfo.MakeLinkVisible(this.SelectedLink);
      }
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      // Masking with KeyCode strips the modifier keys, so Shift+Down still moves down.
      Keys key = (keyData & Keys.KeyCode);
      switch (key)
      {
        case Keys.Space:
          if (base.SelectedLink != null)
          {
            base.SelectedLink.PerformClick();
          }

          // After acting on Space, Up or Down, it returns false to report the key as not processed
          // at dialog level, which lets normal key handling still see it.
          return false;
        case Keys.Up:
          SelectNextLink(false);
          return false;
        case Keys.Down:
          SelectNextLink(true);
          return false;
      }
      return base.ProcessDialogKey(keyData);
    }
  }
}
