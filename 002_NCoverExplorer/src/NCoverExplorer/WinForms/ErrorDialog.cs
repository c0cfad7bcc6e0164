using System;
using System.Drawing;
using System.Windows.Forms;

namespace NCoverExplorer.WinForms
{
    /// <summary>
    /// Shows an exception with an Abort button and, when the program may go on, a Continue button.
    /// </summary>
    public class ErrorDialog : Form
    {
        public ErrorDialog(Exception ex, bool mustTerminate)
        {
            Text = "NCoverExplorer - Error";
            ClientSize = new Size(560, 320);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "Abort", DialogResult = DialogResult.Abort });
            if (!mustTerminate)
                buttons.Controls.Add(new Button { Text = "Continue", DialogResult = DialogResult.Ignore });
            Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = Convert.ToString(ex) });
            Controls.Add(buttons);
        }
    }
}
