/*
 * Tests Service1's image export and echo calls. MakePdf, which PrintTests also uses, builds a
 * three-page PDF with Ghostscript in the working directory.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

namespace PdfService.Tests
{
    public class ServiceTests
    {
        public static string MakePdf(string name)
        {
            string file = Path.GetFullPath(name);
            // Page sizes are in points. The first page is 72x144, and the size set before the
            // second showpage also holds for the third, so pages two and three are 144x72.
            Process.Start("gs", "-q -sDEVICE=pdfwrite -o " + file + " -c \"<</PageSize [72 144]>> setpagedevice showpage <</PageSize [144 72]>> setpagedevice showpage showpage\"").WaitForExit();
            return file;
        }

        [Fact]
        public void GetPdfImageSavesOneJpegAPage()
        {
            string file = Path.GetFullPath(@"C:\Temp") + @"\myImage";
            // Removes images left by earlier runs, including index 3, so the asserts see only this
            // run's output.
            for (int i = 0; i < 4; i++)
                File.Delete(file + i + ".jpg");
            new Service1().GetPdfImage(MakePdf("image.pdf"));
            // 72 points is one inch, so at 96 dpi the 72x144 first page becomes 96x192 pixels and
            // the others 192x96.
            Assert.Equal(new Size(96, 192), Image.FromFile(file + 0 + ".jpg").Size);
            Assert.Equal(new Size(192, 96), Image.FromFile(file + 1 + ".jpg").Size);
            Assert.Equal(new Size(192, 96), Image.FromFile(file + 2 + ".jpg").Size);
            Assert.False(File.Exists(file + 3 + ".jpg"));
        }

        [Fact]
        public void GetDataEchoesValue()
        {
            Assert.Equal("You entered: 5", new Service1().GetData(5));
        }
    }
}
