using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

//The program keeps its state in static fields, so the tests run one at a time...
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDF2TextConverter.Tests
{
    //Files that the tests convert, made anew in a folder of each test's own, and the window that they drive...
    public static class TestFiles
    {
        public static string NewFolder()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "pdf2text-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        //Writes a PDF whose pages show the given lines of text...
        public static string Pdf(string FileName, params string[] Pages)
        {
            // Object numbers are list index + 1: catalog 1, pages tree 2 (filled after the loop,
            // when the kids are known), font 3.
            List<string> Objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> Kids = new List<string>();
            foreach (string Text in Pages)
            {
                // Page text goes inside the parentheses as it stands, so it must hold no
                // unbalanced parentheses or backslashes.
                string Content = "BT /F1 24 Tf 72 700 Td (" + Text + ") Tj ET";
                // Length counts characters, which equal bytes because the file is written as
                // ASCII.
                Objects.Add("<< /Length " + Content.Length + " >>\nstream\n" + Content + "\nendstream");
                // Objects.Count is now the number of the stream just added; for the first page the
                // stream is 4 and the page 5.
                Objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents " + Objects.Count + " 0 R /Resources << /Font << /F1 3 0 R >> >> >>");
                // After the page is added, Objects.Count is its own object number.
                Kids.Add(Objects.Count + " 0 R");
            }
            Objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", Kids) + "] /Count " + Kids.Count + " >>";

            StringBuilder Pdf = new StringBuilder("%PDF-1.4\n");
            // Entry 0 is the head of the free list, so there are Objects.Count + 1 entries of
            // exactly 20 bytes each, trailing " \n" included.
            StringBuilder Xref = new StringBuilder("xref\n0 " + (Objects.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < Objects.Count; i++)
            {
                // The offset is taken before the object is appended, so it points at "N 0 obj";
                // Pdf.Length is a byte offset only because all content is ASCII.
                Xref.Append(Pdf.Length.ToString("D10") + " 00000 n \n");
                Pdf.Append((i + 1) + " 0 obj\n" + Objects[i] + "\nendobj\n");
            }
            // startxref must give the byte offset of the "xref" keyword.
            int XrefOffset = Pdf.Length;
            Pdf.Append(Xref).Append("trailer\n<< /Size " + (Objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + XrefOffset + "\n%%EOF\n");
            File.WriteAllText(FileName, Pdf.ToString(), Encoding.ASCII);
            return FileName;
        }

        //Writes a PDF that opens only with the user password (qpdf)...
        public static string EncryptedPdf(string FileName, string Password, string Text)
        {
            string Plain = Pdf(FileName + ".plain", Text);
            // The password goes on the command line unquoted, so it must hold no spaces; the owner
            // password is fixed.
            Process Qpdf = Process.Start(new ProcessStartInfo("qpdf", "--encrypt " + Password + " owner 256 -- \"" + Plain + "\" \"" + FileName + "\"") { UseShellExecute = false });
            Qpdf.WaitForExit();
            File.Delete(Plain);
            return FileName;
        }

        //Runs the command line as Main does and returns what it printed...
        public static string CommandLine(params string[] Args)
        {
            // The program keeps errors and results in static lists; clearing them lets each run's
            // assertions see only its own entries.
            LogFileHandler.Errors.Clear();
            LogFileHandler.Result.Clear();
            TextWriter Out = Console.Out;
            StringWriter Printed = new StringWriter();
            Console.SetOut(Printed);
            try
            {
                ConsoleMethods.CommandLineParser(Args);
            }
            finally
            {
                // Restored in finally, so a throwing parser does not leave later tests printing
                // into this writer.
                Console.SetOut(Out);
            }
            return Printed.ToString();
        }
    
        //The main window as Main makes it, shown, with the program's shared lists emptied...
        public static Program NewWindow()
        {
            // A Windows Forms context on the test thread lets work posted to it run when the tests
            // pump messages with DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.SourceFiles.Clear();
            LogFileHandler.Errors.Clear();
            LogFileHandler.Result.Clear();
            Program Window = new Program();
            Window.Show();
            // One pump lets the new window handle its pending messages before a test reads it.
            Application.DoEvents();
            return Window;
        }

        public static T Find<T>(Control Window, string Name) where T : Control
        {
            // Searches nested controls too; Single throws if the name is missing or used twice.
            return (T)Window.Controls.Find(Name, true).Single();
        }

        public static T Private<T>(object Owner, string Name)
        {
            // A wrong field name makes GetField return null, and GetValue then throws.
            return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        public static ToolStripMenuItem Menu(Form Window, string Menu, string Item)
        {
            ToolStripMenuItem Top = Window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == Menu);
            return Top.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == Item);
        }

        //Pumps the window's messages until the condition holds...
        public static void WaitFor(Func<bool> Condition)
        {
            // A condition that never holds fails the test after 30 seconds instead of hanging it.
            DateTime Until = DateTime.Now.AddSeconds(30);
            while (!Condition())
            {
                Assert.True(DateTime.Now < Until, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        //Answers the next modal dialog as a person would: Fill types into it, then its OK button is pressed;
        //a dialog that stays open after that is cancelled, so that a failing test ends...
        public static List<Form> AcceptNextDialog(Action<Form> Fill = null)
        {
            List<Form> Shown = new List<Form>();
            // A Windows Forms timer ticks on the UI thread inside the modal dialog's own message
            // loop, which is all that runs while ShowDialog blocks.
            System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer { Interval = 100 };
            Timer.Tick += (who, e) =>
            {
                if (Shown.Count > 0)
                {
                    Timer.Stop();
                    // This tick comes 3 seconds after OK was pressed; a dialog still open is
                    // cancelled so that ShowDialog returns.
                    if (Application.OpenForms.OfType<Form>().Contains(Shown[0])) Shown[0].DialogResult = DialogResult.Cancel;
                    return;
                }
                // Info windows are left for TakeWarning.
                Form Dialog = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Modal && !(f is ExceptionForm));
                if (Dialog == null) return;
                Shown.Add(Dialog);
                if (Fill != null) Fill(Dialog);
                ((IButtonControl)Dialog.AcceptButton).PerformClick();
                Timer.Interval = 3000;
            };
            Timer.Start();
            // The list is empty on return and filled later by the timer.
            return Shown;
        }

        //The message of the next "Info" window, which is then closed...
        public static string TakeWarning()
        {
            ExceptionForm Warning = null;
            WaitFor(() => (Warning = Application.OpenForms.OfType<ExceptionForm>().FirstOrDefault(f => f.Visible)) != null);
            string Message = Find<Label>(Warning, "MessageLabel").Text;
            // Closed through Invoke, on the thread that owns the form.
            Warning.Invoke(new MethodInvoker(Warning.Close));
            WaitFor(() => !Application.OpenForms.OfType<ExceptionForm>().Contains(Warning));
            return Message;
        }

        private static string OpenedLog;

        //A stand-in xdg-open first on the PATH notes what the program opens with the desktop...
        public static void FakeDesktop()
        {
            // The fake is made once per process and PATH stays changed for the whole process;
            // later calls only empty the log.
            if (OpenedLog == null)
            {
                string Bin = NewFolder();
                OpenedLog = Path.Combine(Bin, "opened.log");
                // Each call of the script appends its arguments as one line.
                File.WriteAllText(Path.Combine(Bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> '" + OpenedLog + "'\n");
                Process.Start("chmod", "+x " + Path.Combine(Bin, "xdg-open")).WaitForExit();
                Environment.SetEnvironmentVariable("PATH", Bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            }
            File.WriteAllText(OpenedLog, "");
        }

        public static string[] Opened(int Count)
        {
            // Count is the total number of lines since FakeDesktop emptied the log, not the number
            // of new ones.
            WaitFor(() => File.ReadAllLines(OpenedLog).Length >= Count);
            return File.ReadAllLines(OpenedLog);
        }
    }
}
