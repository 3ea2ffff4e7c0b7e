/*
 * Checks Service1's printing calls by watching the user's PDF folder. PrintedPages notes the files
 * already there, runs the print action, then polls for a new file and reads its page count with
 * pdfinfo. The three-page input from ServiceTests.MakePdf should give a count of three.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PdfService.Tests
{
    public class PrintTests
    {
        static readonly string Output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        /// <summary>
        /// Polls every 500 ms for seconds * 2 rounds, so 60 gives about a minute. It returns the
        /// count from the first new file whose pdfinfo output has a Pages line, so a file that does
        /// not parse yet is tried again next round. It returns 0 if no such file appears in time.
        /// </summary>
        static int PrintedPages(Action print, int seconds)
        {
            Directory.CreateDirectory(Output);
            string[] before = Directory.GetFiles(Output);
            print();
            for (int i = 0; i < seconds * 2; i++)
            {
                Thread.Sleep(500);
                foreach (string file in Directory.GetFiles(Output).Except(before))
                {
                    ProcessStartInfo info = new ProcessStartInfo("pdfinfo", "\"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                    Match pages = Regex.Match(Process.Start(info).StandardOutput.ReadToEnd(), @"Pages:\s+(\d+)");
                    if (pages.Success)
                        return int.Parse(pages.Groups[1].Value);
                }
            }
            return 0;
        }

        [Fact]
        public void GetPdfPrintPrintsEveryPage()
        {
            string pdf = ServiceTests.MakePdf("print.pdf");
            Assert.Equal(3, PrintedPages(() => new Service1().GetPdfPrint(pdf), 60));
        }

        [Fact]
        public void GetPdfPrintLeavesOtherFiles()
        {
            // The file holds PDF content but its name ends in .txt.
            string other = ServiceTests.MakePdf("other.txt");
            // A result of 0 means no new file with a page count appeared within the 10 seconds.
            Assert.Equal(0, PrintedPages(() => new Service1().GetPdfPrint(other), 10));
        }

        [Fact]
        public void PrintPrintsEveryPage()
        {
            string pdf = ServiceTests.MakePdf("print.pdf");
            Assert.Equal(3, PrintedPages(() => new Service1().print(pdf), 60));
        }
    }
}
