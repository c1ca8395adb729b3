/*
 * Collects PDF paths in a window, checks each for a password, and extracts their text on a
 * background worker into one .txt per PDF or one combined file; command-line arguments go to a
 * console parser instead. Paths arrive through buttons, menu items or drag and drop into the
 * static SourceFiles list and the source list view, whose rows keep a password in Tag and an open
 * status in BackColor. Converting rebuilds SourceFiles and SourceFilesPasswords from the rows in
 * display order, then ConvertFiles runs on the worker, sharing progress through static fields and
 * checking Abort between files. Dragging the destination labels resizes the sections.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PDFMosaic;
using PDFMosaic.Exceptions;
using System.Resources;
using System.Linq;
using Microsoft.Win32;
using Ai.Control;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace PDF2TextConverter
{
    /// <summary>
    /// Acts as both the main window and the class holding Main. Much of the conversion state lives
    /// in static fields that the UI-thread handlers and the worker-thread ConvertFiles both read
    /// and write.
    /// </summary>
    public class Program : MetroForm
    {
        #region Private variables...
        //Variables:        
        private System.Windows.Forms.Button StopButton;
        /// <summary>
        /// Move up, move down and remove start disabled; SourceFilesListView_ItemSelectionChanged
        /// enables them from the current selection, and the convert and completion handlers disable
        /// them again.
        /// </summary>
        private System.Windows.Forms.Button MoveUpButton;
        private System.Windows.Forms.Button MoveDownButton;
        private System.Windows.Forms.Button RemoveButton;
        /// <summary>
        /// Enabled only while the source list holds two or more rows: each handler that adds or
        /// removes rows unticks and disables it at zero or one row. Its state is copied into
        /// AllToOne when conversion starts.
        /// </summary>
        private System.Windows.Forms.CheckBox AllToOneCheckBox;
        private System.Windows.Forms.Label SourceFilesLabel;
        private System.Windows.Forms.Label DestinationFilesLabel;
        private System.Windows.Forms.Label DestinationFolderLabel;
        /// <summary>
        /// Shared by both list views. Source rows use image 0, switching to 2 for a wrong-password
        /// result and 3 for an unopenable file; destination rows use image 1.
        /// </summary>
        private System.Windows.Forms.ImageList SourceImages;
        private System.Windows.Forms.Panel panel1;
        private Ai.Control.ToolTip toolTip1;
        private System.Windows.Forms.Button AddSourceFilesButton;
        private System.Windows.Forms.Button AddSourceFolderButton;
        private System.Windows.Forms.Button WatchTextFilesButton;
        private System.Windows.Forms.Button ConvertButton;
        private System.Windows.Forms.Button DestinationFolderButton;
        /// <summary>
        /// Each row's Text is a full PDF path and its Tag the password to use, an empty string
        /// until the double-click dialog accepts one. BackColor records the last check: yellow when
        /// opening with an empty password was refused, light salmon when the file could not be
        /// opened, light pink for a rejected password, light green for an accepted one.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ListViewEx SourceFilesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// Rebuilt from ConvertedFilesList each time the worker completes; rows hold full .txt
        /// paths that a double-click opens.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ListViewEx DestinationFilesListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private MetroFramework.Controls.MetroTextBox DestinationPathTextBox;
        private System.Windows.Forms.Label MainFormToolStripStatusLabel;
        private System.Windows.Forms.ProgressBar toolStripProgressBar1;
        private System.Windows.Forms.LinkLabel MainFormToolStripLogoLabel;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private IContainer components = null;	// Required by Visual Studio Win.Forms designer
        /// <summary>
        /// Created once and configured in the constructor from saved settings, then reused on every
        /// click.
        /// </summary>
        OpenFileDialog SourceFileDialog = new OpenFileDialog();
        FolderBrowserDialog BrowseFolderDialog = new FolderBrowserDialog();
        FolderBrowserDialog AddFolderDialog = new FolderBrowserDialog();
        /// <summary>
        /// Built in the constructor into a MenuStrip. The add-files, add-folder and destination
        /// items call the same handlers as the matching buttons and are disabled with them while a
        /// conversion runs.
        /// </summary>
        ToolStripMenuItem FileMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem AddFilesMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem AddFolderMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem ChangeDestinationFolderMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem ExitMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem HelpMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem ContentsMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem AboutMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem RegistrationMenuItem = new ToolStripMenuItem();
        /// <summary>
        /// Wired in the constructor with progress reporting on. DoWork runs on a thread-pool
        /// thread, while ProgressChanged and RunWorkerCompleted are raised on the UI thread because
        /// the worker is started from a UI event handler.
        /// </summary>
        BackgroundWorker BackWorker = new BackgroundWorker();
        #endregion

        #region Private methods...

        /// <summary>
        /// Paths added by the add handlers and drag and drop, with repeats dropped by
        /// RemoveDuplicates. Removals also take paths out of it, and ConvertButton_Click replaces
        /// its contents with the list view rows in display order before each run.
        /// </summary>
        public static List<string> SourceFiles = new List<string>();
        /// <summary>
        /// Filled only in ConvertButton_Click, index for index with SourceFiles, from each row's
        /// Tag; ConvertFiles reads SourcePasswords[i] for Source[i].
        /// </summary>
        public static List<string> SourceFilesPasswords = new List<string>();
        /// <summary>
        /// Output paths are built by appending names directly to this string, so it needs a
        /// trailing separator; the initializer and DestinationFolderButton_Click add one. Saved to
        /// settings on close and reloaded by the constructor.
        /// </summary>
        public static string DestinationPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Written by ConvertFiles on the worker thread just before each ReportProgress call and
        /// read by BackWorker_ProgressChanged on the UI thread for the status text, e.g.
        /// Processing:(2/5) File:report.pdf.
        /// </summary>
        public static string CurrentProcessingFile;
        public static int CurrentProcessingItem;
        public static int CurrentProcessingTotalItems;
        /// <summary>
        /// Copied from the check box when conversion starts; chooses between one .txt per PDF and a
        /// single combined file, both in ConvertFiles and when the results are listed.
        /// </summary>
        public static bool AllToOne = false;
        /// <summary>
        /// The same list object is cleared in DoWork, passed to ConvertFiles which appends output
        /// paths, and read in RunWorkerCompleted to fill the destination view.
        /// </summary>
        public static List<string> ConvertedFilesList = new List<string>();
        /// <summary>
        /// Set by StopButton_Click and reset at the start of each run; ConvertFiles checks it only
        /// at the top of each file, so the file in progress still finishes.
        /// </summary>
        public static bool Abort = false; //Controls aborting...
        public static bool Busy = false; //Shows that converting hasn't been completed and user mustn't start next converting procedure...
        /// <summary>
        /// Reset to empty before the password dialog opens and read by the double-click handler
        /// after it returns OK to test the entered password.
        /// </summary>
        public static string CurrentPassword = "";

        //Values are changed when the section labels are dragged...
        private int InitialCursorPositionY;
        /// <summary>
        /// Recorded by the mouse-up handler from the cursor's form-relative Y.
        /// </summary>
        private int FinalCursorPositionY;

        /// <summary>
        /// Snapshot taken on mouse-down over either destination label; the mouse-move handler
        /// offsets these saved values by the cursor's total travel instead of nudging the live
        /// controls, so positions do not accumulate drift over many move events.
        /// </summary>
        private int InitialDestinationFilesLabelY;
        private int InitialDestinationListViewHeight;
        private int InitialDestinationListViewY;
        private int InitialSourceListViewHeight;
        private int InitialDestinationFolderLabelY;
        private int InitialDestinationPathTextBoxY;
        private int InitialMoveUpButtonY;
        private int InitialMoveDownButtonY;
        private int InitialRemoveButtonY;

        /// <summary>
        /// Form-relative Y limits computed on mouse-down and used to build the screen rectangle the
        /// cursor is confined to while a label is dragged.
        /// </summary>
        private int UpperBoundClipY;
        private int BottomBoundClipY;

        #region Public methods...

        #region ProcessFiles...

        /// <summary>
        /// Runs on the worker thread. Abort is cleared first so a stop from an earlier run does not
        /// end this one at once, and the lists passed in are fresh copies, so ConvertFiles works on
        /// a snapshot even if SourceFiles changes meanwhile.
        /// </summary>
        public void BackWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Busy = true;
            Abort = false;
            ConvertedFilesList.Clear();
            ConvertFiles(new List<string>(SourceFiles), new List<string>(SourceFilesPasswords), AllToOne, DestinationPath, ConvertedFilesList);
        }

        /// <summary>
        /// Raised on the UI thread for each ReportProgress call and reads the static progress
        /// fields ConvertFiles has just set. The percentage reaches 100 on the last file, within
        /// the bar's default 0 to 100 range.
        /// </summary>
        public void BackWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string FileName = Path.GetFileName(CurrentProcessingFile);
            MainFormToolStripStatusLabel.Text = "Processing:(" + CurrentProcessingItem + "/" + CurrentProcessingTotalItems + ") File:" + FileName;
            toolStripProgressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread once ConvertFiles returns, whether it finished, was stopped, or
        /// could not write to the destination. It lists outputs, restores the controls that
        /// ConvertButton_Click disabled, clears Busy and writes the log.
        /// </summary>
        public void BackWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ListViewItem Item;
            if (Abort == false)
                MainFormToolStripStatusLabel.Text = "Conversion has been completed. You can start this procedure again.";
            else
                MainFormToolStripStatusLabel.Text = "Conversion has been aborted. You can start this procedure again.";

            if (AllToOne == false)
            {
                DestinationFilesListView.Items.Clear();

                // Repeated paths are listed once: sources a/report.pdf and b/report.pdf both map
                // to DestinationPath plus report.txt. FindItemWithText matches rows whose text
                // begins with the given string.
                foreach (string s in ConvertedFilesList)
                {
                    if (DestinationFilesListView.FindItemWithText(s) == null)
                    {
                        Item = new ListViewItem();
                        Item.Text = s;
                        Item.ImageIndex = 1;
                        DestinationFilesListView.Items.Add(Item);
                    }
                }
            }
            else
            {
                DestinationFilesListView.Items.Clear();

                // In combined mode ConvertFiles adds the name only after all files are written, so
                // after a stop the list is empty and nothing is shown.
                if (ConvertedFilesList.Count > 0 && DestinationFilesListView.FindItemWithText(ConvertedFilesList[0]) == null)
                {
                    Item = new ListViewItem();
                    Item.Text = ConvertedFilesList[0];
                    Item.ImageIndex = 1;
                    DestinationFilesListView.Items.Add(Item);
                }
            }

            // Reverses what ConvertButton_Click changed. Move and Remove stay disabled here until
            // the next selection change re-enables them through
            // SourceFilesListView_ItemSelectionChanged, and the check box comes back only with two
            // or more rows.
            StopButton.Enabled = false;
            StopButton.Visible = false;
            ConvertButton.Enabled = true;
            ConvertButton.Visible = true;
            AddSourceFilesButton.Enabled = true;
            AddSourceFilesButton.Enabled = true;
            DestinationFolderButton.Enabled = true;
            WatchTextFilesButton.Enabled = true;
            AddSourceFilesButton.Enabled = true;
            if (SourceFilesListView.Items.Count > 1) AllToOneCheckBox.Enabled = true;
            MoveUpButton.Enabled = false;
            MoveDownButton.Enabled = false;
            RemoveButton.Enabled = false;
            SourceFilesListView.Enabled = true;
            MainFormToolStripLogoLabel.Visible = true;

            AddFilesMenuItem.Enabled = true;
            AddFolderMenuItem.Enabled = true;
            ChangeDestinationFolderMenuItem.Enabled = true;

            // Busy is cleared before LogFileHandler.WriteToLog runs, after ConvertFiles has added
            // its results and errors to the log lists.
            Busy = false;
            LogFileHandler.WriteToLog();
        }

        #endregion

        #region SourceFilesListView manipulation...

        /// <summary>
        /// Accepts a drop on the form only when it carries file paths, showing the copy cursor;
        /// anything else is refused.
        /// </summary>
        public static void Form_DragEnter(Object who, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Adds dropped PDFs to SourceFiles and the source view. A dropped path counts if it is an
        /// existing file with a .pdf extension in any letter case, or a folder, whose top-level
        /// *.pdf files are added; anything else is ignored. Then each SourceFiles path without a
        /// row gets one, and the convert button and check box follow the row count. Also reached
        /// from SourceFilesListView_DragDrop for drops onto the list.
        /// </summary>
        public void Form_DragDrop(Object who, DragEventArgs e)
        {
            Array DroppedFiles = (Array)e.Data.GetData(DataFormats.FileDrop);
            ListViewItem Item;

            for (int i = 0; i < DroppedFiles.Length; i++)
                if (Path.GetExtension(DroppedFiles.GetValue(i).ToString()).ToLower() == ".pdf" && File.Exists(DroppedFiles.GetValue(i).ToString()))
                {
                    SourceFiles.Add(DroppedFiles.GetValue(i).ToString());
                    RemoveDuplicates(ref SourceFiles);
                }
                else
                    if (Directory.Exists(DroppedFiles.GetValue(i).ToString()))
                    {
                        try
                        {
                            // Directory.GetFiles with a three-letter extension pattern also
                            // matches longer extensions that begin with pdf. A folder that cannot
                            // be read shows a warning and adds nothing from it.
                            SourceFiles.AddRange(Directory.GetFiles(DroppedFiles.GetValue(i).ToString(), "*.pdf", SearchOption.TopDirectoryOnly));
                        }
                        catch
                        {
                            ShowWarning("Unable to access files from directory: \n" + DroppedFiles.GetValue(i).ToString());
                        }

                        RemoveDuplicates(ref SourceFiles);
                    }

            // Each new row is tested with an empty password: result 1 paints it yellow with image
            // 2, result 2 light salmon with image 3, and 0 leaves image 0 on the default color.
            // Tag starts as an empty string, which conversion passes as the password.
            for (int i = 0; i < SourceFiles.Count; i++)
                if (SourceFilesListView.FindItemWithText(SourceFiles[i]) == null)
                {
                    Item = new ListViewItem();
                    Item.Text = SourceFiles[i];
                    Item.ImageIndex = 0;

                    // IsPasswordCorrect opens the document on every call, so a file whose first
                    // check does not return 1 is opened a second time for the test against 2.
                    if (IsPasswordCorrect(Item.Text, "") == 1)
                    {
                        Item.BackColor = Color.Yellow;
                        Item.ImageIndex = 2;
                    }
                    else
                        if (IsPasswordCorrect(Item.Text, "") == 2)
                        {
                            Item.BackColor = Color.LightSalmon;
                            Item.ImageIndex = 3;
                        }

                    Item.Tag = "";

                    SourceFilesListView.Items.Add(Item);
                }

            if (SourceFilesListView.Items.Count > 0) ConvertButton.Enabled = true;

            // Zero or one row leaves nothing to combine, so the check box is unticked and
            // disabled; two or more enable it. ConvertButton is only enabled here, since a drop
            // adds rows and never removes them.
            if (SourceFilesListView.Items.Count == 1 || SourceFilesListView.Items.Count == 0)
            {
                AllToOneCheckBox.Enabled = false;
                AllToOneCheckBox.Checked = false;
            }
            else AllToOneCheckBox.Enabled = true;
        }

        /// <summary>
        /// Starts an internal drag carrying the selected-items collection with the Move effect,
        /// which the list's own DragEnter and DragDrop recognise as a reorder.
        /// </summary>
        public void SourceFilesListView_ItemDrag(Object who, ItemDragEventArgs e)
        {
            SourceFilesListView.DoDragDrop(SourceFilesListView.SelectedItems, DragDropEffects.Move);
        }

        /// <summary>
        /// Internal reorders arrive as a SelectedListViewItemCollection, registered under its full
        /// nested type name, and get the Move effect; file drops from outside get Copy. With
        /// neither format the effect is left as it was.
        /// </summary>
        public void SourceFilesListView_DragEnter(Object who, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
            {
                e.Effect = DragDropEffects.Move;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Handles both kinds of drop on the source list. For a reorder it moves each selected row
        /// next to the row under the cursor, then reselects the moved rows by text; for files it
        /// hands off to Form_DragDrop. Nothing moves if the cursor is over no row, and a dragged
        /// row that is itself the target ends the reorder there.
        /// </summary>
        public void SourceFilesListView_DragDrop(Object who, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
            {
                // Texts are saved before rows move because the moved rows are clones, so the
                // original ListViewItem objects no longer identify them afterwards.
                List<string> temp = new List<string>();
                for (int i = 0; i < SourceFilesListView.SelectedItems.Count; i++)
                {
                    temp.Add(SourceFilesListView.SelectedItems[i].Text);
                }

                if (SourceFilesListView.SelectedItems.Count == 0)
                {
                    return;
                }

                // Drop coordinates come in screen space and are converted to list-client
                // coordinates before hit testing.
                Point cp = SourceFilesListView.PointToClient(new Point(e.X, e.Y));
                ListViewItem dragToItem = SourceFilesListView.GetItemAt(cp.X, cp.Y);
                if (dragToItem == null)
                {
                    return;
                }
                int dropIndex = dragToItem.Index;
                ListViewItem[] sel = new ListViewItem[SourceFilesListView.SelectedItems.Count];
                for (int i = 0; i <= SourceFilesListView.SelectedItems.Count - 1; i++)
                {
                    sel[i] = SourceFilesListView.SelectedItems[i];
                }
                for (int i = 0; i < sel.GetLength(0); i++)
                {
                    //Obtain the item number in the listview.
                    ListViewItem dragItem = sel[i];
                    // A row above the target goes to dropIndex + 1, which after its old copy is
                    // removed leaves it just below the target: dragging A onto C in A B C D gives
                    // A B C A D, then B C A D. A row below goes to dropIndex + i, so several rows
                    // keep their order: dragging D onto B gives A D B C D, then A D B C.
                    int itemIndex = dropIndex;
                    if (itemIndex == dragItem.Index)
                    {
                        return;
                    }
                    if (dragItem.Index < itemIndex)
                        itemIndex++;
                    else
                        itemIndex = dropIndex + i;

                    //Using the selected Items clone method needs to be cloned
                    //else it will throw an exception.
                    ListViewItem insertItem = (ListViewItem)dragItem.Clone();

                    //Insert the item in the listview.
                    if (itemIndex <= SourceFilesListView.Items.Count)
                    {
                        // The clone is inserted first and the original removed by reference, so
                        // the index computed above refers to the list before removal.
                        SourceFilesListView.Items.Insert(itemIndex, insertItem);
                        //Removing the old selected item from the list.

                        SourceFilesListView.Items.Remove(dragItem);
                    }
                }

                //Selecting the Dragged items.
                for (int i = 0; i < temp.Count; i++)
                {
                    if (SourceFilesListView.FindItemWithText(temp[i]) != null)
                    {
                        ListViewItem itm = SourceFilesListView.FindItemWithText(temp[i]);
                        int position = SourceFilesListView.Items.IndexOf(itm);
                        SourceFilesListView.Items[position].Selected = true;
                    }
                }
            }

            // A drag can carry both formats; the file part is handled after any reorder.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Form_DragDrop(who, e);
            }
        }

        /// <summary>
        /// Swaps each selected row with the one above it in ascending index order, then refocuses
        /// the list and re-evaluates the move and remove buttons. Since indices are visited from
        /// the lowest, a selected row 0 makes it return before swapping anything.
        /// </summary>
        public void MoveUpButton_Click(Object who, System.EventArgs e)
        {
            foreach (int IndexOfSelectedItem in SourceFilesListView.SelectedIndices)
            {
                if (IndexOfSelectedItem == 0) return;

                // Rows are swapped through clones because an item that already belongs to the list
                // cannot be assigned into it again. The moved row is then selected at its new
                // index and its old slot deselected.
                ListViewItem Item1 = (ListViewItem)SourceFilesListView.Items[IndexOfSelectedItem - 1].Clone();
                SourceFilesListView.Items[IndexOfSelectedItem - 1] = (ListViewItem)SourceFilesListView.Items[IndexOfSelectedItem].Clone();
                SourceFilesListView.Items[IndexOfSelectedItem] = Item1;
                SourceFilesListView.Items[IndexOfSelectedItem - 1].Selected = true;
                SourceFilesListView.Items[IndexOfSelectedItem].Selected = false;
            }
            SourceFilesListView.Select();
            SourceFilesListView_ItemSelectionChanged(who, e);
        }

        /// <summary>
        /// Walks the selection from the highest index down, so a lower selected row moves first and
        /// the row above it is not swapped back over it. If the last row is selected it returns
        /// before moving anything.
        /// </summary>
        public void MoveDownButton_Click(Object who, System.EventArgs e)
        {
            int CurrentIndex;
            for (int i = SourceFilesListView.SelectedIndices.Count - 1; i >= 0; i--)
            {
                CurrentIndex = SourceFilesListView.SelectedIndices[i];

                if (CurrentIndex == SourceFilesListView.Items.Count - 1) return;

                ListViewItem Item = (ListViewItem)SourceFilesListView.Items[CurrentIndex + 1].Clone();
                SourceFilesListView.Items[CurrentIndex + 1] = (ListViewItem)SourceFilesListView.Items[CurrentIndex].Clone();
                SourceFilesListView.Items[CurrentIndex] = Item;
                SourceFilesListView.Items[CurrentIndex + 1].Selected = true;
                SourceFilesListView.Items[CurrentIndex].Selected = false;

            }
            SourceFilesListView.Select();
            SourceFilesListView_ItemSelectionChanged(who, e);
        }

        /// <summary>
        /// Removes the selected rows and their paths. The indices are copied first and removed from
        /// highest to lowest so each remaining index still points at the right row. Afterwards each
        /// old index still in range is selected: with rows 1 and 3 of five removed, row 1 (formerly
        /// row 2) is selected and index 3 is out of range among three rows.
        /// </summary>
        public void RemoveButton_Click(Object who, System.EventArgs e)
        {
            int CurrentIndex;
            int SelectedLength = SourceFilesListView.SelectedIndices.Count;

            int[] arr = new int[SelectedLength];
            SourceFilesListView.SelectedIndices.CopyTo(arr, 0);

            for (int i = (SelectedLength - 1); i >= 0; i--)
            {
                CurrentIndex = arr[i];
                // List.Remove takes out the first matching path only; RemoveDuplicates keeps at
                // most one copy per path.
                SourceFiles.Remove(SourceFilesListView.Items[CurrentIndex].Text);
                SourceFilesListView.Items.RemoveAt(CurrentIndex);
            }

            for (int i = 0; i < SelectedLength; i++)
                if (arr[i] < SourceFilesListView.Items.Count)
                {
                    SourceFilesListView.Items[arr[i]].Selected = true;
                }

            if (SourceFilesListView.Items.Count == 0) ConvertButton.Enabled = false;

            if (SourceFilesListView.Items.Count == 1 || SourceFilesListView.Items.Count == 0)
            {
                AllToOneCheckBox.Enabled = false;
                AllToOneCheckBox.Checked = false;
            }
            else AllToOneCheckBox.Enabled = true;
        }

        /// <summary>
        /// Shared by the button and the Folder To Save menu item. Cancelling keeps the current
        /// destination.
        /// </summary>
        public void DestinationFolderButton_Click(Object who, EventArgs e)
        {
            DialogResult dialogResult = BrowseFolderDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                DestinationPath = BrowseFolderDialog.SelectedPath;
                // A trailing separator is appended when missing, since ConvertFiles concatenates
                // names directly onto DestinationPath; a drive root already ends with one and is
                // left as it is.
                if (DestinationPath[DestinationPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    DestinationPath += Path.DirectorySeparatorChar;
                }
                DestinationPathTextBox.Text = DestinationPath;
            }
        }

        /// <summary>
        /// Opens the destination folder through the shell, only if it exists.
        /// </summary>
        public void WatchTextFilesButton_Click(Object who, EventArgs e)
        {
            if (Directory.Exists(DestinationPath))
            {
                OpenWithShell(DestinationPath);
            }
        }

        /// <summary>
        /// Locks every input that could change the run, swaps the convert button for the stop
        /// button, copies the check box into AllToOne, rebuilds the path and password lists from
        /// the rows, zeroes the progress bar and starts the worker. ConvertButton only becomes
        /// usable again in BackWorker_RunWorkerCompleted, so a second run cannot start while the
        /// worker is busy.
        /// </summary>
        public void ConvertButton_Click(Object who, EventArgs e)
        {
            AddFilesMenuItem.Enabled = false;
            AddFolderMenuItem.Enabled = false;
            ChangeDestinationFolderMenuItem.Enabled = false;

            ConvertButton.Enabled = false;
            ConvertButton.Visible = false;
            StopButton.Visible = true;
            StopButton.Enabled = true;
            AddSourceFilesButton.Enabled = false;
            AddSourceFilesButton.Enabled = false;
            DestinationFolderButton.Enabled = false;
            WatchTextFilesButton.Enabled = false;
            AddSourceFilesButton.Enabled = false;
            AllToOneCheckBox.Enabled = false;
            MoveUpButton.Enabled = false;
            MoveDownButton.Enabled = false;
            RemoveButton.Enabled = false;
            SourceFilesListView.Enabled = false;
            MainFormToolStripLogoLabel.Visible = false;

            AllToOne = AllToOneCheckBox.Checked;

            SourceFiles.Clear();
            SourceFilesPasswords.Clear();

            // Rebuilding from the rows means reorders and removals made in the view are what gets
            // converted; each Tag is an empty string unless a password was accepted.
            foreach (ListViewItem Item in SourceFilesListView.Items)
            {
                SourceFiles.Add(Item.Text);
                SourceFilesPasswords.Add(Item.Tag.ToString());
            }

            toolStripProgressBar1.Value = 0;
            BackWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only raises the Abort flag; the worker sees it before its next file and then finishes
        /// through BackWorker_RunWorkerCompleted, which brings back the convert button. Inputs are
        /// re-enabled here straight away.
        /// </summary>
        public void StopButton_Click(Object who, System.EventArgs e)
        {
            Abort = true;

            AddFilesMenuItem.Enabled = true;
            AddFolderMenuItem.Enabled = true;
            ChangeDestinationFolderMenuItem.Enabled = true;

            AddSourceFilesButton.Enabled = true;
            AddSourceFilesButton.Enabled = true;
            DestinationFolderButton.Enabled = true;
            WatchTextFilesButton.Enabled = true;
            AddSourceFilesButton.Enabled = true;
            if (SourceFilesListView.Items.Count > 1) AllToOneCheckBox.Enabled = true;
            MoveUpButton.Enabled = true;
            MoveDownButton.Enabled = true;
            RemoveButton.Enabled = true;
            SourceFilesListView.Enabled = true;
            MainFormToolStripStatusLabel.Text = "Conversion has been aborted! You may start this procedure again.";
        }

        /// <summary>
        /// Shared by the button and the Add Files menu item. The chosen paths join SourceFiles,
        /// repeats are dropped, and each path still without a row is added after an empty-password
        /// test, coloured as in Form_DragDrop. The folder of the first selected file is stored in
        /// settings, saved on close, as the next session's starting folder.
        /// </summary>
        public void AddSourceFilesButton_Click(Object who, EventArgs e)
        {

            if (SourceFileDialog.ShowDialog() == DialogResult.OK)
            {
                SourceFiles.AddRange(SourceFileDialog.FileNames);
                global::PDF2TextConverter.Properties.Settings.Default.LastSourceFilesFolder = Path.GetDirectoryName(SourceFileDialog.FileName);

                RemoveDuplicates(ref SourceFiles);

                for (int i = 0; i < SourceFiles.Count; i++)
                    if (SourceFilesListView.FindItemWithText(SourceFiles[i]) == null)
                    {
                        ListViewItem Item = new ListViewItem();
                        Item.Text = SourceFiles[i];
                        Item.ImageIndex = 0;

                        if (IsPasswordCorrect(Item.Text, "") == 1)
                        {
                            Item.BackColor = Color.Yellow;
                            Item.ImageIndex = 2;
                        }
                        else
                            if (IsPasswordCorrect(Item.Text, "") == 2)
                            {
                                Item.BackColor = Color.LightSalmon;
                                Item.ImageIndex = 3;
                            }

                        Item.Tag = "";

                        SourceFilesListView.Items.Add(Item);
                    }
            }

            if (SourceFilesListView.Items.Count > 0) ConvertButton.Enabled = true;
            if (SourceFilesListView.Items.Count == 1 || SourceFilesListView.Items.Count == 0)
            {
                AllToOneCheckBox.Enabled = false;
                AllToOneCheckBox.Checked = false;
            }
            else AllToOneCheckBox.Enabled = true;
        }

        /// <summary>
        /// Like AddSourceFilesButton_Click, but adds the top-level *.pdf files of one chosen
        /// folder; an unreadable folder shows a warning and adds nothing. The folder is stored as
        /// the next session's starting folder whether or not it could be read.
        /// </summary>
        public void AddSourceFolderButton_Click(Object who, EventArgs e)
        {
            DialogResult dialogResult = AddFolderDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                string FolderPath = AddFolderDialog.SelectedPath;
                global::PDF2TextConverter.Properties.Settings.Default.LastSourceFolder = FolderPath;

                try
                {
                    SourceFiles.AddRange(Directory.GetFiles(FolderPath, "*.pdf", SearchOption.TopDirectoryOnly));
                }
                catch
                {
                    ShowWarning("Unable to access files from directory: \n" + FolderPath);
                }

                RemoveDuplicates(ref SourceFiles);

                for (int i = 0; i < SourceFiles.Count; i++)
                    if (SourceFilesListView.FindItemWithText(SourceFiles[i]) == null)
                    {
                        ListViewItem Item = new ListViewItem();
                        Item.Text = SourceFiles[i];
                        Item.ImageIndex = 0;

                        if (IsPasswordCorrect(Item.Text, "") == 1)
                        {
                            Item.BackColor = Color.Yellow;
                            Item.ImageIndex = 2;
                        }
                        else
                            if (IsPasswordCorrect(Item.Text, "") == 2)
                            {
                                Item.BackColor = Color.LightSalmon;
                                Item.ImageIndex = 3;
                            }

                        Item.Tag = "";

                        SourceFilesListView.Items.Add(Item);
                    }
            }

            if (SourceFilesListView.Items.Count > 0) ConvertButton.Enabled = true;

            if (SourceFilesListView.Items.Count == 1 || SourceFilesListView.Items.Count == 0)
            {
                AllToOneCheckBox.Enabled = false;
                AllToOneCheckBox.Checked = false;
            }
            else AllToOneCheckBox.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Disposes the designer's component container, which owns the image list, before the base
        /// form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region CommonForm methods...

        /// <summary>
        /// Creates and places the controls at fixed positions on a non-resizable form. Only the
        /// add, destination, convert and browse buttons get Click handlers here; the move, remove
        /// and stop buttons, drag and drop, menus and worker events are wired in the constructor,
        /// which calls this first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Program));
            this.AllToOneCheckBox = new System.Windows.Forms.CheckBox();
            this.SourceFilesLabel = new System.Windows.Forms.Label();
            this.SourceImages = new System.Windows.Forms.ImageList(this.components);
            this.DestinationFilesLabel = new System.Windows.Forms.Label();
            this.DestinationFolderLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip1 = new Ai.Control.ToolTip();
            this.AddSourceFilesButton = new System.Windows.Forms.Button();
            this.DestinationFolderButton = new System.Windows.Forms.Button();
            this.ConvertButton = new System.Windows.Forms.Button();
            this.WatchTextFilesButton = new System.Windows.Forms.Button();
            this.AddSourceFolderButton = new System.Windows.Forms.Button();
            this.MoveUpButton = new System.Windows.Forms.Button();
            this.MoveDownButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.SourceFilesListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.DestinationFilesListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.DestinationPathTextBox = new MetroFramework.Controls.MetroTextBox();
            this.MainFormToolStripStatusLabel = new System.Windows.Forms.Label();
            this.toolStripProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.MainFormToolStripLogoLabel = new System.Windows.Forms.LinkLabel();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.StopButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AllToOneCheckBox
            // 
            this.AllToOneCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AllToOneCheckBox.Enabled = false;
            this.AllToOneCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AllToOneCheckBox.Location = new System.Drawing.Point(330, 553);
            this.AllToOneCheckBox.Name = "AllToOneCheckBox";
            this.AllToOneCheckBox.Size = new System.Drawing.Size(78, 20);
            this.AllToOneCheckBox.TabIndex = 9;
            this.AllToOneCheckBox.Text = "All to one";
            // 
            // SourceFilesLabel
            // 
            this.SourceFilesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SourceFilesLabel.AutoSize = true;
            this.SourceFilesLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SourceFilesLabel.Location = new System.Drawing.Point(19, 118);
            this.SourceFilesLabel.Name = "SourceFilesLabel";
            this.SourceFilesLabel.Size = new System.Drawing.Size(103, 13);
            this.SourceFilesLabel.TabIndex = 10;
            this.SourceFilesLabel.Text = "PDF files to convert:";
            // 
            // SourceImages
            // 
            this.SourceImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SourceImages.ImageStream")));
            this.SourceImages.TransparentColor = System.Drawing.Color.Transparent;
            this.SourceImages.Images.SetKeyName(0, "pdf.png");
            this.SourceImages.Images.SetKeyName(1, "txt.png");
            // 
            // DestinationFilesLabel
            // 
            this.DestinationFilesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.DestinationFilesLabel.AutoSize = true;
            this.DestinationFilesLabel.Location = new System.Drawing.Point(19, 357);
            this.DestinationFilesLabel.Name = "DestinationFilesLabel";
            this.DestinationFilesLabel.Size = new System.Drawing.Size(100, 13);
            this.DestinationFilesLabel.TabIndex = 12;
            this.DestinationFilesLabel.Text = "Converted text files:";
            // 
            // DestinationFolderLabel
            // 
            this.DestinationFolderLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.DestinationFolderLabel.AutoSize = true;
            this.DestinationFolderLabel.Location = new System.Drawing.Point(19, 312);
            this.DestinationFolderLabel.Name = "DestinationFolderLabel";
            this.DestinationFolderLabel.Size = new System.Drawing.Size(149, 13);
            this.DestinationFolderLabel.TabIndex = 13;
            this.DestinationFolderLabel.Text = "Folder to save converted files:";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panel1.BackColor = System.Drawing.Color.SkyBlue;
            this.panel1.Location = new System.Drawing.Point(22, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 3);
            this.panel1.TabIndex = 24;
            // 
            // AddSourceFilesButton
            // 
            this.AddSourceFilesButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AddSourceFilesButton.AutoSize = true;
            this.AddSourceFilesButton.BackColor = System.Drawing.Color.Gainsboro;
            this.AddSourceFilesButton.FlatAppearance.BorderSize = 0;
            this.AddSourceFilesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddSourceFilesButton.Image = global::PDF2TextConverter.Properties.Resources.pdf_;
            this.AddSourceFilesButton.Location = new System.Drawing.Point(22, 72);
            this.AddSourceFilesButton.Name = "AddSourceFilesButton";
            this.AddSourceFilesButton.Size = new System.Drawing.Size(35, 40);
            this.AddSourceFilesButton.TabIndex = 25;
            this.toolTip1.SetToolTipTitle(this.AddSourceFilesButton, "Add PDF files");
            this.AddSourceFilesButton.UseVisualStyleBackColor = false;
            this.AddSourceFilesButton.Click += new System.EventHandler(this.AddSourceFilesButton_Click);
            // 
            // DestinationFolderButton
            // 
            this.DestinationFolderButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.DestinationFolderButton.BackColor = System.Drawing.Color.Gainsboro;
            this.DestinationFolderButton.FlatAppearance.BorderSize = 0;
            this.DestinationFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DestinationFolderButton.Image = global::PDF2TextConverter.Properties.Resources.output_folder1;
            this.DestinationFolderButton.Location = new System.Drawing.Point(503, 315);
            this.DestinationFolderButton.Name = "DestinationFolderButton";
            this.DestinationFolderButton.Size = new System.Drawing.Size(36, 40);
            this.DestinationFolderButton.TabIndex = 29;
            this.toolTip1.SetToolTipTitle(this.DestinationFolderButton, "Select output folder");
            this.DestinationFolderButton.UseVisualStyleBackColor = false;
            this.DestinationFolderButton.Click += new System.EventHandler(this.DestinationFolderButton_Click);
            // 
            // ConvertButton
            // 
            this.ConvertButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ConvertButton.BackColor = System.Drawing.Color.Gainsboro;
            this.ConvertButton.Enabled = false;
            this.ConvertButton.FlatAppearance.BorderSize = 0;
            this.ConvertButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ConvertButton.Image = global::PDF2TextConverter.Properties.Resources.pdf_to_text_icon;
            this.ConvertButton.Location = new System.Drawing.Point(506, 491);
            this.ConvertButton.Name = "ConvertButton";
            this.ConvertButton.Size = new System.Drawing.Size(36, 40);
            this.ConvertButton.TabIndex = 28;
            this.toolTip1.SetToolTipTitle(this.ConvertButton, "Start convertion");
            this.ConvertButton.UseVisualStyleBackColor = false;
            this.ConvertButton.Click += new System.EventHandler(this.ConvertButton_Click);
            // 
            // WatchTextFilesButton
            // 
            this.WatchTextFilesButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.WatchTextFilesButton.AutoSize = true;
            this.WatchTextFilesButton.BackColor = System.Drawing.Color.Gainsboro;
            this.WatchTextFilesButton.FlatAppearance.BorderSize = 0;
            this.WatchTextFilesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.WatchTextFilesButton.Image = ((System.Drawing.Image)(resources.GetObject("WatchTextFilesButton.Image")));
            this.WatchTextFilesButton.Location = new System.Drawing.Point(503, 373);
            this.WatchTextFilesButton.Name = "WatchTextFilesButton";
            this.WatchTextFilesButton.Size = new System.Drawing.Size(36, 40);
            this.WatchTextFilesButton.TabIndex = 27;
            this.toolTip1.SetToolTipTitle(this.WatchTextFilesButton, "Browse output folder");
            this.WatchTextFilesButton.UseVisualStyleBackColor = false;
            this.WatchTextFilesButton.Click += new System.EventHandler(this.WatchTextFilesButton_Click);
            // 
            // AddSourceFolderButton
            // 
            this.AddSourceFolderButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AddSourceFolderButton.AutoSize = true;
            this.AddSourceFolderButton.BackColor = System.Drawing.Color.Gainsboro;
            this.AddSourceFolderButton.FlatAppearance.BorderSize = 0;
            this.AddSourceFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddSourceFolderButton.Image = ((System.Drawing.Image)(resources.GetObject("AddSourceFolderButton.Image")));
            this.AddSourceFolderButton.Location = new System.Drawing.Point(63, 72);
            this.AddSourceFolderButton.Name = "AddSourceFolderButton";
            this.AddSourceFolderButton.Size = new System.Drawing.Size(35, 40);
            this.AddSourceFolderButton.TabIndex = 26;
            this.toolTip1.SetToolTipTitle(this.AddSourceFolderButton, "Add folder containing PDF files");
            this.AddSourceFolderButton.UseVisualStyleBackColor = false;
            this.AddSourceFolderButton.Click += new System.EventHandler(this.AddSourceFolderButton_Click);
            // 
            // MoveUpButton
            // 
            this.MoveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.MoveUpButton.AutoSize = true;
            this.MoveUpButton.BackColor = System.Drawing.Color.Gainsboro;
            this.MoveUpButton.Enabled = false;
            this.MoveUpButton.FlatAppearance.BorderSize = 0;
            this.MoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MoveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("MoveUpButton.Image")));
            this.MoveUpButton.Location = new System.Drawing.Point(505, 135);
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.Size = new System.Drawing.Size(35, 40);
            this.MoveUpButton.TabIndex = 6;
            this.toolTip1.SetToolTipTitle(this.MoveUpButton, "Move up");
            this.MoveUpButton.UseVisualStyleBackColor = false;
            // 
            // MoveDownButton
            // 
            this.MoveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.MoveDownButton.AutoSize = true;
            this.MoveDownButton.BackColor = System.Drawing.Color.Gainsboro;
            this.MoveDownButton.Enabled = false;
            this.MoveDownButton.FlatAppearance.BorderSize = 0;
            this.MoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MoveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("MoveDownButton.Image")));
            this.MoveDownButton.Location = new System.Drawing.Point(505, 181);
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.Size = new System.Drawing.Size(35, 40);
            this.MoveDownButton.TabIndex = 7;
            this.toolTip1.SetToolTipTitle(this.MoveDownButton, "Move down");
            this.MoveDownButton.UseVisualStyleBackColor = false;
            // 
            // RemoveButton
            // 
            this.RemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.RemoveButton.AutoSize = true;
            this.RemoveButton.BackColor = System.Drawing.Color.Gainsboro;
            this.RemoveButton.Enabled = false;
            this.RemoveButton.FlatAppearance.BorderSize = 0;
            this.RemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RemoveButton.Image = ((System.Drawing.Image)(resources.GetObject("RemoveButton.Image")));
            this.RemoveButton.Location = new System.Drawing.Point(505, 227);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(35, 40);
            this.RemoveButton.TabIndex = 8;
            this.toolTip1.SetToolTipTitle(this.RemoveButton, "Remove this file");
            this.RemoveButton.UseVisualStyleBackColor = false;
            // 
            // SourceFilesListView
            // 
            this.SourceFilesListView.Border.Class = "ListViewBorder";
            this.SourceFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.SourceFilesListView.GridLines = true;
            this.SourceFilesListView.LargeImageList = this.SourceImages;
            this.SourceFilesListView.Location = new System.Drawing.Point(23, 135);
            this.SourceFilesListView.Name = "SourceFilesListView";
            this.SourceFilesListView.Size = new System.Drawing.Size(474, 166);
            this.SourceFilesListView.SmallImageList = this.SourceImages;
            this.SourceFilesListView.TabIndex = 31;
            this.SourceFilesListView.UseCompatibleStateImageBehavior = false;
            this.SourceFilesListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            // 
            // DestinationFilesListView
            // 
            this.DestinationFilesListView.Border.Class = "ListViewBorder";
            this.DestinationFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.DestinationFilesListView.GridLines = true;
            this.DestinationFilesListView.LargeImageList = this.SourceImages;
            this.DestinationFilesListView.Location = new System.Drawing.Point(23, 373);
            this.DestinationFilesListView.Name = "DestinationFilesListView";
            this.DestinationFilesListView.Size = new System.Drawing.Size(474, 158);
            this.DestinationFilesListView.SmallImageList = this.SourceImages;
            this.DestinationFilesListView.TabIndex = 32;
            this.DestinationFilesListView.UseCompatibleStateImageBehavior = false;
            this.DestinationFilesListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File";
            // 
            // DestinationPathTextBox
            // 
            this.DestinationPathTextBox.Lines = new string[0];
            this.DestinationPathTextBox.Location = new System.Drawing.Point(22, 326);
            this.DestinationPathTextBox.MaxLength = 32767;
            this.DestinationPathTextBox.Name = "DestinationPathTextBox";
            this.DestinationPathTextBox.PasswordChar = '\0';
            this.DestinationPathTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.DestinationPathTextBox.SelectedText = "";
            this.DestinationPathTextBox.Size = new System.Drawing.Size(475, 23);
            this.DestinationPathTextBox.Style = MetroFramework.MetroColorStyle.Blue;
            this.DestinationPathTextBox.TabIndex = 33;
            this.DestinationPathTextBox.Theme = MetroFramework.MetroThemeStyle.Light;
            this.DestinationPathTextBox.UseSelectable = true;
            // 
            // MainFormToolStripStatusLabel
            // 
            this.MainFormToolStripStatusLabel.Location = new System.Drawing.Point(20, 537);
            this.MainFormToolStripStatusLabel.Name = "MainFormToolStripStatusLabel";
            this.MainFormToolStripStatusLabel.Size = new System.Drawing.Size(477, 16);
            this.MainFormToolStripStatusLabel.TabIndex = 35;
            this.MainFormToolStripStatusLabel.Text = "Ready";
            this.MainFormToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Location = new System.Drawing.Point(23, 553);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(231, 10);
            this.toolStripProgressBar1.Step = 1;
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgressBar1.TabIndex = 36;
            // 
            // MainFormToolStripLogoLabel
            // 
            this.MainFormToolStripLogoLabel.AutoSize = true;
            this.MainFormToolStripLogoLabel.Location = new System.Drawing.Point(444, 553);
            this.MainFormToolStripLogoLabel.Name = "MainFormToolStripLogoLabel";
            this.MainFormToolStripLogoLabel.Size = new System.Drawing.Size(103, 13);
            this.MainFormToolStripLogoLabel.TabIndex = 37;
            this.MainFormToolStripLogoLabel.TabStop = true;
            this.MainFormToolStripLogoLabel.Text = "©WelviTor.com";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Location = new System.Drawing.Point(114, 72);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(425, 40);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 38;
            this.panelEx1.Text = "Select files or folder to start converting PDF file to text files...";
            // 
            // StopButton
            // 
            this.StopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StopButton.Enabled = false;
            this.StopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StopButton.Image = ((System.Drawing.Image)(resources.GetObject("StopButton.Image")));
            this.StopButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StopButton.Location = new System.Drawing.Point(444, 553);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(79, 23);
            this.StopButton.TabIndex = 1;
            this.StopButton.Text = "Abort!";
            this.StopButton.Visible = false;
            // 
            // Program
            // 
            this.ClientSize = new System.Drawing.Size(562, 580);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.MainFormToolStripLogoLabel);
            this.Controls.Add(this.toolStripProgressBar1);
            this.Controls.Add(this.MainFormToolStripStatusLabel);
            this.Controls.Add(this.DestinationPathTextBox);
            this.Controls.Add(this.DestinationFilesListView);
            this.Controls.Add(this.SourceFilesListView);
            this.Controls.Add(this.DestinationFolderButton);
            this.Controls.Add(this.ConvertButton);
            this.Controls.Add(this.WatchTextFilesButton);
            this.Controls.Add(this.AddSourceFolderButton);
            this.Controls.Add(this.AddSourceFilesButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.MoveUpButton);
            this.Controls.Add(this.MoveDownButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.AllToOneCheckBox);
            this.Controls.Add(this.SourceFilesLabel);
            this.Controls.Add(this.DestinationFilesLabel);
            this.Controls.Add(this.DestinationFolderLabel);
            this.MaximizeBox = false;
            this.Name = "Program";
            this.Resizable = false;
            this.Text = "Free PDF to Text Converter";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static void ChangeSelectedItemsStatus_ListView(Object who, EventArgs e)
        {
        }

        /// <summary>
        /// Reachable only if RegistrationMenuItem is shown; the constructor hides it.
        /// </summary>
        public void RegistrationMenuItem_Click(Object who, EventArgs e)
        {
            MessageBox.Show("Registration...");
        }

        public void AboutMenuItem_Click(Object who, EventArgs e)
        {
            // A modal dialog is not disposed when it closes, so the About form is disposed
            // explicitly after ShowDialog returns.
            Form1 AboutForm = new Form1();
            AboutForm.StartPosition = FormStartPosition.CenterParent;
            AboutForm.TopLevel = true;
            AboutForm.ShowDialog();
            AboutForm.Dispose();
        }

        public void ContentsMenuItem_Click(Object who, EventArgs e)
        {
            // Looks for Help.chm beside the executable and opens it through the shell; otherwise a
            // warning names the path that was checked.
            if (File.Exists(Application.StartupPath + Path.DirectorySeparatorChar + "Help.chm")) OpenWithShell(Application.StartupPath + Path.DirectorySeparatorChar + "Help.chm");
            else
            {
                ShowWarning("Cannot find help file: \n" + Application.StartupPath + Path.DirectorySeparatorChar + "Help.chm");
            }
        }

        public void ExitMenuItem_Click(Object who, EventArgs e)
        {
            this.Close();
        }

        public void MainFormToolStripLogoLabel_Click(Object who, EventArgs e)
        {
            // Opens the fixed web address through OpenWithShell, which hands it to the system's
            // handler.
            OpenWithShell("http://www.freewelvitor.com/");
        }

        /// <summary>
        /// Restores the saved window position unless either coordinate is -1, in which case the
        /// centred start set in the constructor stays. Raising OnSizeChanged runs
        /// MainForm_SizeChanged once so the list columns are sized before first display.
        /// </summary>
        public void MainForm_Load(Object who, EventArgs e)
        {
            if (!((global::PDF2TextConverter.Properties.Settings.Default.LastFormLocation.X == -1) || (global::PDF2TextConverter.Properties.Settings.Default.LastFormLocation.Y == -1)))
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new System.Drawing.Point(global::PDF2TextConverter.Properties.Settings.Default.LastFormLocation.X, global::PDF2TextConverter.Properties.Settings.Default.LastFormLocation.Y);
            }

            //Fix source files column width for the first time...
            this.OnSizeChanged(e);

            this.Activate();
        }

        /// <summary>
        /// Saves size, destination folder and top-left screen position, and the Save call also
        /// persists the source folders written by the add handlers.
        /// </summary>
        public void MainForm_FormClosed(Object who, EventArgs e)
        {
            global::PDF2TextConverter.Properties.Settings.Default.LastFormSize = this.Size;
            global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder = DestinationPath;
            //Location of a top-left corner of the form in screen coordinates...
            global::PDF2TextConverter.Properties.Settings.Default.LastFormLocation = new System.Drawing.Point(this.Location.X, this.Location.Y);
            global::PDF2TextConverter.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Enables move up unless the first selected row is row 0, move down unless the last
        /// selected row is the last row, and remove whenever something is selected. Example: five
        /// rows with rows 0 and 2 selected disables move up and enables move down. Also called
        /// directly after the move buttons rearrange rows.
        /// </summary>
        public void SourceFilesListView_ItemSelectionChanged(Object who, EventArgs e)
        {
            int SelectedItemsCount = SourceFilesListView.SelectedIndices.Count;
            int ItemsCount = SourceFilesListView.Items.Count;

            if (SelectedItemsCount != 0)
            {
                if (SourceFilesListView.SelectedIndices[0] == 0) MoveUpButton.Enabled = false;
                else MoveUpButton.Enabled = true;

                if (SourceFilesListView.SelectedIndices[SelectedItemsCount - 1] == ItemsCount - 1) MoveDownButton.Enabled = false;
                else MoveDownButton.Enabled = true;

                RemoveButton.Enabled = true;
            }

            if (SelectedItemsCount == 0)
            {
                MoveUpButton.Enabled = false;
                MoveDownButton.Enabled = false;
                RemoveButton.Enabled = false;
            }
        }

        /// <summary>
        /// Width -2 makes each single column fit its header and fill the rest of the list's width.
        /// Skipped while minimized.
        /// </summary>
        public void MainForm_SizeChanged(Object who, EventArgs e)
        {
            if (!(this.WindowState == FormWindowState.Minimized))
            {
                this.SourceFilesListView.Columns[0].Width = -2;
                this.DestinationFilesListView.Columns[0].Width = -2;
            }
        }

        /// <summary>
        /// Shows the message on its own background thread, so the caller returns at once:
        /// ConvertFiles on the worker keeps converting while a warning is open, and the thread does
        /// not keep the process alive after the main window closes.
        /// </summary>
        public void ShowWarning(string MessageToShow)
        {
            Thread MessageWindowThread = new Thread(ShowMessage);
            MessageWindowThread.IsBackground = true;
            MessageWindowThread.Start(MessageToShow);
        }

        /// <summary>
        /// Runs on the thread started by ShowWarning; ShowDialog gives that thread its own message
        /// loop for the warning form.
        /// </summary>
        public static void ShowMessage(Object ExceptionMessage)
        {
            ExceptionForm WarningForm = new ExceptionForm((string)ExceptionMessage);
            WarningForm.StartPosition = FormStartPosition.CenterParent;
            WarningForm.Text = "Info";
            WarningForm.ShowDialog();
        }

        #endregion

        /// <summary>
        /// STAThread is required for the Windows Forms window, its dialogs and drag and drop. Any
        /// argument sends the run to ConsoleMethods.CommandLineParser and no window is created;
        /// otherwise the main form runs until closed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        //Command line with arguments, main window without...
        {
            if (args.Length > 0) ConsoleMethods.CommandLineParser(args);
            else
            {
                Application.EnableVisualStyles();
                Application.Run(new Program());
            }
        }

        /// <summary>
        /// Builds the controls, applies saved folders to the destination box and the three dialogs,
        /// builds the menu, and wires every handler not set by InitializeComponent, including the
        /// worker's three events.
        /// </summary>
        public Program()
        //Constructor of form...
        {

            InitializeComponent();
            this.Text = "Free PDF to Text Converter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Icon = global::PDF2TextConverter.Properties.Resources.icon;
            this.Tag = "";

            // A saved folder replaces both the box text and DestinationPath. Otherwise
            // DestinationPath keeps its initializer, the documents folder with a trailing
            // separator, while the box shows the same folder without it.
            if (global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder != string.Empty)
            {
                DestinationPathTextBox.Text = global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder;
                DestinationPath = global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder;
            }
            else
            {
                DestinationPathTextBox.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            // The file dialog accepts only existing files, filters to *.pdf and allows several at
            // once; it starts in the last source-files folder, or the desktop.
            SourceFileDialog.CheckFileExists = true;
            SourceFileDialog.CheckPathExists = true;
            if (global::PDF2TextConverter.Properties.Settings.Default.LastSourceFilesFolder != string.Empty)
            {
                SourceFileDialog.InitialDirectory = global::PDF2TextConverter.Properties.Settings.Default.LastSourceFilesFolder;
            }
            else
            {
                SourceFileDialog.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            }
            SourceFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
            SourceFileDialog.Title = "Choose PDF file for text extraction";
            SourceFileDialog.Multiselect = true;

            // The destination dialog may create folders and starts at the saved destination; the
            // source-folder dialog may not and starts at the last source folder, or the desktop.
            BrowseFolderDialog.ShowNewFolderButton = true;
            BrowseFolderDialog.Description = "Choose destination folder to save converted files:";
            BrowseFolderDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            if (global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder != string.Empty)
            {
                BrowseFolderDialog.SelectedPath = global::PDF2TextConverter.Properties.Settings.Default.SaveToFolder;
            }
            else
            {
                BrowseFolderDialog.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            AddFolderDialog.ShowNewFolderButton = false;
            AddFolderDialog.Description = "Choose folder that contains PDF files for conversion:";
            AddFolderDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            if (global::PDF2TextConverter.Properties.Settings.Default.LastSourceFolder != string.Empty)
            {
                AddFolderDialog.SelectedPath = global::PDF2TextConverter.Properties.Settings.Default.LastSourceFolder;
            }
            else
            {
                AddFolderDialog.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            }

            // Progress reporting must be on because ConvertFiles calls ReportProgress, which
            // throws on a worker that does not report progress.
            BackWorker.WorkerReportsProgress = true;
            BackWorker.WorkerSupportsCancellation = true;

            #region MainForm menu...

            FileMenuItem.Text = "File";

            // Shortcuts set below: Ctrl+O adds files, Ctrl+Shift+O a folder, Ctrl+S picks the
            // destination, Alt+F4 exits and F1 opens help contents.
            AddFilesMenuItem.Text = "Add Files...";
            AddFilesMenuItem.Image = global::PDF2TextConverter.Properties.Resources.add_files;
            AddFilesMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            AddFilesMenuItem.ShowShortcutKeys = true;
            AddFilesMenuItem.Click += new EventHandler(this.AddSourceFilesButton_Click);

            AddFolderMenuItem.Text = "Add Folder...";
            AddFolderMenuItem.Image = global::PDF2TextConverter.Properties.Resources.add_folder;
            AddFolderMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.O;
            AddFolderMenuItem.ShowShortcutKeys = true;
            AddFolderMenuItem.Click += new EventHandler(this.AddSourceFolderButton_Click);

            ChangeDestinationFolderMenuItem.Text = "Folder To Save...";
            ChangeDestinationFolderMenuItem.Image = global::PDF2TextConverter.Properties.Resources.save_folder;
            ChangeDestinationFolderMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            ChangeDestinationFolderMenuItem.ShowShortcutKeys = true;
            ChangeDestinationFolderMenuItem.Click += new EventHandler(this.DestinationFolderButton_Click);

            ExitMenuItem.Text = "Exit";
            ExitMenuItem.Image = global::PDF2TextConverter.Properties.Resources.program_exit;
            ExitMenuItem.ShortcutKeys = Keys.F4 | Keys.Alt;
            ExitMenuItem.ShowShortcutKeys = true;
            ExitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);

            FileMenuItem.DropDownItems.Add(AddFilesMenuItem);
            FileMenuItem.DropDownItems.Add(AddFolderMenuItem);
            FileMenuItem.DropDownItems.Add(ChangeDestinationFolderMenuItem);
            FileMenuItem.DropDownItems.Add(new ToolStripSeparator());
            FileMenuItem.DropDownItems.Add(ExitMenuItem);

            HelpMenuItem.Text = "Help";

            ContentsMenuItem.Text = "Contents";
            ContentsMenuItem.Image = global::PDF2TextConverter.Properties.Resources.menu_help;
            ContentsMenuItem.ShortcutKeys = Keys.F1;
            ContentsMenuItem.ShowShortcutKeys = true;
            ContentsMenuItem.Click += new EventHandler(this.ContentsMenuItem_Click);

            AboutMenuItem.Text = "About";
            AboutMenuItem.Image = global::PDF2TextConverter.Properties.Resources.info;
            AboutMenuItem.Click += new EventHandler(this.AboutMenuItem_Click);

            RegistrationMenuItem.Visible = false;
            RegistrationMenuItem.Text = "Registration...";
            RegistrationMenuItem.Click += new EventHandler(this.RegistrationMenuItem_Click);

            HelpMenuItem.DropDownItems.Add(ContentsMenuItem);
            HelpMenuItem.DropDownItems.Add(AboutMenuItem);
            HelpMenuItem.DropDownItems.Add(RegistrationMenuItem);

            MenuStrip MainMenu = new MenuStrip();
            MainMenu.Items.Add(FileMenuItem);
            MainMenu.Items.Add(HelpMenuItem);
            this.MainMenuStrip = MainMenu;
            this.Controls.Add(MainMenu);

            #endregion

            MoveUpButton.Click += new EventHandler(this.MoveUpButton_Click);
            MoveDownButton.Click += new EventHandler(this.MoveDownButton_Click);
            RemoveButton.Click += new EventHandler(this.RemoveButton_Click);
            StopButton.Click += new EventHandler(this.StopButton_Click);
            // The form and the source list both accept drops; file drops on the form go to
            // Form_DragDrop, while the list's own handlers also take internal reorders.
            this.AllowDrop = true;
            this.SourceFilesListView.AllowDrop = true;
            this.DragEnter += new DragEventHandler(Form_DragEnter);
            this.DragDrop += new DragEventHandler(this.Form_DragDrop);

            #region ClipTheCursor...           

            //Destination palette...
            this.DestinationFilesLabel.MouseMove += new MouseEventHandler(this.DestinationFilesLabel_MouseMove);
            this.DestinationFilesLabel.MouseDown += new MouseEventHandler(this.DestinationFilesLabel_MouseDown);
            this.DestinationFilesLabel.MouseUp += new MouseEventHandler(this.DestinationFilesLabel_MouseUp);

            // The folder label shares the files label's move and up handlers, so dragging either
            // label resizes the same sections; only mouse-down differs, with its own clip band.
            this.DestinationFolderLabel.MouseMove += new MouseEventHandler(this.DestinationFilesLabel_MouseMove);
            this.DestinationFolderLabel.MouseDown += new MouseEventHandler(this.DestinationFolderLabel_MouseDown);
            this.DestinationFolderLabel.MouseUp += new MouseEventHandler(this.DestinationFilesLabel_MouseUp);

            #endregion

            // Remaining handlers: double-clicks open files or ask for a password, selection
            // changes refresh the move and remove buttons, keys handle delete, open and select
            // all, and the load and close events restore and save window settings.
            this.SourceFilesListView.MouseDoubleClick += new MouseEventHandler(SourceFilesListView_MouseDoubleClick);
            this.DestinationFilesListView.MouseDoubleClick += new MouseEventHandler(DestinationFilesListView_MouseDoubleClick);
            this.SourceFilesListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.SourceFilesListView_ItemSelectionChanged);
            this.SourceFilesListView.KeyDown += new KeyEventHandler(this.SourceFilesListView_KeyDown);
            this.SourceFilesListView.DragEnter += new DragEventHandler(this.SourceFilesListView_DragEnter);
            this.SourceFilesListView.DragDrop += new DragEventHandler(this.SourceFilesListView_DragDrop);
            this.SourceFilesListView.ItemDrag += new ItemDragEventHandler(this.SourceFilesListView_ItemDrag);
            MainFormToolStripLogoLabel.Click += new EventHandler(this.MainFormToolStripLogoLabel_Click);

            this.SizeChanged += new EventHandler(this.MainForm_SizeChanged);
            this.Load += new EventHandler(this.MainForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);

            BackWorker.DoWork += new DoWorkEventHandler(this.BackWorker_DoWork);
            BackWorker.ProgressChanged += new ProgressChangedEventHandler(this.BackWorker_ProgressChanged);
            BackWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackWorker_RunWorkerCompleted);

        }

        //Check is password correct or not for selected pdf-document: returns 0 if it is, 1 if the password is wrong, 2 if the file cannot be opened...
        public int IsPasswordCorrect(string FileName, string Password)
        {
            // Opens the file with the given password only to see whether construction throws; the
            // document object is discarded. A wrong-password exception gives 1 and any other
            // exception 2.
            try
            {
                PDFDocument Document = new PDFDocument(FileName, Password);
                return 0;
            }
            catch (PDFWrongPasswordException)
            {
                return 1;
            }
            catch (Exception)
            {
                return 2;
            }
        }

        //Check is it possible to write to destination directory or not...
        public static bool CheckDirectoryAccess(string directory)
        {
            // Tests write access by creating, writing one byte to and deleting a probe file named
            // check_access.txt in the directory. A missing directory, any exception, or a probe
            // that is not there afterwards gives false.
            bool returnStatus;
            string testFileName = directory + Path.DirectorySeparatorChar + "check_access.txt";
            if (Directory.Exists(directory))
            {
                try
                {
                    // CreateNew throws if a file of that name already exists, so an existing probe
                    // file makes the check report false.
                    using (FileStream fs = new FileStream(
                           testFileName, FileMode.CreateNew, FileAccess.Write))
                    {
                        fs.WriteByte(0xff);
                    }
                    if (File.Exists(testFileName))
                    {
                        File.Delete(testFileName);
                        returnStatus = true;
                    }
                    else
                        returnStatus = false;
                }
                catch (Exception)
                {
                    returnStatus = false;
                }
            }
            else
                returnStatus = false;

            return returnStatus;
        }

        //Opens a file, folder or link as the desktop does (under Mono through xdg-open)...
        public static void OpenWithShell(string FileName)
        {
            // The path is wrapped in double quotes so a name with spaces reaches xdg-open as one
            // argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + FileName + "\"");
            else Process.Start(FileName);
        }

        //Removes duplicates of elements inside List<string>...
        public void RemoveDuplicates(ref List<string> SourceList)
        {
            // Distinct keeps the first occurrence of each path in its original order and compares
            // case-sensitively. The caller's variable is then pointed at the new list through ref,
            // and the old list object is emptied, so any other reference to it sees an empty list.
            List<string> TempList = SourceList.Distinct().ToList();
            SourceList.Clear();
            SourceList = TempList;
        }

        //Converts files taken from Source to destination path placed in DestinationPath. Converted file names are saved in ConvertedFilesList...
        public void ConvertFiles(List<string> Source, List<string> SourcePasswords, bool AllToOne, string DestinationPath, List<string> ConvertedFilesList)
        {
            // Runs on the worker thread. Inside it the parameters AllToOne, DestinationPath and
            // ConvertedFilesList hide the static fields of the same names, while Abort and the
            // CurrentProcessing fields are the shared statics. Each failing file is warned about,
            // logged and skipped, and the loop carries on with the next one.
            PDFDocument currentPDFDocument;
            FileInfo fileInfo;
            int BackWorkerConversionProgressCount = Source.Count;
            int FinalProgress = 0;

            CurrentProcessingTotalItems = Source.Count;

            // If the destination cannot be written no file is processed; the warning and two log
            // errors are the only result, and ConvertedFilesList stays as DoWork left it, empty.
            if (CheckDirectoryAccess(DestinationPath) == false)
            {
                string ErrorListToShow = "Cannot write to the directory: \n" + DestinationPath + "\nPlease choose another directory for converted files!";

                ShowWarning(ErrorListToShow);

                //Log...
                LogFileHandler.Errors.Add("Cannot write to the directory: " + DestinationPath);
                LogFileHandler.Errors.Add("Conversion has been aborted! Files haven't been processed!");
            }
            else
            {
                ConvertedFilesList.Clear();

                if (AllToOne == false)
                {

                    for (int i = 0; i < Source.Count; i++)
                    {
                        // Checked before each file, never during one: a stop leaves outputs
                        // already written in place, and those are still listed on completion.
                        if (Abort == true)
                        {
                            LogFileHandler.Errors.Add("Conversion has been aborted! Some files haven't been processed!");
                            return;
                        }

                        CurrentProcessingFile = Source[i];
                        CurrentProcessingItem = i + 1;
                        FinalProgress = FinalProgress + 1;

                        // Progress is reported before the file is processed, using integer
                        // division: with 3 files the bar shows 33, 66 and 100, so 100 appears
                        // while the last file is still being converted.
                        BackWorker.ReportProgress((100 * FinalProgress) / BackWorkerConversionProgressCount);

                        try
                        {
                            // Each output is DestinationPath plus the PDF's name without extension
                            // plus .txt, so report.pdf becomes report.txt in the destination
                            // folder, and sources with the same name in different folders write to
                            // the same output path.
                            currentPDFDocument = new PDFDocument(Source[i], SourcePasswords[i]);
                            fileInfo = new FileInfo(Source[i]);

                            currentPDFDocument.SaveAsText(DestinationPath + Path.GetFileNameWithoutExtension(fileInfo.FullName) + ".txt");

                            //Save converted file name...
                            ConvertedFilesList.Add(DestinationPath + Path.GetFileNameWithoutExtension(fileInfo.FullName) + ".txt");

                            //Log...
                            LogFileHandler.Result.Add("Text from \"" + Source[i] + "\" has been successfully extracted...");
                        }
                        catch (PDFWrongPasswordException)
                        {
                            string ErrorListToShow = "Cannot process the file: \n\"" + Source[i] + "\"\nThe password is wrong!";

                            ShowWarning(ErrorListToShow);

                            //Log...
                            LogFileHandler.Errors.Add("Cannot process the file: \"" + Source[i] + "\"\nThe password is wrong!");
                        }
                        catch (Exception)
                        {
                            string ErrorListToShow = "Cannot process the file: \n\"" + Source[i] + "\"\nFile may be corrupted!";

                            ShowWarning(ErrorListToShow);

                            //Log...
                            LogFileHandler.Errors.Add("Cannot process the file: \"" + Source[i] + "\". File may be corrupted!");
                        }
                    }
                }
                else
                {
                    string CurrentDate;
                    DateTime Now = System.DateTime.Now;
                    // Builds a timestamp of the year, then month, day, hour, minute and second
                    // each padded to two digits, with an underscore before the hour; month 3 and
                    // second 7 appear as 03 and 07. The combined output is named Extracted text
                    // (timestamp).txt in DestinationPath.
                    CurrentDate = Now.Year.ToString() + Now.Month.ToString("D2") + Now.Day.ToString("D2") + "_" + Now.Hour.ToString("D2") + Now.Minute.ToString("D2") + Now.Second.ToString("D2");

                    // The combined file is created before the loop and stays open for all files,
                    // so a file that fails part way may already have left some page text in it.
                    StreamWriter MultipleFilesToOneSW = new StreamWriter(DestinationPath + "Extracted text" + " (" + CurrentDate + ").txt");

                    for (int FileCurrentCounter = 0; FileCurrentCounter < Source.Count; FileCurrentCounter++)
                    {
                        if (Abort == true)
                        {
                            // On a stop the combined file is closed but its name is not added, so
                            // the completion handler lists nothing for this run.
                            MultipleFilesToOneSW.Close();
                            LogFileHandler.Errors.Add("Conversion has been aborted! Some files haven't been processed!");
                            return;
                        }

                        CurrentProcessingFile = Source[FileCurrentCounter];
                        CurrentProcessingItem = FileCurrentCounter + 1;
                        FinalProgress = FinalProgress + 1;

                        BackWorker.ReportProgress((100 * FinalProgress) / BackWorkerConversionProgressCount);

                        try
                        {
                            currentPDFDocument = new PDFDocument(Source[FileCurrentCounter], SourcePasswords[FileCurrentCounter]);

                            // Each page's text is written followed by a line break, with no
                            // separator between documents.
                            for (int PageCounter = 0; PageCounter < currentPDFDocument.Pages.Count; PageCounter++)
                            {
                                MultipleFilesToOneSW.WriteLine(currentPDFDocument.Pages[PageCounter].GetText());
                            }

                            //Log...
                            LogFileHandler.Result.Add("Text from " + Source[FileCurrentCounter] + " has been successfully extracted...");
                        }
                        catch (PDFWrongPasswordException)
                        {
                            string ErrorListToShow = "Cannot process the file: \n\"" + Source[FileCurrentCounter] + "\"\nThe password is wrong!";

                            ShowWarning(ErrorListToShow);

                            //Log...
                            LogFileHandler.Errors.Add("Cannot process the file: \"" + Source[FileCurrentCounter] + "\"\nThe password is wrong!");
                        }
                        catch (Exception)
                        {
                            string ErrorListToShow = "Cannot process the file: \n\"" + Source[FileCurrentCounter] + "\"\nFile may be corrupted!";

                            ShowWarning(ErrorListToShow);

                            //Log...
                            LogFileHandler.Errors.Add("Cannot process the file: \"" + Source[FileCurrentCounter] + "\". File may be corrupted!");
                        }
                    }

                    // The single combined name is added after every file has been tried, even if
                    // all of them failed.
                    MultipleFilesToOneSW.Close();

                    //Save converted file name...
                    ConvertedFilesList.Add(DestinationPath + "Extracted text" + " (" + CurrentDate + ").txt");
                }
            }
        }

        /// <summary>
        /// Delete removes the selected rows and their paths, Enter opens each selected file that
        /// exists, and Ctrl+A selects every row.
        /// </summary>
        public void SourceFilesListView_KeyDown(Object who, KeyEventArgs e)
        {
            #region Delete selected item...

            if (e.KeyCode == Keys.Delete)
            {
                int CurrentIndex;
                int SelectedLength = SourceFilesListView.SelectedIndices.Count;

                int[] arr = new int[SelectedLength];
                SourceFilesListView.SelectedIndices.CopyTo(arr, 0);

                // Rows are removed from the highest selected index down so lower indices stay
                // valid while rows disappear.
                for (int i = (SourceFilesListView.SelectedIndices.Count - 1); i >= 0; i--)
                {
                    CurrentIndex = SourceFilesListView.SelectedIndices[i];
                    SourceFiles.Remove(SourceFilesListView.Items[CurrentIndex].Text);
                    SourceFilesListView.Items.RemoveAt(CurrentIndex);
                }

                if (SourceFilesListView.Items.Count == 0) ConvertButton.Enabled = false;
                if (SourceFilesListView.Items.Count == 1 || SourceFilesListView.Items.Count == 0)
                {
                    AllToOneCheckBox.Enabled = false;
                    AllToOneCheckBox.Checked = false;
                }
                else AllToOneCheckBox.Enabled = true;

                // The saved old indices still in range are selected again, as in
                // RemoveButton_Click, so the row that moved up into a removed slot becomes
                // selected.
                for (int i = 0; i < SelectedLength; i++)
                    if (arr[i] < SourceFilesListView.Items.Count)
                    {
                        SourceFilesListView.Items[arr[i]].Selected = true;
                    }
            }
            #endregion

            #region Open selected pdf file...

            if (e.KeyCode == Keys.Return)
            {
                int CurrentIndex;
                for (int i = (SourceFilesListView.SelectedIndices.Count - 1); i >= 0; i--)
                {
                    CurrentIndex = SourceFilesListView.SelectedIndices[i];

                    if (File.Exists(SourceFilesListView.Items[CurrentIndex].Text)) OpenWithShell(SourceFilesListView.Items[CurrentIndex].Text);
                }
            }
            #endregion

            #region Select all files...

            // KeyData includes the modifiers, so only exactly Ctrl+A matches, not Ctrl+Shift+A.
            if (e.KeyData == (Keys.Control | Keys.A))
                foreach (ListViewItem Item in SourceFilesListView.Items) Item.Selected = true;

            #endregion
        }

        /// <summary>
        /// Opens the first selected row's PDF when the file exists and the row is not yellow or
        /// light pink, so a light-salmon row whose file exists is opened too; otherwise it asks for
        /// a password. An accepted password turns the row light green with image 0 and is stored in
        /// Tag for conversion; a wrong one shows a warning and turns it light pink, so the next
        /// double-click asks again; any other failure turns it light salmon.
        /// </summary>
        public void SourceFilesListView_MouseDoubleClick(Object who, EventArgs e)
        {
            if (File.Exists(SourceFilesListView.SelectedItems[0].Text) && SourceFilesListView.SelectedItems[0].BackColor != Color.Yellow && SourceFilesListView.SelectedItems[0].BackColor != Color.LightPink)
            {
                OpenWithShell(SourceFilesListView.SelectedItems[0].Text);
            }
            else
            {
                //Create form to enter the password for the selected file and check it...

                CurrentPassword = "";

                PasswordForm EnteredPasswordForm = new PasswordForm(SourceFilesListView.SelectedItems[0].Text);
                EnteredPasswordForm.StartPosition = FormStartPosition.CenterParent;
                EnteredPasswordForm.TopLevel = true;

                // CurrentPassword was emptied before the dialog, so if the dialog sets nothing the
                // empty password is what gets tested.
                if (EnteredPasswordForm.ShowDialog() == DialogResult.OK)
                {
                    //Check validity
                    if (IsPasswordCorrect(SourceFilesListView.SelectedItems[0].Text, CurrentPassword) == 0)
                    {
                        SourceFilesListView.SelectedItems[0].BackColor = Color.LightGreen;
                        SourceFilesListView.SelectedItems[0].ImageIndex = 0;
                        SourceFilesListView.SelectedItems[0].Tag = CurrentPassword;
                    }
                    else
                        if (IsPasswordCorrect(SourceFilesListView.SelectedItems[0].Text, CurrentPassword) == 1)
                        {
                            ShowWarning("The password is incorrect!");
                            SourceFilesListView.SelectedItems[0].BackColor = Color.LightPink;
                        }
                        else
                        {
                            SourceFilesListView.SelectedItems[0].BackColor = Color.LightSalmon;
                        }
                }
            }
        }

        /// <summary>
        /// Opens the first selected output file through the shell if it still exists.
        /// </summary>
        public void DestinationFilesListView_MouseDoubleClick(Object who, EventArgs e)
        {
            if (File.Exists(DestinationFilesListView.SelectedItems[0].Text)) OpenWithShell(DestinationFilesListView.SelectedItems[0].Text);
        }

        /// <summary>
        /// Starts a drag of the destination files label: records the cursor's form-relative Y and
        /// the geometry of every control the move handler shifts, then confines the cursor to a
        /// band of the screen. The position comes from Cursor.Position rather than e, whose
        /// coordinates are relative to the label that moves during the drag.
        /// </summary>
        public void DestinationFilesLabel_MouseDown(Object who, MouseEventArgs e)
        {
            //Cursor is at a new position at which it was clicked by mouse...
            Point point = Cursor.Position;

            //Point is converted from screen to local coordinates relative to the Form.
            point = this.PointToClient(point);

            Cursor.Current = System.Windows.Forms.Cursors.SizeNS;

            // Only the left button starts a resize. The clip band begins at the form's screen top
            // plus the source list's Y plus 280, so with the list at 135 it begins 415 pixels
            // below the form's top edge, and its height is the bottom limit minus that offset plus
            // 115, both read at mouse-down.
            if (e.Button == MouseButtons.Left)
            {
                //Values are saved to be changed during item dragging...
                InitialCursorPositionY = point.Y;
                InitialDestinationListViewHeight = this.DestinationFilesListView.Height;
                InitialDestinationListViewY = this.DestinationFilesListView.Location.Y;
                InitialDestinationFilesLabelY = this.DestinationFilesLabel.Location.Y;
                InitialSourceListViewHeight = this.SourceFilesListView.Height;
                InitialDestinationFolderLabelY = this.DestinationFolderLabel.Location.Y;
                InitialDestinationPathTextBoxY = this.DestinationPathTextBox.Location.Y;
                InitialMoveUpButtonY = this.MoveUpButton.Location.Y;
                InitialMoveDownButtonY = this.MoveDownButton.Location.Y;
                InitialRemoveButtonY = this.RemoveButton.Location.Y;

                //Max Y coordinate for source folder section...
                UpperBoundClipY = this.SourceFilesListView.Location.Y + 280;

                //Min Y coordinate for destination folder section...
                BottomBoundClipY = this.Height - 250;

                //The cursor is clipped in order to make it's position at first transparent area at the buttom of Source files listview area, or last transparent area in destination folder listview area...
                Cursor.Clip = new Rectangle(new Point(this.Location.X, this.Location.Y + UpperBoundClipY), new Size(this.Width, BottomBoundClipY - UpperBoundClipY + 115));
            }
        }

        /// <summary>
        /// Same snapshot as for the files label, but the clip band begins 275 minus 40 below the
        /// source list's top, 370 pixels below the form's top with the list at 135, and its height
        /// adds 105 instead of 115.
        /// </summary>
        public void DestinationFolderLabel_MouseDown(Object who, MouseEventArgs e)
        {
            //Cursor is at a new position at which it was clicked by mouse...
            Point point = Cursor.Position;

            //Point is converted from screen to local coordinates relative to the Form.
            point = this.PointToClient(point);

            Cursor.Current = System.Windows.Forms.Cursors.SizeNS;

            if (e.Button == MouseButtons.Left)
            {
                //Values are saved to be changed during item dragging...
                InitialCursorPositionY = point.Y;
                InitialDestinationListViewHeight = this.DestinationFilesListView.Height;
                InitialDestinationListViewY = this.DestinationFilesListView.Location.Y;
                InitialDestinationFilesLabelY = this.DestinationFilesLabel.Location.Y;
                InitialSourceListViewHeight = this.SourceFilesListView.Height;
                InitialDestinationFolderLabelY = this.DestinationFolderLabel.Location.Y;
                InitialDestinationPathTextBoxY = this.DestinationPathTextBox.Location.Y;
                InitialMoveUpButtonY = this.MoveUpButton.Location.Y;
                InitialMoveDownButtonY = this.MoveDownButton.Location.Y;
                InitialRemoveButtonY = this.RemoveButton.Location.Y;

                //Max Y coordinate for source folder section...
                UpperBoundClipY = this.SourceFilesListView.Location.Y + 275;

                //Min Y coordinate for destination folder section...
                BottomBoundClipY = this.Height - 250;

                //The cursor is clipped in order to make it's position at first transparent area at the buttom of Source files listview area, or last transparent area in destination folder listview area...
                Cursor.Clip = new Rectangle(new Point(this.Location.X, this.Location.Y + UpperBoundClipY - 40), new Size(this.Width, BottomBoundClipY - UpperBoundClipY + 105));
            }
        }

        /// <summary>
        /// Ends a drag from either label. Assigning an empty rectangle to Cursor.Clip releases the
        /// confinement, so the cursor can leave the band again.
        /// </summary>
        public void DestinationFilesLabel_MouseUp(Object who, MouseEventArgs e)
        {
            //Cursor is at a new position at which it was clicked by mouse...
            Point point;
            point = Cursor.Position;

            //Point is converted from screen to local coordinates relative to the Form.
            point = this.PointToClient(point);
            FinalCursorPositionY = point.Y;

            //The cursor isn't clipped any more...
            Cursor.Clip = new Rectangle();
        }

        /// <summary>
        /// While the left button is held, moves the destination controls by the cursor's travel
        /// from the mouse-down point and gives the source list the opposite height change, keeping
        /// the space between them constant.
        /// </summary>
        public void DestinationFilesLabel_MouseMove(Object who, MouseEventArgs e)
        {
            //Cursor is at a new position at which it was clicked by mouse...
            Point point;
            point = Cursor.Position;

            //Point is converted from screen to local coordinates relative to the Form.
            point = this.PointToClient(point);

            //The cursor is changed to section up-down form...
            Cursor.Current = System.Windows.Forms.Cursors.SizeNS;

            if (e.Button == MouseButtons.Left)
            {
                #region Immediately change positions of items on the main form...                

                // The travel is InitialCursorPositionY minus the current Y: moving the cursor up
                // 20 pixels gives 20, so the destination list, both labels and the text box rise
                // 20, the destination list grows from 158 to 178 and the source list shrinks from
                // 166 to 146.
                this.DestinationFilesListView.Location = new System.Drawing.Point(DestinationFilesListView.Location.X, InitialDestinationListViewY - (InitialCursorPositionY - point.Y));
                this.DestinationFilesListView.Height = InitialDestinationListViewHeight + (InitialCursorPositionY - point.Y);
                this.DestinationFilesLabel.Location = new System.Drawing.Point(DestinationFilesLabel.Location.X, InitialDestinationFilesLabelY - (InitialCursorPositionY - point.Y));
                this.SourceFilesListView.Height = InitialSourceListViewHeight - (InitialCursorPositionY - point.Y);
                this.DestinationFolderLabel.Location = new System.Drawing.Point(DestinationFolderLabel.Location.X, InitialDestinationFolderLabelY - (InitialCursorPositionY - point.Y));
                this.DestinationPathTextBox.Location = new System.Drawing.Point(DestinationPathTextBox.Location.X, InitialDestinationPathTextBoxY - (InitialCursorPositionY - point.Y));
                // The destination folder button takes the text box's new Y, and the browse button
                // is aligned to the destination list's new top.
                this.DestinationFolderButton.Location = new System.Drawing.Point(DestinationFolderButton.Location.X, InitialDestinationPathTextBoxY - (InitialCursorPositionY - point.Y));
                this.WatchTextFilesButton.Location = new System.Drawing.Point(WatchTextFilesButton.Location.X, this.DestinationFilesListView.Location.Y);

                int MoveUpButtonY;
                int MoveDownButtonY;
                int RemoveButtonY;
                // The three source buttons are re-centred on the source list: move up goes to list
                // Y plus half its height minus 74, move down 50 below that and remove 110 below.
                // With the list at 135 and 146 high: 135 + 73 - 74 = 134, then 184 and 244.
                int YOffsetForButtons = 74;

                MoveUpButtonY = this.SourceFilesListView.Location.Y + (int)Math.Round(this.SourceFilesListView.Height * 0.5) - YOffsetForButtons;
                MoveDownButtonY = MoveUpButtonY + 50;
                RemoveButtonY = MoveUpButtonY + 110;

                this.MoveUpButton.Location = new System.Drawing.Point(MoveUpButton.Location.X, MoveUpButtonY);
                this.MoveDownButton.Location = new System.Drawing.Point(MoveDownButton.Location.X, MoveDownButtonY);
                this.RemoveButton.Location = new System.Drawing.Point(RemoveButton.Location.X, RemoveButtonY);
                #endregion
            }
        }
        #endregion
        #endregion
    }
}
