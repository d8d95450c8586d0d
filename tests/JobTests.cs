/*
 * Drives the main window through each task a user does with it, and checks the lists, the buttons,
 * the messages, the saved XML, the sheet's fields, the HTML pages and the PNG written for the
 * barcode. Each test runs its steps inside Driver.Run. Before the click that opens them, it queues
 * answers for the modal windows in the order they appear. Compose builds one setup that several
 * tests share, and Payload is the barcode payload that setup yields. Files go to a folder made for
 * each test instance and deleted in Dispose.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using HHP.DataCollection.EZConfig;
using Xunit;
using ZXing;

namespace EasyDLConfig.Tests
{
  /// <summary>One test for each job that the main window and its barcode sheet set out to do.</summary>
  public class JobTests : IDisposable
  {
    /// <summary>
    /// The separator as the list shows it, padding included. Items are found and compared by their
    /// full text, so the spaces must match.
    /// </summary>
    public const string Comma = "Comma                    ,";
    /// <summary>
    /// The one message that Load shows for each bad file in RuleTests, whichever part of the file
    /// is wrong.
    /// </summary>
    public const string Invalid = "Unable to load the file because it is either not a supported file type or the file has been corrupted.";
    /// <summary>
    /// The RawData that Compose's setup yields. The sheet footer shows it, and the saved PNG must
    /// decode back to it.
    /// </summary>
    const string Payload = "9902F00003[0/M/d0/f12/s0X2C/f14];DLYCRX50;DLY_XX09.";
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder under the temp
    /// path. Dispose removes the folder with all it holds.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose() {
      Directory.Delete(dir, true);
    }

    /// <summary>
    /// Builds First Name, the Comma separator and Last Name in that order, with a Tab delay of 250,
    /// which the form takes. The tests that write files or open the sheet start from this.
    /// </summary>
    static void Compose(Driver d) {
      d.Add("lstAvailableFields", "First Name");
      d.Add("lstMultiSeparators", Comma);
      d.Add("lstAvailableFields", "Last Name");
      d.SetDelay("Tab", "250");
    }

    [Fact]
    public void Start_ShowsTheListsWithTheirDefaults() {
      Driver.Run(d => {
        // On start the form fills the lists, chooses mm/dd/yyyy and puts the separator box on its
        // placeholder entry. The barcode button is off while nothing is composed.
        Assert.Equal(24, d.Get<ListBox>("lstAvailableFields").Items.Count);
        Assert.Equal(7, d.Get<ListBox>("lstMultiSeparators").Items.Count);
        Assert.Equal(8, d.Get<ListBox>("lstDateFormat").Items.Count);
        Assert.Equal("mm/dd/yyyy", d.Get<ListBox>("lstDateFormat").Text);
        Assert.Equal("-- Select One --", d.Get<ComboBox>("cmbDelaySeparators").Text);
        Assert.False(d.Get<Button>("cmdGenPDFPrgBarcode").Enabled);
      });
    }

    [Fact]
    public void OutputFormat_AddsBelowTheSelectionMovesAndRemoves() {
      Driver.Run(d => {
        // Each added item is selected. That is why Remove turns on here, and why the up and down
        // steps below act on the last item added.
        d.Add("lstAvailableFields", "First Name");
        Assert.True(d.Get<Button>("btnRemove").Enabled);
        d.Select("lstMultiSeparators", Comma);
        // A double-click on the separator list adds the item, as Add does.
        d.Raise("lstMultiSeparators", "OnDoubleClick");
        // With index 0 selected, Last Name goes in below it at index 1 and pushes the comma to the
        // end: First Name, Last Name, Comma.
        d.Get<ListBox>("lstDataFormat").SelectedIndex = 0;
        d.Add("lstAvailableFields", "Last Name");
        Assert.Equal(new[] { "First Name", "Last Name", Comma }, d.Format());
        Assert.True(d.Get<Button>("cmdUP").Enabled && d.Get<Button>("cmdDOWN").Enabled);

        // Last Name moves from index 1 to 0 and stays selected, so Up turns off at the top. The
        // two Downs take it from 0 to 2, where Down turns off.
        d.Click("cmdUP");
        Assert.Equal(new[] { "Last Name", "First Name", Comma }, d.Format());
        Assert.False(d.Get<Button>("cmdUP").Enabled);
        d.Click("cmdDOWN");
        d.Click("cmdDOWN");
        Assert.Equal(new[] { "First Name", Comma, "Last Name" }, d.Format());
        Assert.False(d.Get<Button>("cmdDOWN").Enabled);

        // Removing the last item selects the item now last, at index 1. Two more removes empty the
        // list, which turns off both Remove and the barcode button.
        d.Click("btnRemove");
        Assert.Equal(1, d.Get<ListBox>("lstDataFormat").SelectedIndex);
        d.Click("btnRemove");
        d.Click("btnRemove");
        Assert.Empty(d.Format());
        Assert.False(d.Get<Button>("btnRemove").Enabled || d.Get<Button>("cmdGenPDFPrgBarcode").Enabled);
      });
    }

    [Fact]
    public void Delays_ASeparatorEnablesTheDelayAndAValidDelayTheOutput() {
      Driver.Run(d => {
        Assert.False(d.Get<TextBox>("txtDelay").Enabled);
        // A separator and a valid delay are enough, with no field at all, to turn on generating,
        // saving and clearing, and they raise no message.
        d.SetDelay("Tab", "250");
        Assert.True(d.Get<TextBox>("txtDelay").Enabled);
        Assert.True(d.Get<Button>("cmdGenPDFPrgBarcode").Enabled && d.Get<Button>("btnSave").Enabled && d.Get<Button>("cmdClearAll").Enabled);
        Assert.Empty(d.Messages);
      });
      // Tab pressed in the separator box after a separator is picked there moves on to the delay.
      Driver.Run(d => {
        d.Select("cmbDelaySeparators", "Tab");
        // Driver.Raise finds OnKeyPress by the KeyPressEventArgs type. The key char here is a tab.
        Driver.Raise(d.Get<ComboBox>("cmbDelaySeparators"), "OnKeyPress", new KeyPressEventArgs('\t'));
        Assert.True(d.Get<TextBox>("txtDelay").Enabled);
      });
    }

    [Fact]
    public void ClearAll_AsksAndClearsOnYes() {
      Driver.Run(d => {
        Compose(d);
        // No answers the confirmation and keeps the three items. The Yes on the second try clears
        // the list and the delay, and puts the separator box back on index 0, its placeholder
        // entry.
        d.Answer(DialogResult.No);
        d.Click("cmdClearAll");
        Assert.Equal(3, d.Format().Length);
        d.Answer(DialogResult.Yes);
        d.Click("cmdClearAll");
        Assert.Equal(2, d.Messages.Count(m => m == "Are you sure you want to clear the selected configuration?"));
        Assert.Empty(d.Format());
        Assert.Equal("", d.Get<TextBox>("txtDelay").Text);
        Assert.Equal(0, d.Get<ComboBox>("cmbDelaySeparators").SelectedIndex);
      });
    }

    [Fact]
    public void GenerateBarcode_OpensTheSheetWithThePayload() {
      Driver.Run(d => {
        Compose(d);
        string header = null, footer = null;
        decimal factor = 0;
        // The sheet is modal, so its fields are read inside the action while it is open. Click
        // returns only after Driver closes the sheet, and the asserts then check the copied
        // values.
        d.Answer((Action<Form>)(sheet => {
          header = Driver.Get<TextBox>(sheet, "txtHeader").Text;
          footer = Driver.Get<TextBox>(sheet, "txtFooter").Text;
          factor = Driver.Get<NumericUpDown>(sheet, "udFactor").Value;
        }));
        d.Click("cmdGenPDFPrgBarcode");
        Assert.Equal("EasyDL Configuration Utility Barcode Sheet", header);
        Assert.Equal("Configuration: " + Payload, footer);
        Assert.Equal(1, factor);
        Assert.Empty(d.Messages);
      });
    }

    [Fact]
    public void SheetSave_WritesThePageAndAPngThatDecodesToThePayload() {
      string page = Path.Combine(dir, "Sheet.html");
      string failed = Path.Combine(dir, "Failed.html");
      Driver.Run(d => {
        Compose(d);
        // Answers are used in window order: the action takes the sheet, then the first save dialog
        // takes the page path and the second takes the failed one.
        d.Answer((Action<Form>)(sheet => {
          var save = Driver.Get<Button>(sheet, "btnSaveHTML");
          save.PerformClick();
          // A folder in the image's place makes the second save fail.
          Directory.CreateDirectory(Path.Combine(dir, "Failed_01.png"));
          save.PerformClick();
        }), page, failed);
        d.Click("cmdGenPDFPrgBarcode");
        // Only the second save shows a message. The first writes its page and image without one.
        Assert.Single(d.Messages);
      });
      // The failed save still closes its page, so what it wrote before the failure is on disk.
      Assert.StartsWith("<body>", File.ReadAllText(failed));
      // The image is named after the page with _01 added, for the one symbol that this short
      // payload fills. The page links the image by its full path.
      string png = Path.Combine(dir, "Sheet_01.png");
      Assert.Contains("<img id='imgobj1' src=\"" + png + "\">", File.ReadAllText(page));
      using (var bitmap = new Bitmap(png)) {
        // ZXing decodes the PNG back to the whole payload, so the symbol holds all of RawData.
        Assert.Equal(Payload, new BarcodeReader().Decode(bitmap).Text);
      }
    }

    [Fact]
    public void SheetPreviewAndPrint_ShowThePageAndEndInTheirMessageHere() {
      Driver.Run(d => {
        Compose(d);
        string html = null, image = null;
        d.Answer((Action<Form>)(sheet => {
          // Before any save, the sheet has already written its page and image to temp files held
          // in tmpCol. The image is the file ending in .0001.
          var files = Driver.Get<TempFileCollection>(sheet, "tmpCol").Cast<string>().ToList();
          html = File.ReadAllText(files.Single(f => f.EndsWith(".html")));
          image = files.Single(f => f.EndsWith(".0001"));
          Assert.True(File.Exists(image));
          // Preview and print each end in the same message, so two are expected.
          Driver.Get<Button>(sheet, "btnPreviewHTML").PerformClick();
          Driver.Get<Button>(sheet, "btnPrintHTML").PerformClick();
        }));
        d.Click("cmdGenPDFPrgBarcode");
        Assert.Contains("<CENTER>EasyDL Configuration Utility Barcode Sheet</CENTER>", html);
        Assert.Contains("<img id='imgobj1' src=\"" + image + "\">", html);
        Assert.Contains("<CENTER>Configuration: " + Payload + "</CENTER>", html);
        Assert.Equal(new[] { "Unable to perform the operation", "Unable to perform the operation" }, d.Messages);
      });
    }

    [Fact]
    public void SaveToFile_WritesTheSetupRefusesOtherNamesAndOffersToReplaceALoadedFile() {
      string file = Path.Combine(dir, "setup.xml");
      Driver.Run(d => {
        Compose(d);
        d.Select("lstDateFormat", "mmddyy");
        // A path that isn't .xml is turned down with a message, and nothing is written there, as
        // the check after Run confirms.
        d.Answer(Path.Combine(dir, "setup.txt"));
        d.Click("btnSave");
        Assert.Equal(new[] { "Unable to save file in the specified format." }, d.Messages);
        d.Answer(file);
        d.Click("btnSave");
        // The XML holds the delay as the separator's name with its value, the date format, and
        // each output item in list order. Separators are stored under their list text.
        var root = XDocument.Load(file).Root;
        Assert.Equal("ProgConfig", root.Name.LocalName);
        Assert.Equal("Tab", (string)root.Element("Delay").Attribute("name"));
        Assert.Equal("250", (string)root.Element("Delay").Attribute("value"));
        Assert.Equal("mmddyy", (string)root.Element("Format").Attribute("value"));
        Assert.Equal(new[] { "First Name", Comma, "Last Name" }, root.Element("SelectedFields").Elements("Field").Select(f => (string)f.Attribute("name")));

        // After the file is loaded back and the selected item removed, saving asks whether to
        // replace the loaded file. Only Yes is queued, so a save dialog would get Cancel. The file
        // now holding two fields shows that the save went to the loaded path.
        d.Answer(file);
        d.Click("btnLoad");
        d.Click("btnRemove");
        d.Answer(DialogResult.Yes);
        d.Click("btnSave");
        Assert.Equal("Do you want to replace the existing file?", d.Messages.Last());
        Assert.Equal(2, XDocument.Load(file).Root.Element("SelectedFields").Elements().Count());
      });
      Assert.False(File.Exists(Path.Combine(dir, "setup.txt")));
    }

    [Fact]
    public void LoadFromFile_RestoresFieldsDateFormatAndDelay() {
      string file = Path.Combine(dir, "setup.xml");
      // A hand-written setup: the Comma separator as the delay name with the top delay of 5000,
      // and Tab as a selected field beside City.
      File.WriteAllText(file, "<ProgConfig><Delay name=\"" + Comma + "\" value=\"5000\"/><Format value=\"yyyy/dd/mm\"/>"
        + "<SelectedFields><Field name=\"City\"/><Field name=\"Tab\"/></SelectedFields></ProgConfig>");
      Driver.Run(d => {
        d.Answer(file);
        d.Click("btnLoad");
        Assert.Empty(d.Messages);
        Assert.Equal(new[] { "City", "Tab" }, d.Format());
        Assert.Equal("yyyy/dd/mm", d.Get<ListBox>("lstDateFormat").Text);
        Assert.Equal(Comma, d.Get<ComboBox>("cmbDelaySeparators").Text);
        Assert.Equal("5000", d.Get<TextBox>("txtDelay").Text);
        // After a load, the status label names the loaded file.
        Assert.Equal("Loaded " + file, d.Get<Label>("lblStatus").Text);
      });
    }

    [Fact]
    public void Closing_WithFieldsAsksToSave() {
      string file = Path.Combine(dir, "setup.xml");
      Driver.Run(d => {
        // With one field in the list, closing asks to save. Yes answers that question, the path
        // answers the save dialog, and the file ends up holding City.
        d.Add("lstAvailableFields", "City");
        d.Answer(DialogResult.Yes, file);
        d.Main.Close();
        Assert.Equal(new[] { "Do you want to save the current configuration?" }, d.Messages);
      });
      Assert.Equal("City", (string)XDocument.Load(file).Root.Element("SelectedFields").Element("Field").Attribute("name"));
      // Closing leaves the delay box without checking it, so saving checks the delay itself.
      File.Delete(file);
      // A delay of 7 already shows the message once when SetDelay leaves the box, before any
      // answer is queued. On closing, the save refuses the delay again and writes no file.
      Driver.Run(d => {
        d.Add("lstAvailableFields", "City");
        d.SetDelay("Tab", "7");
        d.Answer(DialogResult.Yes, file);
        d.Main.Close();
        Assert.Equal("Delay should be a multiple of 5ms and not greater than 5000ms", d.Messages.Last());
      });
      Assert.False(File.Exists(file));
    }

    [Fact]
    public void HelpLink_LooksForTheDocumentAndThenForWord() {
      // The current folder is where the document is looked for. An empty test folder gives the
      // locate message, and the test's base folder gives the load message. The finally puts back
      // the folder the run started in.
      string here = Environment.CurrentDirectory;
      Driver.Run(d => {
        var link = d.Get<LinkLabel>("linkLabel1");
        try {
          Environment.CurrentDirectory = dir;
          Driver.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
          Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
          Driver.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        } finally {
          Environment.CurrentDirectory = here;
        }
        Assert.Equal(new[] {
          "Unable to locate EasyDL Configuration Utility Quick Start document. Re-installing the application may help.",
          "Unable to load EasyDL Configuration Utility Quick Start document. Re-installing the application may help." }, d.Messages);
      });
    }
  }
}
