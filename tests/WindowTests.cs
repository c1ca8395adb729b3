/*
 * Drives the converter's main window through xUnit facts by calling its event handlers, buttons,
 * menus and key shortcuts directly. It then checks list entries, colours, settings, status text,
 * the written text files and the newest session log. Each fact gets its own temporary folder with
 * two plain PDFs, an encrypted PDF whose user password is "user", and a text file named like a
 * PDF. The constructor points the saved settings at that folder before building the window, and
 * Dispose releases the window afterwards. Dialog answers and desktop launches are arranged through
 * TestFiles before the action that raises them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PDF2TextConverter.Properties;
using Xunit;

namespace PDF2TextConverter.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so the folder, files, settings and window are
    /// set up afresh for each test and disposed after it.
    /// </summary>
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so the folder already exists when
        /// the constructor places files in it.
        /// </summary>
        private string Folder = TestFiles.NewFolder();
        private string Out;
        private string A;
        private string B;
        private string Encrypted;
        private string Broken;
        /// <summary>
        /// Reassigned in PositionAndFoldersComeBackFromTheSettings, so Dispose releases whichever
        /// window was built last.
        /// </summary>
        private Program Window;

        //The last folders of the settings point at this test's own...
        public WindowTests()
        {
            Out = Directory.CreateDirectory(Path.Combine(Folder, "Out")).FullName;
            A = TestFiles.Pdf(Path.Combine(Folder, "a.pdf"), "Alpha first page", "Alpha second page");
            B = TestFiles.Pdf(Path.Combine(Folder, "b.pdf"), "Beta page");
            Encrypted = TestFiles.EncryptedPdf(Path.Combine(Folder, "enc.pdf"), "user", "Secret text");
            Broken = Path.Combine(Folder, "broken.pdf");
            File.WriteAllText(Broken, "not a pdf");

            // The trailing separator matters: later asserts compare Program.DestinationPath with
            // Out plus the separator, e.g. ".../Out/".
            Settings.Default.SaveToFolder = Out + Path.DirectorySeparatorChar;
            Settings.Default.LastSourceFolder = Folder;
            Settings.Default.LastSourceFilesFolder = Folder;
            Settings.Default.LastFormLocation = new Point(-1, -1);
            // The window is built only after all settings are written, so it starts from this
            // test's folders and location.
            Window = TestFiles.NewWindow();
        }

        public void Dispose()
        {
            Window.Dispose();
        }

        /// <summary>
        /// Both properties search the window on every access, so they find the new window's lists
        /// after Window is replaced.
        /// </summary>
        private ListView SourceList { get { return TestFiles.Find<ListView>(Window, "SourceFilesListView"); } }
        private ListView ConvertedList { get { return TestFiles.Find<ListView>(Window, "DestinationFilesListView"); } }

        private Button Button(string Name)
        {
            return TestFiles.Find<Button>(Window, Name);
        }

        /// <summary>
        /// Returns each entry's text in display order; for the source list these are the full file
        /// paths that the asserts compare against.
        /// </summary>
        private string[] Items(ListView List)
        {
            return List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private void Drop(params string[] Names)
        {
            // Calls the form-level drop handler with file-drop data and zero coordinates, as if
            // the names were dropped on the form rather than on the list.
            Window.Form_DragDrop(Window, new DragEventArgs(new DataObject(DataFormats.FileDrop, Names), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        //A key that the window's menu answers...
        private void Key(Keys KeyData)
        {
            // ProcessCmdKey is protected on Form, so it is reached through reflection; the
            // argument array holds the message built on the window's handle and the key
            // combination.
            object[] Args = { Message.Create(Window.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), KeyData };
            typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Window, Args);
        }

        private void Select(params int[] Indices)
        {
            // Every entry is set, listed indices to selected and the rest to unselected, so
            // Select() with no arguments clears the selection.
            foreach (ListViewItem Item in SourceList.Items) Item.Selected = Indices.Contains(Item.Index);
            // Lets the selection-change events run before the caller checks which buttons are
            // enabled.
            Application.DoEvents();
        }

        private void Convert()
        {
            Button("ConvertButton").PerformClick();
            // The run counts as finished once ConvertButton is visible again;
            // AbortStopsTheConversion clicks StopButton while it runs.
            TestFiles.WaitFor(() => Button("ConvertButton").Visible);
        }

        private static string LastLog()
        {
            DirectoryInfo Logs = new DirectoryInfo(Path.Combine(Application.StartupPath, "Log files"));
            // Takes the most recently written SessionLog(*).LOG in the "Log files" folder beside
            // the program; Last throws if no log exists yet.
            return File.ReadAllText(Logs.GetFiles("SessionLog(*).LOG").OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
        }

        [Fact]
        public void AddFilesMarksProtectedAndUnreadableFiles()
        {
            // Quoted names separated by spaces form a multi-file selection; the expected full
            // paths rely on these bare names resolving inside Folder.
            TestFiles.Private<OpenFileDialog>(Window, "SourceFileDialog").FileName = "\"a.pdf\" \"enc.pdf\" \"broken.pdf\"";
            TestFiles.AcceptNextDialog();
            Key(Keys.Control | Keys.O);

            // The protected entry expects a yellow background with image 2, the unreadable one
            // salmon with image 3, and the plain PDF image 0.
            Assert.Equal(new[] { A, Encrypted, Broken }, Items(SourceList));
            Assert.Equal(0, SourceList.Items[0].ImageIndex);
            Assert.Equal(Color.Yellow, SourceList.Items[1].BackColor);
            Assert.Equal(2, SourceList.Items[1].ImageIndex);
            Assert.Equal(Color.LightSalmon, SourceList.Items[2].BackColor);
            Assert.Equal(3, SourceList.Items[2].ImageIndex);
            // Convert stays enabled even though two of the three entries are protected or
            // unreadable.
            Assert.True(Button("ConvertButton").Enabled);
        }

        [Fact]
        public void AddFolderAddsItsPdfs()
        {
            // No path is set on the dialog, so the added folder is the one the constructor stored
            // as the last source folder.
            TestFiles.AcceptNextDialog();
            Key(Keys.Control | Keys.Shift | Keys.O);

            // Sorted before comparing because the folder listing order is not fixed.
            Assert.Equal(new[] { A, B, Broken, Encrypted }, Items(SourceList).OrderBy(f => f));
            Assert.Equal(Folder, Settings.Default.LastSourceFolder);
        }

        [Fact]
        public void DroppedPdfsAndFoldersAreAdded()
        {
            // A subfolder holding c.pdf and a text file named notes.txt test that dropped folders
            // are expanded and non-PDF files skipped.
            string More = Directory.CreateDirectory(Path.Combine(Folder, "More")).FullName;
            string C = TestFiles.Pdf(Path.Combine(More, "c.pdf"), "Gamma page");
            File.WriteAllText(Path.Combine(Folder, "notes.txt"), "not a pdf");

            Assert.True(Window.AllowDrop && SourceList.AllowDrop);
            Drop(A, More, Path.Combine(Folder, "notes.txt"));
            // A second drop goes to the list's own handler; the expected order shows B appended
            // after A and the folder's C, with notes.txt left out.
            Window.SourceFilesListView_DragDrop(SourceList, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { B }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new[] { A, C, B }, Items(SourceList));
        }

        [Fact]
        public void ListIsOrderedByButtonsAndDragging()
        {
            Drop(A, B, Encrypted);
            // With the last entry selected, MoveUp swaps it with B; MoveDown then undoes the move,
            // which works only if the selection stays on the moved entry.
            Select(2);
            Button("MoveUpButton").PerformClick();
            Assert.Equal(new[] { A, Encrypted, B }, Items(SourceList));
            Button("MoveDownButton").PerformClick();
            Assert.Equal(new[] { A, B, Encrypted }, Items(SourceList));

            //Dragging the selected entry onto the first one...
            Select(1);
            Rectangle Target = SourceList.Items[0].Bounds;
            // The drop point lies a few pixels inside the first entry's bounds and is converted to
            // screen coordinates for the event.
            Point DropPoint = SourceList.PointToScreen(new Point(Target.X + 5, Target.Y + 3));
            // The data carries the selected items with a Move effect; B at index 1 lands before A,
            // giving B, A, Encrypted.
            Window.SourceFilesListView_DragDrop(SourceList, new DragEventArgs(new DataObject(SourceList.SelectedItems), 0, DropPoint.X, DropPoint.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(new[] { B, A, Encrypted }, Items(SourceList));
        }

        [Fact]
        public void KeysSelectRemoveAndOpenEntries()
        {
            // Set up before any open request so that launched paths are recorded and can be read
            // back through Opened.
            TestFiles.FakeDesktop();
            Drop(A, B, Encrypted);
            Select(1);
            // Return opens the selected entry, B, so the one recorded launch is B's path.
            Window.SourceFilesListView_KeyDown(SourceList, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { B }, TestFiles.Opened(1));

            Button("RemoveButton").PerformClick();
            Assert.Equal(new[] { A, Encrypted }, Items(SourceList));

            // Ctrl+A selects both remaining entries, Delete removes them, and the empty list
            // disables Convert.
            Window.SourceFilesListView_KeyDown(SourceList, new KeyEventArgs(Keys.Control | Keys.A));
            Assert.Equal(2, SourceList.SelectedItems.Count);
            Window.SourceFilesListView_KeyDown(SourceList, new KeyEventArgs(Keys.Delete));
            Assert.Empty(SourceList.Items);
            Assert.False(Button("ConvertButton").Enabled);
        }

        [Fact]
        public void PasswordTurnsTheEntryGreenOrPink()
        {
            Drop(Encrypted);
            Select(0);

            // The password text is arranged before the double-click opens the dialog; a wrong
            // password gives a pink entry and a warning.
            TestFiles.AcceptNextDialog(Dialog => Dialog.Controls.OfType<TextBox>().Single().Text = "wrong");
            Window.SourceFilesListView_MouseDoubleClick(SourceList, EventArgs.Empty);
            Assert.Equal(Color.LightPink, SourceList.Items[0].BackColor);
            Assert.Equal("The password is incorrect!", TestFiles.TakeWarning());

            TestFiles.AcceptNextDialog(Dialog => Dialog.Controls.OfType<TextBox>().Single().Text = "user");
            // The correct password turns the entry green and is stored in the item's Tag.
            Window.SourceFilesListView_MouseDoubleClick(SourceList, EventArgs.Empty);
            Assert.Equal(Color.LightGreen, SourceList.Items[0].BackColor);
            Assert.Equal("user", SourceList.Items[0].Tag);

            // The conversion uses the stored password, and enc.pdf is written as enc.txt in the
            // output folder.
            Convert();
            Assert.Contains("Secret text", File.ReadAllText(Path.Combine(Out, "enc.txt")));
        }

        [Fact]
        public void OutputFolderIsChosen()
        {
            string Texts = Directory.CreateDirectory(Path.Combine(Folder, "Texts")).FullName;
            // The private dialog field is preset, and Ctrl+S accepts it; the chosen folder becomes
            // DestinationPath with a trailing separator and is shown in the text box.
            TestFiles.Private<FolderBrowserDialog>(Window, "BrowseFolderDialog").SelectedPath = Texts;
            TestFiles.AcceptNextDialog();
            Key(Keys.Control | Keys.S);

            Assert.Equal(Texts + Path.DirectorySeparatorChar, Program.DestinationPath);
            Assert.Equal(Program.DestinationPath, TestFiles.Find<TextBox>(Window, "DestinationPathTextBox").Text);
        }

        [Fact]
        public void ConvertWritesEachTextOrAllToOne()
        {
            Drop(A, B);
            Convert();

            // Carriage returns are stripped so line endings do not matter; each page's text is
            // followed by a newline.
            Assert.Equal("Alpha first page\nAlpha second page\n", File.ReadAllText(Path.Combine(Out, "a.txt")).Replace("\r", ""));
            // The converted list shows output paths in the same order as the source files.
            Assert.Equal(new[] { Path.Combine(Out, "a.txt"), Path.Combine(Out, "b.txt") }, Items(ConvertedList));
            Assert.Equal("Conversion has been completed. You can start this procedure again.", Window.Controls["MainFormToolStripStatusLabel"].Text);
            Assert.Equal(100, TestFiles.Find<ProgressBar>(Window, "toolStripProgressBar1").Value);

            // With AllToOne checked, one file whose name starts with "Extracted text (" holds
            // every page of A and then B.
            TestFiles.Find<CheckBox>(Window, "AllToOneCheckBox").Checked = true;
            Convert();
            string All = Items(ConvertedList).Single();
            Assert.StartsWith(Path.Combine(Out, "Extracted text ("), All);
            Assert.Equal("Alpha first page\nAlpha second page\nBeta page\n", File.ReadAllText(All).Replace("\r", ""));
        }

        [Fact]
        public void AbortStopsTheConversion()
        {
            string Many = Directory.CreateDirectory(Path.Combine(Folder, "Many")).FullName;
            // Thirty PDFs of 200 pages each make the run long enough to stop part way through.
            for (int i = 0; i < 30; i++) TestFiles.Pdf(Path.Combine(Many, "m" + i + ".pdf"), Enumerable.Range(0, 200).Select(p => "Page " + p).ToArray());
            Drop(Many);

            // CurrentProcessingFile is static, so it is cleared first; a non-null value then means
            // this run has started a file.
            Program.CurrentProcessingFile = null;
            Button("ConvertButton").PerformClick();
            TestFiles.WaitFor(() => Program.CurrentProcessingFile != null);
            Button("StopButton").PerformClick();
            //A file added before the current one is done leaves the conversion's own list alone...
            Drop(B);
            TestFiles.WaitFor(() => Button("ConvertButton").Visible);

            Assert.Equal("Conversion has been aborted. You can start this procedure again.", Window.Controls["MainFormToolStripStatusLabel"].Text);
            // Between 1 and 29 output files means some work was done but not all thirty files.
            Assert.InRange(Directory.GetFiles(Out).Length, 1, 29);
            Assert.Contains("Conversion has been aborted! Some files haven't been processed!", LastLog());
        }

        [Fact]
        public void OutputFolderAndConvertedFilesOpen()
        {
            TestFiles.FakeDesktop();
            Drop(A);
            Convert();

            // The output folder is opened with its trailing separator, and a double-click on a
            // converted entry opens that text file as the second launch.
            Button("WatchTextFilesButton").PerformClick();
            Assert.Equal(Out + Path.DirectorySeparatorChar, TestFiles.Opened(1)[0]);
            ConvertedList.Items[0].Selected = true;
            Window.DestinationFilesListView_MouseDoubleClick(ConvertedList, EventArgs.Empty);
            Assert.Equal(Path.Combine(Out, "a.txt"), TestFiles.Opened(2)[1]);
        }

        [Fact]
        public void DraggingTheSectionLabelResizesTheLists()
        {
            Label Section = TestFiles.Find<Label>(Window, "DestinationFilesLabel");
            int SourceHeight = SourceList.Height;
            int ConvertedHeight = ConvertedList.Height;

            // The cursor is moved as well as passing coordinates, 30 pixels down between press and
            // release.
            Cursor.Position = Section.PointToScreen(new Point(5, 5));
            Window.DestinationFilesLabel_MouseDown(Section, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y + 30);
            Window.DestinationFilesLabel_MouseMove(Section, new MouseEventArgs(MouseButtons.Left, 0, 5, 35, 0));
            Window.DestinationFilesLabel_MouseUp(Section, new MouseEventArgs(MouseButtons.Left, 1, 5, 35, 0));

            Assert.NotEqual(SourceHeight, SourceList.Height);
            // The heights only move between the two lists: their sum stays the same while the
            // source list's height changes.
            Assert.Equal(SourceHeight + ConvertedHeight, SourceList.Height + ConvertedList.Height);
        }

        [Fact]
        public void HelpAboutVendorLinkAndExit()
        {
            TestFiles.FakeDesktop();
            // Help Contents opens Help.chm from the program folder, and the logo label opens a web
            // address as the second launch.
            TestFiles.Menu(Window, "Help", "Contents").PerformClick();
            Assert.Equal(Path.Combine(Application.StartupPath, "Help.chm"), TestFiles.Opened(1)[0]);
            Window.MainFormToolStripLogoLabel_Click(Window, EventArgs.Empty);
            Assert.Equal("http://www.freewelvitor.com/", TestFiles.Opened(2)[1]);

            string[] About = null;
            TestFiles.AcceptNextDialog(Dialog => About = Dialog.Controls.Cast<Control>().Select(c => c.Text).ToArray());
            TestFiles.Menu(Window, "Help", "About").PerformClick();
            Assert.Contains("Free PDF to Text Converter", About);
            Assert.Contains("©WelviTor.com", About);

            TestFiles.Menu(Window, "File", "Exit").PerformClick();
            // Exit may either close and dispose the window or just hide it; both pass.
            Assert.True(Window.IsDisposed || !Window.Visible);
        }

        [Fact]
        public void WarningsForUnwritableFolderAndMissingHelp()
        {
            // "/proc" is used as a folder the program cannot write to; the warning shows it with
            // the separator the destination path gains.
            TestFiles.Private<FolderBrowserDialog>(Window, "BrowseFolderDialog").SelectedPath = "/proc";
            TestFiles.AcceptNextDialog();
            TestFiles.Menu(Window, "File", "Folder To Save...").PerformClick();
            Drop(A);
            Convert();
            Assert.Equal("Cannot write to the directory: \n/proc/\nPlease choose another directory for converted files!", TestFiles.TakeWarning());

            string Help = Path.Combine(Application.StartupPath, "Help.chm");
            // Help.chm is moved away only for this check, and finally moves it back so other tests
            // still find it.
            File.Move(Help, Help + ".away");
            try
            {
                TestFiles.Menu(Window, "Help", "Contents").PerformClick();
                Assert.Equal("Cannot find help file: \n" + Help, TestFiles.TakeWarning());
            }
            finally
            {
                File.Move(Help + ".away", Help);
            }
        }

        [Fact]
        public void PositionAndFoldersComeBackFromTheSettings()
        {
            Window.Location = new Point(123, 77);
            // Exit writes the window position and folders to the settings.
            TestFiles.Menu(Window, "File", "Exit").PerformClick();

            Settings.Default.SaveToFolder = "";
            // SaveToFolder is blanked and then reloaded, so the expected output folder can only
            // come from the values Exit saved.
            Settings.Default.Reload();
            Window = TestFiles.NewWindow();

            Assert.Equal(new Point(123, 77), Window.Location);
            Assert.Equal(Out + Path.DirectorySeparatorChar, Program.DestinationPath);
            Assert.Equal(Program.DestinationPath, TestFiles.Find<TextBox>(Window, "DestinationPathTextBox").Text);
            // The folder dialog starts at the last source folder saved in the settings.
            Assert.Equal(Folder, TestFiles.Private<FolderBrowserDialog>(Window, "AddFolderDialog").SelectedPath);
        }

        [Fact]
        public void ConversionIsLoggedWithItsErrors()
        {
            Drop(A, Broken);
            Convert();

            // The warning puts the quoted path on its own line, while the log writes the same
            // message on one line.
            Assert.Equal("Cannot process the file: \n\"" + Broken + "\"\nFile may be corrupted!", TestFiles.TakeWarning());
            string Log = LastLog();
            Assert.Contains("Cannot process the file: \"" + Broken + "\". File may be corrupted!", Log);
            Assert.Contains("Text from \"" + A + "\" has been successfully extracted...", Log);
        }

        [Fact]
        public void IsPasswordCorrectTellsRightWrongAndUnreadable()
        {
            // 0 means the password opens the file, or no password is needed; 1 means a wrong or
            // missing password; 2 means a damaged or missing file.
            Assert.Equal(0, Window.IsPasswordCorrect(A, ""));
            Assert.Equal(0, Window.IsPasswordCorrect(Encrypted, "user"));
            Assert.Equal(1, Window.IsPasswordCorrect(Encrypted, ""));
            Assert.Equal(1, Window.IsPasswordCorrect(Encrypted, "wrong"));
            Assert.Equal(2, Window.IsPasswordCorrect(Broken, ""));
            Assert.Equal(2, Window.IsPasswordCorrect(Path.Combine(Folder, "none.pdf"), ""));
        }

        [Fact]
        public void CheckDirectoryAccessWritesNothingBehind()
        {
            Assert.True(Program.CheckDirectoryAccess(Out));
            Assert.Empty(Directory.GetFiles(Out));
            // Besides leaving Out empty, the check leaves no extra entry next to Out whose name
            // begins with "Out".
            Assert.Equal(new[] { "Out" }, Directory.GetFileSystemEntries(Folder, "Out*").Select(Path.GetFileName));

            // A folder that does not exist, or one that cannot be written, gives false.
            Assert.False(Program.CheckDirectoryAccess(Path.Combine(Folder, "None")));
            Assert.False(Program.CheckDirectoryAccess("/proc"));
        }

        [Fact]
        public void ListButtonsFollowTheSelection()
        {
            CheckBox AllToOne = TestFiles.Find<CheckBox>(Window, "AllToOneCheckBox");
            Drop(A);
            // AllToOne is disabled with a single entry and enabled once there are three.
            Assert.False(AllToOne.Enabled);
            Drop(B, Encrypted);
            Assert.True(AllToOne.Enabled);

            Select(0);
            // Entries are MoveUp, MoveDown, Remove: the first entry cannot move up, the last
            // cannot move down, and nothing selected disables all three.
            Assert.Equal(new[] { false, true, true }, new[] { Button("MoveUpButton").Enabled, Button("MoveDownButton").Enabled, Button("RemoveButton").Enabled });
            Select(2);
            Assert.Equal(new[] { true, false, true }, new[] { Button("MoveUpButton").Enabled, Button("MoveDownButton").Enabled, Button("RemoveButton").Enabled });
            Select();
            Assert.Equal(new[] { false, false, false }, new[] { Button("MoveUpButton").Enabled, Button("MoveDownButton").Enabled, Button("RemoveButton").Enabled });

            //After a move the buttons follow the moved entry...
            Select(1);
            Button("MoveUpButton").PerformClick();
            // Moving entry 1 up makes it the first entry, so MoveUp turns off and MoveDown stays
            // on.
            Assert.Equal(new[] { false, true }, new[] { Button("MoveUpButton").Enabled, Button("MoveDownButton").Enabled });

            Select(1, 2);
            // Removing two of three entries leaves one, which disables AllToOne again.
            Button("RemoveButton").PerformClick();
            Assert.False(AllToOne.Enabled);
        }

        [Fact]
        public void ProgressCountsTheFileBeingConverted()
        {
            List<string> Converted = new List<string>();
            Label Status = TestFiles.Find<Label>(Window, "MainFormToolStripStatusLabel");

            // Called directly with paths, empty passwords, the all-to-one flag, the output folder
            // and a list that receives outputs; the status shows the 1-based index and name of the
            // last file.
            Window.ConvertFiles(new List<string> { A, B }, new List<string> { "", "" }, false, Out + Path.DirectorySeparatorChar, Converted);
            Assert.Equal("Processing:(2/2) File:b.pdf", Status.Text);

            Window.ConvertFiles(new List<string> { B, A }, new List<string> { "", "" }, true, Out + Path.DirectorySeparatorChar, Converted);
            Assert.Equal("Processing:(2/2) File:a.pdf", Status.Text);
        }

        [Fact]
        public void ConvertFilesStopsOnAbortAndOnUnwritableFolder()
        {
            List<string> Converted = new List<string>();
            // Abort is static, so finally clears it again and later tests are not stopped.
            Program.Abort = true;
            try
            {
                Window.ConvertFiles(new List<string> { A }, new List<string> { "" }, false, Out + Path.DirectorySeparatorChar, Converted);
                Window.ConvertFiles(new List<string> { A }, new List<string> { "" }, true, Out + Path.DirectorySeparatorChar, Converted);
            }
            finally
            {
                Program.Abort = false;
            }
            Assert.Empty(Converted);
            Assert.Equal(2, LogFileHandler.Errors.Count(e => e == "Conversion has been aborted! Some files haven't been processed!"));
            // Both aborted calls log the abort message and convert nothing, and exactly one empty
            // file is left in Out.
            Assert.Equal("", File.ReadAllText(Directory.GetFiles(Out).Single()));

            // An unwritable destination gives a warning and a different log message, saying that
            // no files have been processed.
            Window.ConvertFiles(new List<string> { A }, new List<string> { "" }, false, "/proc/", Converted);
            Assert.StartsWith("Cannot write to the directory", TestFiles.TakeWarning());
            Assert.Empty(Converted);
            Assert.Contains("Conversion has been aborted! Files haven't been processed!", LogFileHandler.Errors);
        }
    }
}
