/*
 * Checks PrintWindow's output through its print preview: a timer looks on each tick for an open
 * PrintPreviewDialog, prints its document again into preview images and keeps the first page
 * bitmap and the page event arguments in fields. Each test shows a coloured form, runs a job with
 * preview on, then samples pixels of the kept page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Lornevia.ViewManagement.PrintMgr;
using Xunit;

public class PrintWindowTests
{
    /// <summary>
    /// Set by Preview and read by the tests after it returns.
    /// </summary>
    private Bitmap page;
    private PrintPageEventArgs args;

    // Shows the form, runs the job with preview on and keeps the page that the preview draws.
    private void Preview(Form form, Action<PrintWindow> job)
    {
        // A Windows Forms timer ticks only while this thread pumps messages, such as during a
        // modal dialog.
        Timer timer = new Timer();
        timer.Tick += (sender, e) =>
        {
            PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
            if (dialog != null)
            {
                timer.Stop();
                PreviewPrintController controller = new PreviewPrintController();
                // A preview controller renders pages to images instead of sending them to a
                // printer.
                dialog.Document.PrintController = controller;
                // Keeps the page and margin bounds that the assertions rely on.
                dialog.Document.PrintPage += (s, p) => args = p;
                dialog.Document.Print();
                page = (Bitmap)controller.GetPreviewPageInfo()[0].Image;
                dialog.Close();
            }
        };
        form.Show();
        // Lets the form paint before anything copies its pixels from the screen.
        Application.DoEvents();
        timer.Start();
        job(new PrintWindow());
        form.Close();
    }

    private int Pixel(int x, int y)
    {
        return page.GetPixel(x, y).ToArgb();
    }

    [Theory]
    [InlineData(200, 400)]
    [InlineData(600, 150)]
    public void PrintHWNDFitsTheWindowInsideTheMargins(int width, int height)
    {
        Form form = new Form { BackColor = Color.Red, ClientSize = new Size(width, height) };
        Preview(form, printWindow => printWindow.PrintHWND((int)form.Handle, true));
        double aspect = (double)width / height;
        Rectangle box = args.MarginBounds;
        // With margins of 650 by 900, a page width of 850 and a 200 by 400 window, 650/900 exceeds
        // 0.5, so the width becomes 450 and X becomes (850-450)/2 = 200.
        if ((double)box.Width / box.Height > aspect)
        {
            box.Width = (int)(aspect * box.Height);
            box.X = (args.PageBounds.Width - box.Width) / 2;
        }
        else
        {
            box.Height = (int)(box.Width / aspect);
            box.Y = (args.PageBounds.Height - box.Height) / 2;
        }
        // Three units inside each box edge must show the red window, and three outside it the
        // white page.
        foreach (int d in new[] { 3, -3 })
        {
            int color = (d > 0 ? Color.Red : Color.White).ToArgb();
            Assert.Equal(color, Pixel(box.Left + d, box.Top + box.Height / 2));
            Assert.Equal(color, Pixel(box.Left + box.Width / 2, box.Top + d));
        }
    }

    [Fact]
    public void PrintScreenPrintsTheWholeScreen()
    {
        // The form covers the primary screen, so the page centre must be blue.
        Form form = new Form { BackColor = Color.Blue, StartPosition = FormStartPosition.Manual, Bounds = Screen.PrimaryScreen.Bounds };
        Preview(form, printWindow => printWindow.PrintScreen(true));
        Assert.Equal(Color.Blue.ToArgb(), Pixel(args.PageBounds.Width / 2, args.PageBounds.Height / 2));
    }

    [Fact]
    public void PrintHWNDOfNoWindowLeavesThePageBlank()
    {
        // Handle 0 names no window, so the page centre must stay white.
        Preview(new Form(), printWindow => printWindow.PrintHWND(0, true));
        Assert.Equal(Color.White.ToArgb(), Pixel(args.PageBounds.Width / 2, args.PageBounds.Height / 2));
    }
}
