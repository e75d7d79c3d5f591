/*
 * Shows an editable combo box over one cell of a ListView item, offering the three range-type
 * labels, and reports the result through FinishInput. The constructor stores the item index, the
 * subitem index, the first column's text and the cell's current text in args, then sizes and
 * places the box over the cell. Enter, a new selection or losing focus finish with the box's text,
 * and Escape finishes with the original text.
 */
using System;
using System.Windows.Forms;

namespace DS10
{
    class ListViewInputComboBox : ComboBox
    {
        public delegate void InputComboBoxEventHandler(object sender,
                                                       InputComboBoxEventArgs e);
        public event InputComboBoxEventHandler FinishInput;

        public class InputComboBoxEventArgs : EventArgs
        {
            public int index = 0;
            public int subitem_index = 0;
            public string Title = "";
            public string data = "";
            public InputComboBoxEventArgs()
            {
            }

        } // end of class

        InputComboBoxEventArgs args = new InputComboBoxEventArgs();

        public ListViewInputComboBox(ListView parent, ListViewItem item, int subitem_index)
        {
            Items.Add(Properties.Resources.RANGE_TYPE_PM_STR);
            Items.Add(Properties.Resources.RANGE_TYPE_MAX_STR);
            Items.Add(Properties.Resources.RANGE_TYPE_MIN_STR);


            args.index = item.Index;
            args.subitem_index = subitem_index;
            args.Title = item.SubItems[0].Text;
            // Escape reports the cell's original text.
            args.data = item.SubItems[subitem_index].Text;

            int x = 0;
            // The left edge is the sum of the widths of the columns before the cell; widths 60 and
            // 100 with subitem_index 2 give x = 160.
            for (int i = 0; i < subitem_index; i++)
            {
                x += parent.Columns[i].Width;
            }

            int width = item.SubItems[subitem_index].Bounds.Width;
            int height = item.SubItems[subitem_index].Bounds.Height - 4;

            Parent = parent;
            Size = new System.Drawing.Size(width, height);
            Left = x;
            Top = item.Position.Y - 1;

            // The cell already shows the range type's label.
            Text = item.SubItems[subitem_index].Text;

            LostFocus += new EventHandler(comboBox_LostFocus);
            ImeMode = System.Windows.Forms.ImeMode.NoControl;
            KeyDown += new System.Windows.Forms.KeyEventHandler(comboBox_KeyDown);
            Focus();

            // Attached after Text is set, so setting the initial text cannot raise this handler
            // and end the edit before the user acts.
            SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Hiding the focused box can move focus and raise LostFocus after Enter or a selection;
        /// this flag keeps FinishInput to a single call per box.
        /// </summary>
        bool finished = false;

        private void Finish(string data)
        {
            if (!finished)
            {
                finished = true;
                Hide();
                args.data = data;
                FinishInput(this, args);
            }
        }

        private void comboBox_KeyDown(object sender,
                                     System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                Finish(this.Text);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Finish(args.data);
            }
        }

        private void comboBox_LostFocus(Object sender, EventArgs e)
        {
            Finish(this.Text);
        }

        private void comboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            Finish(this.Text);
        }
    }
}
