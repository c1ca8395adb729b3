/*
 * xUnit tests that run the command line in process through TestFiles.CommandLine, then check what
 * it printed, the text files it wrote and the newest session log. Each test gets a fresh temporary
 * working folder that holds two two-page PDFs, a subfolder with a third PDF and an empty Out
 * folder, all named relatively. Two forms are covered: /convert with a list file and /saveto
 * (optionally with -AllToOne), and bare files or folders (each optionally followed by -password:)
 * ending in /to with one folder, one file or one file per input. Error cases check the message and
 * also that nothing was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDF2TextConverter.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// These are relative names of the output folder, the two top-level PDFs and the folder
        /// that holds c.pdf. xUnit builds one instance per test, so they are set anew each time.
        /// </summary>
        private string Out;
        private string A;
        private string B;
        private string PdfFolder;

        //Names are relative, as a name that starts with "/" is read as a command...
        public CommandLineTests()
        {
            // The current directory is process-wide, which is why the assembly turns off parallel
            // test runs. A fresh folder keeps one test's outputs from satisfying another's
            // asserts.
            Environment.CurrentDirectory = TestFiles.NewFolder();
            // DirectoryInfo.Name is only the last segment, "Out", so the name stays relative.
            Out = Directory.CreateDirectory("Out").Name;
            A = TestFiles.Pdf("a.pdf", "Alpha first page", "Alpha second page");
            B = TestFiles.Pdf("b.pdf", "Beta first page", "Beta second page");
            PdfFolder = Directory.CreateDirectory("More").Name;
            // c.pdf exists only inside More, so finding its text proves that a folder source is
            // expanded to the PDFs it contains.
            TestFiles.Pdf(Path.Combine(PdfFolder, "c.pdf"), "Gamma page");
        }

        private string Text(string FileName)
        {
            return File.ReadAllText(Path.Combine(Out, FileName));
        }

        private string ListFile(params string[] Lines)
        {
            // The list is always written to List.txt in the working folder, one source per line,
            // and it replaces any earlier list.
            string List = "List.txt";
            File.WriteAllLines(List, Lines);
            return List;
        }

        //The session log that the last run wrote beside the program...
        private static string LastLog()
        {
            // The logs are looked up beside the test host's executable, not in the working folder,
            // and the file last written to is taken.
            DirectoryInfo Logs = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Log files"));
            return File.ReadAllText(Logs.GetFiles("SessionLog(*).LOG").OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
        }

        [Fact]
        public void ListConvertsEachPdfIntoItsOwnTextFile()
        {
            // The list mixes a file and a folder, and each output is named after its PDF: a.pdf
            // gives a.txt and More/c.pdf gives c.txt.
            string Printed = TestFiles.CommandLine("/convert", ListFile(A, PdfFolder), "/saveto", Out);

            Assert.Contains("Text extraction has been completed!", Printed);
            // Dropping carriage returns lets the check hold whatever newline the writer uses. Each
            // page ends with one newline.
            Assert.Equal("Alpha first page\nAlpha second page\n", Text("a.txt").Replace("\r", ""));
            Assert.Contains("Gamma page", Text("c.txt"));
            // There are two results, one for each converted PDF (a and c).
            Assert.Contains("2 successful results", LastLog());
        }

        [Fact]
        public void ListWithAllToOneWritesOneFile()
        {
            TestFiles.CommandLine("/convert", ListFile(A, PdfFolder), "/saveto", Out, "-AllToOne");

            // Single fails unless Out holds exactly one file.
            string All = Directory.GetFiles(Out).Single();
            Assert.StartsWith("Extracted text (", Path.GetFileName(All));
            Assert.Equal("Alpha first page\nAlpha second page\nGamma page\n", File.ReadAllText(All).Replace("\r", ""));
        }

        [Fact]
        public void FilesWithPasswordAndFolderGoIntoTheFolder()
        {
            string Encrypted = TestFiles.EncryptedPdf("enc.pdf", "user", "Secret text");

            // The password option follows the encrypted file it belongs to. a.pdf and the More
            // folder need none.
            TestFiles.CommandLine(A, Encrypted, "-password:user", PdfFolder, "/to", Out);

            Assert.Contains("Alpha second page", Text("a.txt"));
            Assert.Contains("Secret text", Text("enc.txt"));
            Assert.Contains("Gamma page", Text("c.txt"));

            //A file named twice leaves the password with the file that it follows...
            File.Delete(Path.Combine(Out, "enc.txt"));
            // a.txt and c.txt are still in Out from the first run, and only enc.txt was deleted,
            // so finding it again proves this run decrypted the file.
            TestFiles.CommandLine(A, A, Encrypted, "-password:user", "/to", Out);
            Assert.Contains("Secret text", Text("enc.txt"));
        }

        [Fact]
        public void WrongPasswordIsReportedAndTheOthersAreConverted()
        {
            string Encrypted = TestFiles.EncryptedPdf("enc.pdf", "user", "Secret text");

            // b.pdf comes after the failing file, so its output shows that the run goes on past
            // the error.
            string Printed = TestFiles.CommandLine(A, Encrypted, "-password:wrong", B, "/to", Out);

            // The message quotes the path as it was given, here the relative enc.pdf.
            Assert.Contains("ERROR: Cannot process the file: \"" + Encrypted + "\"", Printed);
            Assert.False(File.Exists(Path.Combine(Out, "enc.txt")));
            Assert.Contains("Beta first page", Text("b.txt"));
            Assert.Contains("Cannot process the file", LastLog());
        }

        [Fact]
        public void FilesToOneFile()
        {
            // With two sources and one destination file, both are written into that file in
            // argument order.
            TestFiles.CommandLine(A, B, "/to", Path.Combine(Out, "All.txt"));

            Assert.Equal("Alpha first page\nAlpha second page\nBeta first page\nBeta second page\n", Text("All.txt").Replace("\r", ""));
        }

        [Fact]
        public void FilesToAsManyFiles()
        {
            // Two destination files for two sources are paired by position: a goes to x.txt and b
            // to y.txt.
            TestFiles.CommandLine(A, B, "/to", Path.Combine(Out, "x.txt"), Path.Combine(Out, "y.txt"));

            Assert.Contains("Alpha first page", Text("x.txt"));
            Assert.Contains("Beta first page", Text("y.txt"));
        }

        [Fact]
        public void CountMismatchWritesNothing()
        {
            // Three outputs for two inputs are refused, and Out stays empty.
            string Printed = TestFiles.CommandLine(A, B, "/to", Path.Combine(Out, "x.txt"), Path.Combine(Out, "y.txt"), Path.Combine(Out, "z.txt"));

            Assert.Contains("ERROR: The number of input files doesn't match with the number of output files", Printed);
            Assert.Contains("Please, use \"/?\" command to get help.", Printed);
            Assert.Empty(Directory.GetFiles(Out));
        }

        [Fact]
        public void WrongCommandsAreReportedAndLogged()
        {
            // A near miss of /convert is rejected, and the same error is written to the log.
            Assert.Contains("ERROR: Invalid command: /conver", TestFiles.CommandLine("/conver", ListFile(A), "/saveto", Out));
            Assert.Contains("ERROR: Invalid command: /conver", LastLog());

            // /help is rejected; the help command is /? (see StartTests).
            Assert.Contains("ERROR: Invalid command: /help", TestFiles.CommandLine("/help"));
            // /convert with a list but no /saveto part is a format error.
            Assert.Contains("ERROR: Invalid format of commands written in command line.", TestFiles.CommandLine("/convert", "List.txt"));
            // -all is not taken as a short form of -AllToOne.
            Assert.Contains("ERROR: Invalid parameter: -all", TestFiles.CommandLine("/convert", ListFile(A), "/saveto", Out, "-all"));
            // A /convert list followed by /to mixes the two forms and is refused with the help
            // hint.
            Assert.Contains("Please, use \"/?\" command to get help.", TestFiles.CommandLine("/convert", ListFile(A), "/to", Out));
            // None of these runs may write anything into Out.
            Assert.Empty(Directory.GetFiles(Out));
        }

        [Fact]
        public void MissingSourcesAreReported()
        {
            // A missing list file and a missing destination folder are both reported in the same
            // run.
            string Printed = TestFiles.CommandLine("/convert", "None.txt", "/saveto", "None");
            Assert.Contains("ERROR: The file \"" + "None.txt" + "\" doesn't exist.", Printed);
            Assert.Contains("ERROR: The directory \"" + "None" + "\" doesn't exist.", Printed);

            //A missing entry of the list is reported, the others are converted...
            Printed = TestFiles.CommandLine("/convert", ListFile("gone.pdf", A), "/saveto", Out);
            // gone.pdf comes first in the list, and a.pdf after it must still be converted.
            Assert.Contains("ERROR: Cannot find file or folder \"" + "gone.pdf" + "\"", Printed);
            Assert.True(File.Exists(Path.Combine(Out, "a.txt")));

            //A folder with no PDFs leaves nothing to convert...
            Printed = TestFiles.CommandLine(Directory.CreateDirectory("Empty").Name, "/to", Out);
            // The Empty folder holds no PDFs, so the run ends with this error, both printed and
            // logged.
            Assert.Contains("ERROR: There are no files to convert!", Printed);
            Assert.Contains("ERROR: There are no files to convert!", LastLog());
        }

        [Fact]
        public void UnwritableDestinationsAreReported()
        {
            //Nothing can be written into /proc, not even by root...
            Assert.Contains("ERROR: Cannot write to the directory: \"/proc\"", TestFiles.CommandLine(A, "/to", "/proc"));
            // The log shows the path without the quotes that the printed message puts around it.
            Assert.Contains("ERROR: Cannot write to the directory: /proc", LastLog());
            // The /convert form checks its destination folder in the same way.
            Assert.Contains("ERROR: Cannot write to the directory: \"/proc\"", TestFiles.CommandLine("/convert", ListFile(A), "/saveto", "/proc"));

            // a.pdf is a file, so no path beneath it can be created.
            string UnderFile = Path.Combine(A, "x.txt");
            string Printed = TestFiles.CommandLine(A, B, "/to", UnderFile, Path.Combine(Out, "y.txt"));
            Assert.Contains("ERROR: Unable to create file: \"" + UnderFile + "\"", Printed);
            Assert.Contains("Please, use \"/?\" command to get help.", Printed);
            // One unusable destination stops the whole run, so even y.txt, whose folder is
            // writable, is not written.
            Assert.Empty(Directory.GetFiles(Out));
        }
    }
}
