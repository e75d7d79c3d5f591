using System;
using System.Windows.Forms;

namespace DS10
{
    /// <summary>
    /// Text box laid over a ListView subitem to edit a judgement value or range. It raises
    /// FinishInput once with the typed text, so a handler must be attached before input can end.
    /// </summary>
    class ListViewInputBox : TextBox
    {
        public delegate void InputEventHandler(object sender,
                                               InputEventArgs e);
        public event InputEventHandler FinishInput;

        public class InputEventArgs : EventArgs
        {
            public int index = 0;
            public int subitem_index = 0;
            public string Title = "";
            public string data = "";
            public InputEventArgs()
            {
            }

        } // end of class

        InputEventArgs args = new InputEventArgs();

        public ListViewInputBox(ListView parent, ListViewItem item, int subitem_index)
        {
            args.index = item.Index;
            args.subitem_index = subitem_index;
            args.Title = item.SubItems[0].Text;
            // Escape reports the cell's original text.
            args.data = item.SubItems[subitem_index].Text;

            int x = 0;
            // The left edge is the sum of the widths of the columns before the edited one.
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

            Text = item.SubItems[subitem_index].Text;

            LostFocus += new EventHandler(textbox_LostFocus);
            ImeMode = System.Windows.Forms.ImeMode.NoControl;
            KeyDown += new System.Windows.Forms.KeyEventHandler(textbox_KeyDown);
            Focus();
            SelectAll();
        }

        bool finished = false;

        /// <summary>
        /// Hide can raise LostFocus after Enter or Escape, so the flag limits FinishInput to one
        /// call.
        /// </summary>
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

        private void textbox_KeyDown(object sender,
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

        private void textbox_LostFocus(Object sender, EventArgs e)
        {
            Finish(this.Text);
        }
    }
}
