/*
 * Prints or previews a bitmap of one window or of the whole desktop through a COM-visible class.
 * PrintHWND and PrintScreen capture the image with CaptureWindow and pass it to PrintImage.
 * PrintImage stores the image in a field and runs a preview dialog or a print dialog over one
 * shared PrintDocument. That document's PrintPage handler reads the stored image and draws it
 * scaled to fit the margins.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lornevia.CommonAndInterfaces.Interop.PrintManagement;
using Lornevia.CommonAndInterfaces.Utility.Logging;
using Lornevia.CommonAndInterfaces.Utility;

namespace Lornevia.ViewManagement.PrintMgr
{
	[Guid("19FA1E88-CB5E-4050-B868-C199E1D17C91")]
    [ComVisible(true)]
    [ProgId("Lornevia.PrintMgr.PrintWindow")]
     public class PrintWindow: IPrintWindow
    {
        private Image printImage;
        /// <summary>
        /// The settings and document live for the whole object and are reused by every call, so the
        /// handler wired in the constructor serves each run.
        /// </summary>
        private PageSettings pageSettings = new PageSettings();
        private PrintDocument printDocument = new PrintDocument();


        public PrintWindow()
        {
            pageSettings.Landscape = true;
            // Landscape is only the starting orientation; the print dialog can change it on the
            // shared document for later runs.
            printDocument.DefaultPageSettings = pageSettings;

            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

        }

        /// <summary>
        /// The image is kept in a field because PrintPage is raised later by the print or preview
        /// run and reads it there; each call disposes and replaces the image of the previous one.
        /// </summary>
        private void PrintImage(Image image, bool preview)
        {
            try
            {
                printImage?.Dispose();
                printImage = image;
                // Mono's dialogs leave their own controller on the document: each run starts anew.
                printDocument.PrintController = new StandardPrintController();

                if (preview)
                {
                    PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                    printPreviewDialog.Document = printDocument;
                    printPreviewDialog.ShowDialog();
                    printPreviewDialog.Dispose();
                }
                else
                {
                    PrintDialog printDialog = new PrintDialog();
                    printDialog.Document = printDocument;

                    // Printing happens only on OK; a cancel still leaves the new image stored.
                    if (printDialog.ShowDialog() == DialogResult.OK)
                    {
                        printDocument.Print();
                    }
                }
            }
            catch (NullReferenceException nre)
            {
                MsgLog.LogExMessage("Null reference when printing window", nre, MessageType.ERROR, true);
            }
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (printImage != null)
            {
                int left;
                int top;
                int width;
                int height;

                left = e.MarginBounds.Left;
                top = e.MarginBounds.Top;
                width = e.MarginBounds.Width;
                height = e.MarginBounds.Height;

                // For margins of 900x600 (aspect 1.5) and an 800x800 image (aspect 1.0), the page
                // is wider, so width becomes 600 and left becomes (PageBounds.Width - 600) / 2,
                // centring on the whole page while top stays at the margin.
                double pageAspect = (double)width / height;
                double imageAspect = (double)printImage.Width / printImage.Height;

                if (pageAspect > imageAspect)
                {
                    width = (int)(imageAspect * height);
                    left = (e.PageBounds.Width - width) / 2;
                }
                else
                {
                    // When the image is as wide as or wider than the margins, width is kept and
                    // the image is centred vertically on the page.
                    height = (int)(width / imageAspect);
                    top = (e.PageBounds.Height - height) / 2;
                }


                e.Graphics.DrawImage(printImage, left, top, width, height);
            }
            else
            {
                MsgLog.LogDebugMessage("printImage was null in printDocument_PringPage");
            }

        }

        #region IPrintWindow Members

        public void PrintHWND(int hWnd, bool bPreview)
        {
            PrintImage(CaptureWindow.GetHwndImage((IntPtr)hWnd), bPreview);
        }


        public void PrintScreen(bool bPreview)
        {
            PrintImage(CaptureWindow.GetDesktopImage(), bPreview);
        }

        #endregion
    }
}
