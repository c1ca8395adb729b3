/*
 * Startup checks. Building the main window (Program) without showing it must give it its title, an
 * icon, four small images in the source list, button images and the panel's hint text, and every
 * top-level control must lie inside the client area. The /? command must print the usage line of
 * the /convert form without adding anything to LogFileHandler.Errors.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDF2TextConverter.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowComesUpWithItsImagesAndControls()
        {
            using (Program Window = new Program())
            {
                ListView SourceList = (ListView)Window.Controls["SourceFilesListView"];

                Assert.Equal("Free PDF to Text Converter", Window.Text);
                Assert.NotNull(Window.Icon);
                Assert.Equal(4, SourceList.SmallImageList.Images.Count);
                Assert.NotNull(((Button)Window.Controls["MoveUpButton"]).Image);
                Assert.NotNull(((Button)Window.Controls["AddSourceFilesButton"]).Image);
                Assert.Equal("Select files or folder to start converting PDF file to text files...", Window.Controls["panelEx1"].Text);
                Assert.NotNull(Window.Controls["DestinationFilesListView"]);
                // The control's name is the failure message, so a control placed outside the
                // window is named in the report.
                Assert.All(Window.Controls.Cast<Control>(), c => Assert.True(Window.ClientRectangle.Contains(c.Bounds), c.Name));
            }
        }

        [Fact]
        public void HelpCommandPrintsTheHelp()
        {
            string Printed = TestFiles.CommandLine("/?");

            Assert.Contains("PDF2TextConverter.exe /convert SourceList /saveto DestinationFolder -AllToOne(optional)", Printed);
            Assert.Empty(LogFileHandler.Errors);
        }
    }
}
