/*
 * Drives the console mode of the converter. CommandLineParser inspects the arguments and takes one
 * of two paths. It either validates a "/convert List /saveto Folder" command and hands the list
 * file to CommandLineListConverter, or splits a free-form argument list into sources, per-source
 * passwords and destinations for CommandLineConverter. Both converters expand folders into their
 * top-level PDFs, drop duplicate paths with RemoveDuplicates and check that the destination can be
 * written. They then extract text through PDFMosaic.PDFDocument, either into one text file per PDF
 * or into one combined file. Each per-file success or failure is printed and added to
 * LogFileHandler's static Errors or Result list, which WriteToLog turns into a session log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;


namespace PDF2TextConverter
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own; the shared state is
    /// LogFileHandler's static lists.
    /// </summary>
    public class ConsoleMethods
    {
        /// <summary>
        /// SourceList and SourcePasswordList are parallel, so entry i of the passwords belongs to
        /// entry i of the sources and both must be the same length. DestList selects the mode. One
        /// existing folder gives one .txt per PDF, and one other path gives a single combined file.
        /// Otherwise there must be exactly one destination per expanded source file.
        /// </summary>
        public static void CommandLineConverter(List<string> SourceList, List<string> SourcePasswordList, List<string> DestList)
        {
            // Expanded, parallel lists: a folder source adds one entry per PDF found, each paired
            // with an empty password, so indexes stay aligned with SourceFilesPasswords.
            List<string> SourceFiles = new List<string>();
            List<string> SourceFilesPasswords = new List<string>();


            // At most one of these flags is set; when neither is set, control reaches the
            // one-destination-per-source branch.
            bool DirectoryDestination = false;
            bool FileDestination = false;



            // Recognition of names of input files
            for (int i = 0; i < SourceList.Count; i++)
            {
                // An existing file is taken as given, whatever its extension, together with the
                // password at the same index.
                if (File.Exists(SourceList[i]))
                {
                    SourceFiles.Add(SourceList[i]);
                    SourceFilesPasswords.Add(SourcePasswordList[i]);
                }
                else
                    // Recognition of names of folders and names of PDFs that folder contains
                    if (Directory.Exists(SourceList[i]))
                {
                    try
                    {
                        // Only PDFs directly inside the folder are taken; subfolders are not
                        // searched.
                        SourceFiles.AddRange(Directory.GetFiles(SourceList[i], "*.pdf", SearchOption.TopDirectoryOnly));

                        // Adds one empty password per PDF listed in the folder, keeping the two
                        // lists parallel, so folder PDFs are opened with an empty password.
                        for (int j = 0; j < Directory.GetFiles(SourceList[i], "*.pdf", SearchOption.TopDirectoryOnly).Length; j++)
                        {
                            SourceFilesPasswords.Add("");
                        }
                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Unable to read files from folder \"" + SourceList[i] + "\"");
                        LogFileHandler.Errors.Add("ERROR: Unable to read files from folder \"" + SourceList[i] + "\"");
                    }
                }
                else
                {
                    // A missing path is logged and skipped, and the loop continues with the
                    // remaining sources.
                    Console.WriteLine("ERROR: Cannot find file or folder \"" + SourceList[i] + "\"");
                    LogFileHandler.Errors.Add("ERROR: Cannot find file or folder \"" + SourceList[i] + "\"");
                }

            }

            // Destination is one file
            if (DestList.Count == 1 && SourceFiles.Count > 0)
            {
                // A single destination that already exists as a folder selects folder mode; any
                // other path, existing file or not, is treated as the combined output file.
                if (Directory.Exists(DestList[0]))
                {
                    DirectoryDestination = true;
                }
                else
                {
                    FileDestination = true;
                }
            }
            else
            {
                // There are no files to convert
                if (SourceFiles.Count == 0)
                {
                    Console.WriteLine("ERROR: There are no files to convert!");
                    LogFileHandler.Errors.Add("ERROR: There are no files to convert!");

                    Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                    // Nothing can be converted, so the log is written here and the method returns
                    // before any destination is touched.
                    LogFileHandler.WriteToLog();

                    return;
                }
            }



            // Destination is one folder
            if (DirectoryDestination == true)
            {
                // Check access to write in destination folder
                bool DestinationFolderAccess = Program.CheckDirectoryAccess(DestList[0]);

                // An unwritable folder aborts the run before any PDF is opened, and the log is
                // written on this exit path too.
                if (DestinationFolderAccess == false)
                {
                    String ErrorString = "ERROR: Cannot write to the directory: \"" + 
                        DestList[0] + "\".\nPlease choose another directory for converted files!";

                    Console.WriteLine(ErrorString);
                    LogFileHandler.Errors.Add("ERROR: Cannot write to the directory: " + DestList[0]);

                    LogFileHandler.Errors.Add("Conversion has been aborted! Files haven't been processed!");
                    LogFileHandler.WriteToLog();

                    return;

                }

                // Duplicates are removed after the checks, and the password list is trimmed in
                // step; for example, sources [a, b, a] with passwords [p1, p2, p3] become [a, b]
                // with [p1, p2].
                RemoveDuplicates(ref SourceFiles, SourceFilesPasswords);


                // The output path is the folder plus the PDF's base name with .txt; for example,
                // source C:\in\report.pdf and destination D:\out give D:\out\report.txt.
                string strPathDirectory = DestList[0] + Path.DirectorySeparatorChar;
                PDFMosaic.PDFDocument PDFDocument;
                FileInfo FileInfo;


                // Saving all PDFs into destination folder as multiple text-files
                for (int i = 0; i < SourceFiles.Count; i++)
                {
                    // A failure on one PDF, whether from a damaged file or a wrong password, is
                    // logged and the loop goes on with the next source.
                    try
                    {
                        PDFDocument = new PDFMosaic.PDFDocument(SourceFiles[i], SourceFilesPasswords[i]);
                        FileInfo = new FileInfo(SourceFiles[i]);
                        PDFDocument.SaveAsText(strPathDirectory + Path.GetFileNameWithoutExtension(FileInfo.FullName) + ".txt");

                        Console.WriteLine("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");
                        LogFileHandler.Result.Add("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");

                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                        LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                    }
                }
            }
            else
            {
                // Destination is one file
                if (FileDestination == true)
                {

                    // File checking - if specified file already exists - try to delete, if can't access - tries to write into this 
                    // file returns an error) - creation of new file
                    bool FilesAccessError = false;

                    // Probes each destination by creating it, writing one byte, closing it and
                    // deleting it. FileMode.Create truncates an existing file, so a destination
                    // that already exists is removed by the probe. A path that throws, or is
                    // absent afterwards, counts as an access error. In this branch DestList has
                    // exactly one entry.
                    foreach (string FileName in DestList)
                    {
                        bool FileAccessError = false;
                        try
                        {
                            using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                            {
                                fs.WriteByte(0xff);
                            }

                            // The file should exist right after being written; if it does not, the
                            // path is flagged as an access error.
                            if (File.Exists(FileName))
                            {
                                File.Delete(FileName);
                                FileAccessError = false;
                            }
                            else
                            {
                                FileAccessError = true;
                                FilesAccessError = true;
                            }
                        }
                        catch
                        {
                            FileAccessError = true;
                            FilesAccessError = true;
                        }

                        if (FileAccessError == true)
                        {
                            string ErrorString = "ERROR: Unable to create file: \"" + FileName + "\" Please choose another directory for this file!";

                            Console.WriteLine(ErrorString);
                            LogFileHandler.Errors.Add(ErrorString);
                        }
                    }


                    // Any flagged destination stops the run before a single PDF is read.
                    if (FilesAccessError == true)
                    {
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                        LogFileHandler.WriteToLog();

                        return;
                    }

                    RemoveDuplicates(ref SourceFiles, SourceFilesPasswords);

                    // One writer stays open across all sources, so the text of every PDF is
                    // appended in source order to the same file. A PDF that fails partway may
                    // already have written some of its pages.
                    StreamWriter sw = new StreamWriter(DestList[0]);


                    // Saving texts of all pages of all PDFs into one text file
                    for (int i = 0; i < SourceFiles.Count; i++)
                    {

                        try
                        {
                            PDFMosaic.PDFDocument PDFDocument = new PDFMosaic.PDFDocument(SourceFiles[i], SourceFilesPasswords[i]);

                            for (int j = 0; j < PDFDocument.Pages.Count; j++)
                            {
                                // Each page's text is followed by a line break; nothing marks
                                // where one PDF ends and the next begins.
                                sw.WriteLine(PDFDocument.Pages[j].GetText());
                            }
                            Console.WriteLine("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");
                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                        }

                    }

                    // Closing flushes the buffered text; it is reached even when every PDF failed,
                    // which leaves an empty output file.
                    sw.Close();

                }
                else
                {

                    // Number of source files doesn't meet the number of destination files
                    if (DestList.Count != SourceFiles.Count)
                    {
                        // Counts are compared before duplicates are removed, so every listed
                        // source, duplicates included, needs its own destination. This error is
                        // also reached with no destination at all, e.g. 2 sources and 0
                        // destinations.
                        Console.WriteLine("ERROR: The number of input files doesn't match with the number of output files");
                        LogFileHandler.Errors.Add("ERROR: The number of input files doesn't match with the number of output files");
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");

                        LogFileHandler.WriteToLog();

                        return;
                    }


                    bool FilesAccessError = false;

                    // Same create-write-delete probe as the single-file branch, here run on every
                    // destination path.
                    foreach (string FileName in DestList)
                    {
                        bool FileAccessError = false;
                        try
                        {
                            using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                            {
                                fs.WriteByte(0xff);
                            }

                            if (File.Exists(FileName))
                            {
                                File.Delete(FileName);
                                FileAccessError = false;
                            }
                            else
                            {
                                FileAccessError = true;
                                FilesAccessError = true;
                            }
                        }
                        catch
                        {
                            FileAccessError = true;
                            FilesAccessError = true;
                        }


                        if (FileAccessError == true)
                        {
                            string ErrorString = "ERROR: Unable to create file: \"" + FileName + "\". Please choose another directory for this file!";

                            Console.WriteLine(ErrorString);
                            LogFileHandler.Errors.Add(ErrorString);
                        }

                    }



                    if (FilesAccessError == true)
                    {
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                        LogFileHandler.WriteToLog();

                        return;
                    }

                    // DestList is trimmed together with the passwords, so SourceFiles[i] still
                    // maps to DestList[i]; for example, sources [a, b, a] with destinations [x, y,
                    // z] keep [a, b] with [x, y].
                    RemoveDuplicates(ref SourceFiles, SourceFilesPasswords, DestList);


                    // Conversion of separate PDFs into separate text-files
                    for (int i = 0; i < SourceFiles.Count; i++)
                    {

                        try
                        {
                            PDFMosaic.PDFDocument PDFDocument = new PDFMosaic.PDFDocument(SourceFiles[i], SourceFilesPasswords[i]);

                            // Unlike folder mode, the destination path is used exactly as given,
                            // with no .txt added.
                            PDFDocument.SaveAsText(DestList[i]);

                            Console.WriteLine("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + SourceFiles[i] + "\" has been successfully extracted...");
                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + SourceFiles[i] + "\". File may be corrupted or the password is wrong!");
                        }

                    }

                }

            }


            // Printed even when individual PDFs failed; those failures show only as ERROR lines
            // and in the log.
            Console.WriteLine("Text extraction has been completed!");

            LogFileHandler.WriteToLog();


        }

        /// <summary>
        /// Used by the /convert form; each line of SourceListFile names a PDF or a folder. Output
        /// is one .txt per PDF in DestinationFolderName or, with AllToOne, one timestamped combined
        /// file there. No passwords are passed on this path. If the list file is missing, nothing
        /// is gathered and no error is added here; CommandLineParser checks its existence before
        /// calling.
        /// </summary>
        public static void CommandLineListConverter(string SourceListFile, string DestinationFolderName, bool AllToOne)
        {
            List<string> SourceFiles = new List<string>();

            // Recognition of names of input files
            if (File.Exists(SourceListFile))
            {
                using (StreamReader st = new StreamReader(SourceListFile))
                {
                    string line;

                    // Cycle through lines of source list file
                    while ((line = st.ReadLine()) != null)
                    {

                        // Each line is tested as a path exactly as read from the list file.
                        if (File.Exists(line))
                        {
                            // Recognition of PDF-files in source list file
                            SourceFiles.Add(line);
                        }
                        else
                        {
                            // Recognition of folders with PDF-files in source list file
                            if (Directory.Exists(line))
                            {
                                try
                                {
                                    SourceFiles.AddRange(Directory.GetFiles(line, "*.pdf", SearchOption.TopDirectoryOnly));
                                }
                                catch
                                {
                                    Console.WriteLine("ERROR: Unable to read files from folder \"" + line + "\"");
                                    LogFileHandler.Errors.Add("ERROR: Unable to read files from folder \"" + line + "\"");
                                }

                            }
                            else
                            {
                                Console.WriteLine("ERROR: Cannot find file or folder \"" + line + "\"");
                                LogFileHandler.Errors.Add("ERROR: Cannot find file or folder \"" + line + "\"");
                            }

                        }

                    }
                }
            }

            // Check access to write in destination folder
            bool DestinationFolderAccess = Program.CheckDirectoryAccess(DestinationFolderName);

            // On failure the errors are only recorded here; the log is written afterwards by
            // CommandLineParser, because Errors is then not empty.
            if (DestinationFolderAccess == false)
            {
                String ErrorString = "ERROR: Cannot write to the directory: \"" + DestinationFolderName + 
                    "\" Please choose another directory for converted files!";

                Console.WriteLine(ErrorString);
                LogFileHandler.Errors.Add("ERROR: Cannot write to the directory: " + DestinationFolderName);
                LogFileHandler.Errors.Add("Conversion has been aborted! Files haven't been processed!");
            }
            else
            {

                // There are no parallel lists on this path, so only the source paths are
                // de-duplicated.
                RemoveDuplicates(ref SourceFiles);

                string strPathDirectory = DestinationFolderName + Path.DirectorySeparatorChar;


                if (AllToOne == false)
                {
                    // Converting all PDFs into separate text files
                    foreach (string FileName in SourceFiles)
                    {
                        try
                        {
                            // Opened without a password, so a PDF that cannot be opened that way
                            // ends in the catch below.
                            PDFMosaic.PDFDocument PDFDocument = new PDFMosaic.PDFDocument(FileName);
                            FileInfo FileInfo = new FileInfo(FileName);
                            PDFDocument.SaveAsText(strPathDirectory + Path.GetFileNameWithoutExtension(FileInfo.FullName) + ".txt");

                            Console.WriteLine("Text from \"" + FileName + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + FileName + "\" has been successfully extracted...");

                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                        }


                    }
                }
                else
                {
                    // Converting all PDFs into one text file

                    //Formation of string for file, that will contain extracted text
                    DateTime Now = DateTime.Now;
                    // Stamp of year, two-digit month and day, an underscore, then two-digit hour,
                    // minute and second, so runs in different seconds get different output names.
                    string SessionName = Now.Year.ToString() + Now.Month.ToString("D2") + Now.Day.ToString("D2") + "_" +
                                    Now.Hour.ToString("D2") + Now.Minute.ToString("D2") + Now.Second.ToString("D2");

                    // The combined file is created in the destination folder before any PDF is
                    // read, so it exists even when no source could be converted.
                    StreamWriter sw = new StreamWriter(strPathDirectory + "Extracted text (" + SessionName + ").txt");

                    foreach (string FileName in SourceFiles)
                    {
                        try
                        {
                            PDFMosaic.PDFDocument PDFDocument = new PDFMosaic.PDFDocument(FileName);

                            for (int j = 0; j < PDFDocument.Pages.Count; j++)
                            {
                                sw.WriteLine(PDFDocument.Pages[j].GetText());
                            }
                            Console.WriteLine("Text from \"" + FileName + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + FileName + "\" has been successfully extracted...");
                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                        }
                    }

                    // Flushes and releases the combined file before the completion message and the
                    // log.
                    sw.Close();
                }

                Console.WriteLine("Text extraction has been completed!");

                LogFileHandler.WriteToLog();
            }

        }


        //Removing of duplicate strings from source list
        //(and of the entries at the same places in the lists that go with it: passwords, output files)
        public static void RemoveDuplicates(ref List<string> SourceList, params List<string>[] ItemLists)
        {
            // Walks backwards from the end down to index 1, so removing entry i from the parallel
            // lists never shifts an index still to be visited. SourceList itself is not changed in
            // this loop, so IndexOf keeps finding the first occurrence, and entry i is a duplicate
            // when that occurrence lies earlier. Matching is by exact, case-sensitive string
            // equality. Every list in ItemLists must be at least as long as SourceList.
            for (int i = SourceList.Count - 1; i > 0; i--)
                if (SourceList.IndexOf(SourceList[i]) < i)
                    foreach (List<string> ItemList in ItemLists) ItemList.RemoveAt(i);

            // Distinct yields each path once. The result is assigned through ref, so the caller's
            // variable now refers to the new list, while the old list object is emptied by Clear.
            List<string> TempList = SourceList.Distinct().ToList();
            SourceList.Clear();
            SourceList = TempList;
        }

        //Clearing of one console line by its ID
        public static void ClearConsoleLine(int NumberOfLine)
        {
            // Writing a full BufferWidth of spaces carries the cursor past the end of the row, so
            // both cursor positions are reset afterwards to leave it at the start of the cleared
            // row.
            Console.CursorTop = NumberOfLine;
            Console.CursorLeft = 0;
            for (int i = 0; i < Console.BufferWidth; i++) Console.Write(" ");
            Console.CursorLeft = 0;
            Console.CursorTop = NumberOfLine;
        }

        //Clearing a specified number of lines before last written one
        public static void ClearConsole(int NumberOfLines, int InitialCursorTop)
        {
            // Blanks the current row with one space fewer than the buffer width, which keeps the
            // cursor on that row. It then clears the NumberOfLines - 1 rows above InitialCursorTop
            // and moves up one more row. For example, NumberOfLines 3 and InitialCursorTop 10
            // clear the current row and rows 9 and 8, leaving the cursor at row 7.
            Console.CursorLeft = 0;
            for (int i = 0; i < Console.BufferWidth - 1; i++) Console.Write(" ");
            Console.CursorLeft = 0;
            for (int i = 1; i < NumberOfLines; i++)
            {
                ClearConsoleLine(InitialCursorTop - i);
            }
            Console.CursorTop--;
        }

        // Parser of command line commands
        public static void CommandLineParser(string[] args)
        {
            // args must hold at least one argument, and the first must be non-empty. A leading '/'
            // selects the /convert or /? form; anything else selects the free-form source list
            // with /to.
            if (args[0][0] == '/')
            {
                #region Command line converter
                // Recognition of main command line commands and correct using of parameters
                bool AllToOne = false;

                Console.WriteLine();

                // Accepted counts in this branch are 1 (help) and 4 or 5 (/convert List /saveto
                // Folder [-AllToOne]); 2 or 3 fail here and more than 5 fail below.
                if (args.Length < 4 && args.Length != 1)
                {
                    //If not all the commands are accounted, it's a syntax error
                    LogFileHandler.Errors.Add("ERROR: You haven't specified some commands and/or parameters that are necessary.");
                    Console.WriteLine("ERROR: Invalid format of commands written in command line.");
                }
                else
                {
                    if (args.Length == 1 && args[0] == "/?")
                    {
                        GetHelpConsole();
                    }
                    else
                    {
                        if (args.Length == 1 && args[0] != "/?")
                        {
                            LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[0]);
                            Console.WriteLine("ERROR: Invalid command: " + args[0]);
                        }
                    }
                }

                if (args.Length > 5)
                {
                    LogFileHandler.Errors.Add("ERROR: Invalid format of commands written in command line.");
                    Console.WriteLine("ERROR: Invalid format of commands written in command line.");
                }


                // All checks run, so every problem in the command is reported at once; command and
                // switch names are compared case-insensitively.
                if (args.Length >= 4 && args.Length < 6)
                {
                    //Checking commands
                    if (args[0].ToLower() != "/convert" && args[0].ToLower() != "/?")
                    {
                        LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[0]);
                        Console.WriteLine("ERROR: Invalid command: " + args[0]);
                    }

                    if (!File.Exists(args[1]))
                    {
                        LogFileHandler.Errors.Add("ERROR: The file \"" + args[1] + "\" doesn't exist.");
                        Console.WriteLine("ERROR: The file \"" + args[1] + "\" doesn't exist.");
                    }

                    if (!Directory.Exists(args[3]))
                    {
                        LogFileHandler.Errors.Add("ERROR: The directory \"" + args[3] + "\" doesn't exist.");
                        Console.WriteLine("ERROR: The directory \"" + args[3] + "\" doesn't exist.");
                    }

                    if (args[2].ToLower() != "/saveto")
                    {
                        LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[2]);
                        Console.WriteLine("ERROR: Invalid command: " + args[2]);
                    }


                    if (args.Length == 5)
                    {
                        // Only -AllToOne, in any letter case, is allowed as the fifth argument.
                        if (args[4].ToLower() == "-alltoone")
                        {
                            AllToOne = true;
                        }
                        else
                        {
                            LogFileHandler.Errors.Add("ERROR: Invalid parameter: " + args[4]);
                            Console.WriteLine("ERROR: Invalid parameter: " + args[4]);
                        }
                    }

                }

                // Errors is the shared static list, so entries added anywhere earlier in the
                // process also count here and block the conversion below.
                if (LogFileHandler.Errors.Count != 0)
                {
                    Console.WriteLine("Please, use \"/?\" command to get help.");

                    LogFileHandler.WriteToLog();
                }

                // Requiring more than one argument excludes the lone /? help call, which leaves
                // Errors empty but must not start a conversion.
                if (LogFileHandler.Errors.Count == 0 && args.Length > 1)
                {
                    Console.WriteLine("Progress: ");

                    CommandLineListConverter(args[1], args[3], AllToOne);

                }

                #endregion
            }
            else
            {
                #region Command line converter with file and/or folder list
                // Recognition of main command line commands and correct using of parameters
                int SourceFileIterator = 0; // SourceFileIterator - to know where source files begin and end
                // TargetGot turns true at the first "/to". Tokens before it are sources or
                // passwords, and tokens after it are destinations. Trace: a.pdf -password:x docs
                // /to out gives sources [a.pdf, docs], passwords [x, ""] and destinations [out].
                bool TargetGot = false;


                List<string> SourceFiles = new List<string>();
                List<string> SourceFilesPasswords = new List<string>();
                List<string> Destination = new List<string>();


                string strCommand;

                for (int i = 0; i < args.Length; i++)
                {
                    bool IsPasswordParameter = false;

                    strCommand = args[i];

                    // Checked before the /to test, so the first /to is not stored as a
                    // destination, but any later /to is.
                    if (TargetGot == true)
                    {
                        Destination.Add(strCommand);
                    }

                    if (strCommand.ToLower() == "/to") TargetGot = true;

                    // The first token always becomes a source, even one starting with -password:,
                    // because the password handling below applies only from index 1.
                    if (i == 0 && TargetGot == false)
                    {
                        SourceFiles.Add(strCommand);
                        SourceFilesPasswords.Add("");
                        SourceFileIterator++;
                    }

                    // Length must exceed 10, so -password: with nothing after it is not a password
                    // and becomes a source path; the prefix is matched case-insensitively.
                    if (strCommand.Length > 10)
                    {
                        if (strCommand.Substring(0, 10).ToLower() == "-password:")
                        {
                            IsPasswordParameter = true;
                        }
                    }

                    if (i > 0 & TargetGot == false)
                    {
                        if (IsPasswordParameter == true)
                        {
                            // Attaches to the most recent source; a second password for the same
                            // source replaces the first.
                            SourceFilesPasswords[SourceFileIterator - 1] = strCommand.Substring(10);
                        }
                        else
                        {
                            SourceFiles.Add(strCommand);
                            SourceFilesPasswords.Add("");
                            SourceFileIterator++;
                        }

                    }

                }


                Console.WriteLine("\nProgress: ");

                // CommandLineConverter writes the log itself on every one of its exit paths.
                CommandLineConverter(SourceFiles, SourceFilesPasswords, Destination);
                #endregion
            }

            // Reached after either branch; errors collected anywhere, including during a finished
            // conversion, trigger the help hint and another WriteToLog call.
            if (LogFileHandler.Errors.Count != 0)
            {
                Console.WriteLine("Please, use \"/?\" command to get help.");

                LogFileHandler.WriteToLog();
            }

         }

        //Getting of command-line interface
        public static void GetHelpConsole()
        {
            // Prints the usage text for the /convert ... /saveto form; CommandLineParser calls it
            // for a lone /? argument.
            Console.WriteLine(@"The correct format of command line commands is:
...\PDF2TextConverter.exe /convert SourceList /saveto DestinationFolder -AllToOne(optional)

where
SourceList - name of existing file with PDF file names and/or paths to folders containing PDFs.               
Example of SourceList: ""D:\Example folder\example list file.txt"". 

Note: 
In SourceList file each line may contain name of PDF file to convert (e.g. D:\folder\file.pdf) or
path to folder that contains PDF files for conversion (e.g. D:\folder1\folder2).

DestinationFolder - path to folder for saving converted files
Example of DestinationFolder: ""D:\Example folder"".

Note: You should enclose SourceList and DestinationFolder parameters into double quotes.

-AllToOne parameter is optional. With this parameter text from all PDF files will be extracted into one file.");

         }
    }
}
