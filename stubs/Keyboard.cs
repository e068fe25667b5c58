// Stand-in for API.Other.keybd_event, the user32 call that synthesizes a key press. It delivers
// the key straight to the focused control of the open forms, raising its KeyDown and KeyPress
// through reflection and then doing a text box's default edit, so it works with no active
// window and for Escape.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace API
{
    public static class Other
    {
        const uint KEYEVENTF_KEYUP = 2;

        static readonly MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null);
        static readonly MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyPressEventArgs) }, null);

        /// <summary>Types virtual key vk into the focused control. Call on the UI thread.</summary>
        public static void keybd_event(byte vk, byte scan, uint flags, uint extraInfo)
        {
            if (vk == 0 || (flags & KEYEVENTF_KEYUP) != 0) return;
            Control c = Focused();
            if (c == null) return;

            var down = new KeyEventArgs((Keys)vk);
            onKeyDown.Invoke(c, new object[] { down });
            if (down.Handled) return;

            var box = c as TextBoxBase;
            char ch = Char(down.KeyCode);
            if (ch != '\0')
            {
                var press = new KeyPressEventArgs(ch);
                onKeyPress.Invoke(c, new object[] { press });
                if (press.Handled || box == null || box.ReadOnly) return;
                if (ch == '\b')
                {
                    if (box.SelectionLength == 0 && box.SelectionStart > 0) box.Select(box.SelectionStart - 1, 1);
                    box.SelectedText = "";
                }
                else if (ch >= ' ' && (box.TextLength < box.MaxLength || box.SelectionLength > 0))
                {
                    box.SelectedText = ch.ToString();
                }
            }
            else if (box != null && (down.KeyCode == Keys.Left || down.KeyCode == Keys.Right))
            {
                int at = Math.Max(0, Math.Min(box.TextLength, box.SelectionStart + (down.KeyCode == Keys.Left ? -1 : 1)));
                box.Select(at, 0);
            }
        }

        /// <summary>The character a virtual key types, or '\0'.</summary>
        static char Char(Keys key)
        {
            if (key >= Keys.D0 && key <= Keys.D9) return (char)key;
            switch (key)
            {
                case Keys.OemPeriod: return '.';
                case Keys.Oemcomma: return ',';
                case Keys.OemMinus: return '-';
                case Keys.Back: return '\b';
                case Keys.Escape: return '\x1b';
                case Keys.Enter: return '\r';
                default: return '\0';
            }
        }

        /// <summary>The control with focus in the open forms, else the innermost active control of the active form.</summary>
        static Control Focused()
        {
            foreach (Form f in Application.OpenForms)
            {
                Control c = FindFocused(f);
                if (c != null) return c;
            }
            Control active = Form.ActiveForm ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                active = ((ContainerControl)active).ActiveControl;
            return active is Form ? null : active;
        }

        static Control FindFocused(Control parent)
        {
            if (parent.Focused) return parent;
            foreach (Control child in parent.Controls)
            {
                Control c = FindFocused(child);
                if (c != null) return c;
            }
            return null;
        }
    }
}
