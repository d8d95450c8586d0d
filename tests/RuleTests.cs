/*
 * Checks the rules the main window keeps: which delays it takes, which setup files it refuses and
 * what it clears when it refuses one, and what payload it builds when only the fields or only the
 * delay are set. Each case runs in its own Driver.Run. A temp file for each test instance holds
 * the XML to load.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HHP.DataCollection.EZConfig;
using Xunit;

namespace EasyDLConfig.Tests
{
  /// <summary>The rules and error paths that the jobs rest on.</summary>
  public class RuleTests : IDisposable
  {
    /// <summary>
    /// Each test instance gets a new empty file in the temp folder, and Dispose deletes it.
    /// </summary>
    readonly string file = Path.GetTempFileName();

    public void Dispose() {
      File.Delete(file);
    }

    [Theory]
    [InlineData("0", false)]
    [InlineData("7", false)]
    [InlineData("5005", false)]
    [InlineData("5", true)]
    [InlineData("5000", true)]
    public void Delay_MustBeAPositiveMultipleOfFiveUpTo5000(string delay, bool taken) {
      Driver.Run(d => {
        d.SetDelay("Tab", delay);
        // 0, 7 and 5005 each show the message once when the box is left. 5 and 5000 show none.
        Assert.Equal(taken ? new string[0] : new[] { "Delay should be a multiple of 5ms and not greater than 5000ms" }, d.Messages);
      });
    }

    /// <summary>
    /// Each case has one bad part: the field Nickname, a delay of 7, the format dd.mm.yyyy, a root
    /// named Config, or Item in place of Field.
    /// </summary>
    [Theory]
    [InlineData("<ProgConfig><Format value='mm/dd/yyyy'/><SelectedFields><Field name='Nickname'/></SelectedFields></ProgConfig>")]
    [InlineData("<ProgConfig><Delay name='Tab' value='7'/></ProgConfig>")]
    [InlineData("<ProgConfig><Format value='dd.mm.yyyy'/><SelectedFields><Field name='City'/></SelectedFields></ProgConfig>")]
    [InlineData("<Config><Format value='mm/dd/yyyy'/></Config>")]
    [InlineData("<ProgConfig><Format value='mm/dd/yyyy'/><SelectedFields><Item name='City'/></SelectedFields></ProgConfig>")]
    public void Load_RefusesABadFileAndLeavesTheFormCleared(string xml) {
      File.WriteAllText(file, xml);
      Driver.Run(d => {
        // The form is composed first, so the asserts show that a refused load clears the form and
        // hides the status label rather than keeping the old setup.
        d.Add("lstAvailableFields", "Gender");
        d.SetDelay("Tab", "250");
        d.Answer(file);
        d.Click("btnLoad");
        Assert.Equal(new[] { JobTests.Invalid }, d.Messages);
        Assert.Empty(d.Format());
        Assert.Equal("", d.Get<TextBox>("txtDelay").Text);
        Assert.Equal(0, d.Get<ComboBox>("cmbDelaySeparators").SelectedIndex);
        Assert.False(d.Get<Label>("lblStatus").Visible);
      });
    }

    [Theory]
    [InlineData("City", "", "9902F00003[0/M/d0/f74].")]
    [InlineData(null, "250", "DLYCRX50;DLY_XX09.")]
    public void Payload_HasTheFieldPartOrTheDelayPartAlone(string field, string delay, string payload) {
      Driver.Run(d => {
        if (field != null) {
          d.Add("lstAvailableFields", field);
        }
        d.SetDelay("Tab", delay);
        // UpdateBarcode is called directly to build RawData. An empty delay gives the field part
        // alone, and no field gives the delay part alone.
        d.Main.UpdateBarcode();
        Assert.Equal(payload, d.Get<EZConfigControl>("ezc").RawData);
      });
    }
  }
}
