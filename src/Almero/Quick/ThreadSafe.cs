using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almero.Quick
{
    /// <summary>
    /// Runs changes of controls on the thread that owns them.
    /// </summary>
    public static class ThreadSafe
    {
        /// <summary>
        /// Runs the action on the thread of the nearest control (this one or a parent) that has a window handle.
        /// </summary>
        public static void ControlAction(Control control, Action<Control> action)
        {
            Control owner = control;
            while (owner != null && !owner.IsHandleCreated)
            {
                owner = owner.Parent;
            }
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(action, control);
            }
            else
            {
                action(control);
            }
        }

        public static void LocationSet(Control control, Point location)
        {
            ControlAction(control, c => c.Location = location);
        }

        public static void TextSet(Control control, string text)
        {
            ControlAction(control, c => c.Text = text);
        }

        public static string TextGet(Control control)
        {
            string text = null;
            ControlAction(control, c => text = c.Text);
            return text;
        }

        public static void CBValuesSet(ComboBox comboBox, object[] values)
        {
            ControlAction(comboBox, c =>
            {
                int selected = comboBox.SelectedIndex;
                comboBox.Items.Clear();
                comboBox.Items.AddRange(values);
                if (values.Length > 0)
                {
                    comboBox.SelectedIndex = Math.Min(Math.Max(selected, 0), values.Length - 1);
                }
            });
        }

        public static void BackImageSet(Control control, Image image)
        {
            ControlAction(control, c => c.BackgroundImage = image);
        }
    }
}
