/*
 * COM-visible contract for printing a window, given its handle, or the screen, optionally
 * previewed.
 */
using System.Runtime.InteropServices;

namespace Lornevia.CommonAndInterfaces.Interop.PrintManagement
{
    [Guid("0C6F5E0A-6B1D-4C52-9D37-2E8A4B7F1A03")]
    [ComVisible(true)]
    public interface IPrintWindow
    {
        void PrintHWND(int hWnd, bool bPreview);

        void PrintScreen(bool bPreview);
    }
}
