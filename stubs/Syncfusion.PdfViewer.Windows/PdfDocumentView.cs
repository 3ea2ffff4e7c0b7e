// Stand-in for Syncfusion's PdfDocumentView (Syncfusion.PdfViewer.Windows, paid and not served),
// written from PdfService's calls only: pages are rendered by poppler-utils' pdftoppm.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace Syncfusion.Windows.Forms.PdfViewer
{
    public class PdfDocumentView
    {
        Bitmap[] pages = new Bitmap[0];

        public int PageCount
        {
            get { return pages.Length; }
        }

        public void Load(string filePath)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Process process = Process.Start(new ProcessStartInfo("pdftoppm", "-png -r 96 \"" + filePath + "\" \"" + dir + "/p\"") { UseShellExecute = false, RedirectStandardError = true });
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException(error);
                pages = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => new Bitmap(new MemoryStream(File.ReadAllBytes(f)))).ToArray();
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        public Bitmap[] ExportAsImage(int startPageIndex, int endPageIndex)
        {
            return pages.Skip(startPageIndex).Take(endPageIndex - startPageIndex + 1).ToArray();
        }

        public PrintDocument PrintDocument
        {
            get
            {
                PrintDocument document = new PrintDocument();
                int next = 0;
                document.PrintPage += (sender, e) =>
                {
                    e.Graphics.DrawImage(pages[next++], 0, 0);
                    e.HasMorePages = next < pages.Length;
                };
                return document;
            }
        }
    }
}
