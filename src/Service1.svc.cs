using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using Syncfusion.Windows.Forms.PdfViewer;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace PdfService
{
    /// <summary>
    /// Only GetPdfImage and GetPdfPrint carry OperationContract, so they are the only members this
    /// contract exposes as service operations; GetData and print are plain public methods.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class Service1
    {
        public string GetData(int value)
        {
            // Formats the number into a fixed message, so 5 gives "You entered: 5".
            return string.Format("You entered: {0}", value);
        }
        /// <summary>
        /// Renders every page into the bitmap field and resets page to 0 before calling Print. The
        /// order matters because the print loop raises PrintPage once per sheet, and PrintPage
        /// reads both fields to choose which image to draw.
        /// </summary>
        public void print(string filePath)
        {
            PdfDocumentView pdfDocumentView = new PdfDocumentView();
            pdfDocumentView.Load(filePath);
            bitmap = pdfDocumentView.ExportAsImage(0, pdfDocumentView.PageCount - 1);
            page = 0;
            System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
            printDocument.PrintPage += PrintPage;
            printDocument.Print();
        }
        string path;
        byte[] outputfile;
        int page = 0;
        Bitmap[] bitmap;

        [OperationContract]
        public void GetPdfImage(string filePath)
        {
            page = 0;

            if (page < 0)
            {
                page = 0;
            }

            MemoryStream stream = new MemoryStream();
            PdfDocumentView pdfDocumentView = new PdfDocumentView();
            pdfDocumentView.Load(filePath);

            if (page > (pdfDocumentView.PageCount - 1))
            {
                page = pdfDocumentView.PageCount - 1;
            }


            // Exports the full range from the first to the last page, one bitmap per page, which
            // the loop below walks in order.
            Bitmap[] images = pdfDocumentView.ExportAsImage(0, pdfDocumentView.PageCount - 1);
            for (int i = 0; i < images.Length; i++)
            {
                stream = new MemoryStream();

                // Each page is encoded to JPEG in memory, then read back from the rewound stream
                // as an Image.
                images[i].Save(stream, ImageFormat.Jpeg);
                stream.Position = 0;
                System.Drawing.Image returnImage = System.Drawing.Image.FromStream(stream);

                // Files are named by page index under C:\Temp, so the third page becomes
                // myImage2.jpg.
                returnImage.Save(Path.GetFullPath(@"C:\Temp") + @"\myImage" + i + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);

            }

        }


        [OperationContract]
        public void GetPdfPrint(string filePath)
        {
            // The pattern only accepts paths ending in ".pdf" or ".PDF", so a name such as "a.Pdf"
            // prints nothing and raises no error.
            if (System.Text.RegularExpressions.Regex.IsMatch(filePath, @"^.*\.(pdf|PDF)$"))
            {
                PdfDocumentView pdfDocumentView = new PdfDocumentView();
                pdfDocumentView.Load(filePath);
                // Prints through the viewer's own PrintDocument rather than through the bitmap and
                // PrintPage path used by print.
                pdfDocumentView.PrintDocument.Print();
            }
        }
        private void PrintPage(object o, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The image is read before page is incremented, so the count left over decides
            // HasMorePages. With three bitmaps, the third call raises page to 3 and printing
            // stops.
            System.Drawing.Image i = bitmap[page];
            page++;
            System.Drawing.Point loc = new System.Drawing.Point(0, 0);
            // Draws the image unscaled from the top-left corner of the page.
            e.Graphics.DrawImage(i, loc);
            if (page < bitmap.Length)
                e.HasMorePages = true;
        }

        /// <summary>
        /// Fits the image inside width by height while keeping its aspect ratio, and never enlarges
        /// it. For example, fitting 2000x1000 into 800x600 gives 1200x600 from the height check.
        /// Then 1200 &gt; 800 applies the width ratio 0.4, giving 800x400. Sizes are rounded to the
        /// nearest value by Convert.ToInt16.
        /// </summary>
        private static System.Drawing.Image ScaleImage(System.Drawing.Image imgPhoto, int width, int height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;

            int destWidth = 0;
            int destHeight = 0;

            float nPercent;

            if (imgPhoto.Height > height)
            {
                nPercent = (float)height / imgPhoto.Height;
                destWidth = System.Convert.ToInt16(sourceWidth * nPercent);
                destHeight = System.Convert.ToInt16(sourceHeight * nPercent);
                if (destWidth > width)
                {
                    nPercent = (float)width / imgPhoto.Width;
                    destWidth = System.Convert.ToInt16(sourceWidth * nPercent);
                    destHeight = System.Convert.ToInt16(sourceHeight * nPercent);
                }
            }
            else if (imgPhoto.Width > width)
            {
                nPercent = (float)width / imgPhoto.Width;
                destWidth = System.Convert.ToInt16(sourceWidth * nPercent);
                destHeight = System.Convert.ToInt16(sourceHeight * nPercent);
                if (destHeight > height)
                {
                    nPercent = (float)height / imgPhoto.Height;
                    destWidth = System.Convert.ToInt16(sourceWidth * nPercent);
                    destHeight = System.Convert.ToInt16(sourceHeight * nPercent);
                }
            }
            else
            {

                // An image that already fits keeps its original size.
                destWidth = sourceWidth;
                destHeight = sourceHeight;
            }

            //
            // Create resized Image.
            //
            System.Drawing.Bitmap bmPhoto = new System.Drawing.Bitmap(destWidth, destHeight,
                                   PixelFormat.Format32bppPArgb);
            // Copies the source DPI onto the new bitmap.
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Maps the whole source rectangle onto the destination size with bicubic
            // interpolation.
            grPhoto.DrawImage(imgPhoto,
                new System.Drawing.Rectangle(0, 0, destWidth, destHeight),
                         new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight),
                          GraphicsUnit.Pixel);

            // Only the Graphics object is released here; the returned bitmap belongs to the
            // caller.
            grPhoto.Dispose();
            return bmPhoto;

        }

    }
}
