// XLS Import's templates and import, Matrix Export's templates and export, and Getting started
// in each add-in.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using MM = Mindjet.MindManager.Interop;

namespace zalmeRa.Tests
{
    /// <summary>
    /// Tests the start dialogs of four add-ins against the in-memory host: the template lists of
    /// XLS Import and Matrix Export, the import of a two-sheet spreadsheet into a new map, what a
    /// broken spreadsheet leaves behind, an HTML export of a small map, and the Getting started
    /// button. Each test builds a host with one map through WithMap, finds the add-in's folder
    /// through InstallDir and reads private controls with Field. The import and export classes are
    /// created by name through Activator. Any message box they show is closed by MessageOf, which
    /// gives null when none appeared.
    /// </summary>
    public class ImportExportTests : AddInTest
    {
        /// <summary>
        /// An XML Spreadsheet workbook with two sheets, where only the first, "Tasks", is expected
        /// in the map: row one has three cells ("Plan", "Ann", 3) and row two has one ("Build"), so
        /// the second topic has no further cells for its notes.
        /// </summary>
        private const string Spreadsheet = "<?xml version='1.0'?><Workbook xmlns='urn:schemas-microsoft-com:office:spreadsheet' xmlns:ss='urn:schemas-microsoft-com:office:spreadsheet'>"
            + "<Worksheet ss:Name='Tasks'><Table>"
            + "<Row><Cell><Data ss:Type='String'>Plan</Data></Cell><Cell><Data ss:Type='String'>Ann</Data></Cell><Cell><Data ss:Type='Number'>3</Data></Cell></Row>"
            + "<Row><Cell><Data ss:Type='String'>Build</Data></Cell></Row>"
            + "</Table></Worksheet><Worksheet ss:Name='Other'><Table><Row><Cell><Data ss:Type='String'>Other</Data></Cell></Row></Table></Worksheet></Workbook>";

        /// <summary>
        /// The name is fixed inside the shared temp folder, so a second call with the same name
        /// overwrites the file; AddInTest turns off parallel test runs.
        /// </summary>
        private static string TempFile(string name, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>What Start import does once the file dialogs have given the template and the spreadsheet.</summary>
        private static string Import(string template, string spreadsheet, MM.Application application)
        {
            // The import class is found by name in frmStart's assembly, and its constructor runs
            // with the template, the spreadsheet, the host and the install folder; a null result
            // means no message box was shown.
            Type import = typeof(zalmeRa.XLSImport.frmStart).Assembly.GetType("zalmeRa.XLSImport.XLSimport");
            return MessageOf(() => Activator.CreateInstance(import, template, spreadsheet, application, InstallDir("cyteZa!XLS Import")));
        }

        private static string[] Items(Form start)
        {
            // Cast<string> throws if any item isn't a string, so this also checks the item type.
            return Field<ComboBox>(start, "comboTemplates").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void XLSImportListsItsTemplatesWithTheClassicOneChosen()
        {
            zalmeRa.XLSImport.frmStart start = new zalmeRa.XLSImport.frmStart(WithMap(""), InstallDir("cyteZa!XLS Import"));

            // Assert.Equal on sequences compares in order, so the classic template must come first
            // and the advanced entry last.
            Assert.Equal(new[] { "cell contents to topic notes (classic)", "Select an advanced template..." }, Items(start));
            Assert.Equal("cell contents to topic notes (classic)", Field<ComboBox>(start, "comboTemplates").SelectedItem);
        }

        [Fact]
        public void ImportTurnsTheFirstWorksheetIntoANewMapThroughEitherTemplate()
        {
            MM.Application application = WithMap("");
            string spreadsheet = TempFile("tasks.xml", Spreadsheet), installDir = InstallDir("cyteZa!XLS Import");

            // The classic template lives under "import templates", and the trial template sits in
            // the install folder itself (823).
            Assert.Null(Import(installDir + "\\import templates\\cell contents to topic notes (classic).xsl", spreadsheet, application));
            MM.Topic central = application.ActiveDocument.VisibleCentralTopic;
            Assert.Equal("Tasks", central.Text);
            Assert.Equal(new[] { "Plan", "Build" }, central.AllSubTopics.Cast<MM.Topic>().Select(topic => topic.Text));
            // The cells after the first are joined with "\n" into the notes: "Ann" and 3 give
            // "Ann\n3", and "Build" has no other cells, so it gives "".
            Assert.Equal(new[] { "Ann\n3", "" }, central.AllSubTopics.Cast<MM.Topic>().Select(topic => topic.Notes.Text));

            Assert.Null(Import(installDir + "\\cyteZa!XLS Import.xsl", spreadsheet, application));
            MM.Topic trialCentral = application.ActiveDocument.VisibleCentralTopic;
            // Each import makes a new active document, so the second central topic is a different
            // object from the first.
            Assert.NotSame(central, trialCentral);
            Assert.Equal(new[] { "Plan", "Build" }, trialCentral.AllSubTopics.Cast<MM.Topic>().Select(topic => topic.Text));
            Assert.Equal(new[] { "", "" }, trialCentral.AllSubTopics.Cast<MM.Topic>().Select(topic => topic.Notes.Text));
        }

        [Fact]
        public void ABrokenSpreadsheetGivesAMessageAndNoMap()
        {
            MM.Application application = WithMap("");
            MM.Document before = application.ActiveDocument;
            // The text is cut off after an open element, so it isn't well-formed XML.
            string broken = TempFile("broken.xml", "<Workbook><Worksheet>");

            string message = Import(InstallDir("cyteZa!XLS Import") + "\\cyteZa!XLS Import.xsl", broken, application);

            // Only the start of the message is checked, so any detail appended after it doesn't
            // matter.
            Assert.StartsWith("An error occured importing the converted file", message);
            // A failed import must neither add a document nor change the active one; the map from
            // WithMap stays the only one.
            Assert.Same(before, application.ActiveDocument);
            Assert.Single(application.AllDocuments.Cast<MM.Document>());
        }

        [Fact]
        public void MatrixExportListsItsTemplatesAndWritesTheMapAsHtmlThenOpensIt()
        {
            // Design has two subtopics and Build has none, which gives one full row and one row
            // with only a heading at 861.
            MM.Application application = WithMap("<ap:Topic><ap:Text PlainText='Design'/><ap:SubTopics><ap:Topic><ap:Text PlainText='Sketch'/></ap:Topic>"
                + "<ap:Topic><ap:Text PlainText='Review'/></ap:Topic></ap:SubTopics></ap:Topic><ap:Topic><ap:Text PlainText='Build'/></ap:Topic>");
            string installDir = InstallDir("cyteZa!Matrix Export"), output = Path.Combine(Path.GetTempPath(), "matrix.html");
            zalmeRa.MatrixExport.frmStart start = new zalmeRa.MatrixExport.frmStart(application, installDir);
            Assert.Equal(new[] { "based on map structure (classic)", "Select an advanced template..." }, Items(start));
            Assert.Equal("based on map structure (classic)", Field<ComboBox>(start, "comboTemplates").SelectedItem);

            // What Start export does once the save dialog has given the file. The HTML is then handed
            // to the shell to open, which Mono 6.8 can't do: it reports that in a message box.
            Type convert = typeof(zalmeRa.MatrixExport.frmStart).Assembly.GetType("zalmeRa.MatrixExport.MatrixConvert");
            // The returned message is ignored, because only the written file is checked.
            MessageOf(() => Activator.CreateInstance(convert, installDir + "\\export templates\\based on map structure (classic).xsl", output, application));

            // Removing every whitespace character makes the checks independent of indentation and
            // line breaks; it also turns the central topic "Project X" into "ProjectX".
            string html = string.Concat(File.ReadAllText(output).Where(c => !char.IsWhiteSpace(c)));
            Assert.Contains("<h1>ProjectX</h1>", html);
            // Each main topic becomes one table row, with the topic as th and one td per subtopic
            // in map order.
            Assert.Contains("<tr><th>Design</th><td>Sketch</td><td>Review</td></tr><tr><th>Build</th></tr>", html);
        }

        /// <summary>
        /// The arguments are the dialog's assembly-qualified type name, the registry subkey of its
        /// install folder, and the expected central topic of its guide map. The case of "import"
        /// and "export" in the last two guide texts differs from their keys, and Assert.Equal
        /// compares strings case-sensitively.
        /// </summary>
        [Theory]
        [InlineData("zalmeRa.TwoWayXLS.frmStart, zalmeRa.TwoWayXLS", "cyteZa!2Way XLS add-in", "cyteZa!2Way XLS add-in")]
        [InlineData("zalmeRa.VisualWebExport.frmStart, zalmeRa.VisualWebExport", "cyteZa!Visual Web Export", "cyteZa!Visual Web Export")]
        [InlineData("zalmeRa.XLSImport.frmStart, zalmeRa.XLSImport", "cyteZa!XLS Import", "cyteZa!XLS import")]
        [InlineData("zalmeRa.MatrixExport.frmStart, zalmeRa.MatrixExport", "cyteZa!Matrix Export", "cyteZa!Matrix export")]
        public void GettingStartedOpensTheGuideMapAndClosesTheDialog(string dialog, string key, string guide)
        {
            MM.Application application = WithMap("");
            // With true, Type.GetType throws when the type can't be loaded, so a wrong name fails
            // here and not with a null.
            Form start = (Form)Activator.CreateInstance(Type.GetType(dialog, true), application, InstallDir(key));

            Click(start, "btnGettingStarted");

            // The guide map must become the active document.
            Assert.Equal(guide, application.ActiveDocument.VisibleCentralTopic.Text);
            // Click has shown the form first, so a false Visible means the button itself closed or
            // hid the dialog.
            Assert.False(start.Visible);
        }
    }
}
