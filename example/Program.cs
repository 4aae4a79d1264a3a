// Stands in for the COM client: it creates one PrintWindow, as a client would by its ProgId.
using System;
using System.Windows.Forms;
using Lornevia.ViewManagement.PrintMgr;

public static class Program
{
    /// <summary>
    /// Windows Forms controls and dialogs need a single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        // One instance serves both buttons for the life of the form.
        PrintWindow printWindow = new PrintWindow();
        Form form = new Form { Text = "PrintMgr example" };
        CheckBox preview = new CheckBox { Text = "Preview", Dock = DockStyle.Bottom };
        Button window = new Button { Text = "Print window", Dock = DockStyle.Bottom };
        Button screen = new Button { Text = "Print screen", Dock = DockStyle.Bottom };
        // PrintHWND takes the handle as an int, so the form's IntPtr is cast, and the check box
        // state at click time chooses preview.
        window.Click += (sender, e) => printWindow.PrintHWND((int)form.Handle, preview.Checked);
        screen.Click += (sender, e) => printWindow.PrintScreen(preview.Checked);
        // Later controls in the collection dock first, so the screen button sits lowest, then the
        // window button and check box, and the text box fills what remains.
        form.Controls.AddRange(new Control[] { new TextBox { Multiline = true, Dock = DockStyle.Fill }, preview, window, screen });
        Application.Run(form);
    }
}
