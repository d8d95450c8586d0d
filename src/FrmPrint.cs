/*
 * Builds an HTML sheet of every barcode held by an EZConfigControl, shows it in an embedded
 * browser, and lets the user preview, print or save it. UpdateHTML does the work: called without a
 * path, it writes the page and one PNG per barcode as temporary files and navigates the browser to
 * them; given a path, it writes the page and PNGs beside that file instead. Loading the form,
 * closing it, and changing the scaling factor, header or footer all rebuild the temporary page
 * through RefreshBarcode. Temporary files live in one TempFileCollection that is emptied before
 * each rebuild and when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using HHP.DataCollection.EZConfig;
using Microsoft.Win32;

namespace EasyDLConfig
{
  public class FrmPrint : System.Windows.Forms.Form
  {
    #region Declarations
    private System.Windows.Forms.Label lblHeader;
    private System.Windows.Forms.TextBox txtHeader;
    private System.Windows.Forms.Label lblFooter;
    private System.Windows.Forms.TextBox txtFooter;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.GroupBox grpHTMLOptions;
    private System.Windows.Forms.Label lblFactor;
    private System.Windows.Forms.NumericUpDown udFactor;
    private System.Windows.Forms.Button btnPrintHTML;
    private System.Windows.Forms.Button btnPreviewHTML;
    private System.Windows.Forms.WebBrowser axBrowser;
    private System.Windows.Forms.Button btnSaveHTML;

    private EZConfigControl ezc;
    /// <summary>
    /// Owns every temporary HTML and PNG file; files are added with keepFile false, so Delete
    /// removes all of them.
    /// </summary>
    private TempFileCollection tmpCol;
      private const int MIN_BARCODE_SIZE = 50;
      private string defaultFileName;
      private int lastFormWidth;
      private int lastFormHeight;
    private int initialFormHeight;
    private int initialFormWidth;
    private System.ComponentModel.IContainer components;
    #endregion

    #region initialization
    /// <summary>
    /// Records the designed size as the minimum size. FixedDialog is set after InitializeComponent,
    /// so it replaces the FixedSingle border chosen there. The wait cursor set first is reset at
    /// the end of a successful load.
    /// </summary>
    public FrmPrint(EZConfigControl ezc, string defaultFileName)
    {
      Cursor.Current = Cursors.WaitCursor;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      StartPosition = FormStartPosition.CenterScreen;
      this.ezc = ezc;
      this.defaultFileName = defaultFileName;
      //Keeps track of the temporary HTML and image files
      tmpCol = new TempFileCollection();
      lastFormWidth = this.Width;
      lastFormHeight = this.Height;
      initialFormWidth = this.Width;
      initialFormHeight = this.Height;
      this.MinimumSize = new Size(initialFormWidth, initialFormHeight);
      FormBorderStyle = FormBorderStyle.FixedDialog;

    }

    protected override void OnKeyPress(KeyPressEventArgs e) {
      // With KeyPreview on, marking Enter and Escape as handled keeps the focused control from
      // acting on them. The base call still raises KeyPress, so FrmPrint_KeyPress can close the
      // form on Escape.
      if ((e.KeyChar == (char)Keys.Enter) || (e.KeyChar == (char)Keys.Escape)) {
	e.Handled = true;
      }
      base.OnKeyPress(e);
    }
    #endregion initialization

    #region Destructor
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
	if (components != null) {
	  components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion Destructor

    private void FrmPrint_Load(object sender, EventArgs e) {
      try {
	//Load help messages
	ToolTip tt = new ToolTip();
	tt.AutoPopDelay = 10000;//10 seconds
	tt.InitialDelay = 1000;//1 second
	tt.ReshowDelay = 500;//1/2 second
	tt.ShowAlways = true;
	tt.SetToolTip(udFactor, "Factor used to reduce the size of the bar codes displayed on the web page");

	//Initialize the form
	InitializeUI();

	//Load the barcode
	RefreshBarcode();

	Cursor.Current = Cursors.Default;
      }
      catch (Exception ex) {
	MessageBox.Show(ex.Message, Constants.APP_TITLE);
      }
    }

    private void FrmPrint_Closed(object sender, System.EventArgs e) {
      //Remove the temporary file that might have been created
      tmpCol.Delete();
    }

    #region  Web Form Designer generated code 
    /// <summary>
    /// Setting udFactor from its designer value of 2 to 1 raises ValueChanged, so the page is
    /// already built once here before FrmPrint_Load calls RefreshBarcode.
    /// </summary>
    private void InitializeUI() {
      //Initialize the form according to the EZConfig object
      txtHeader.Text = "EasyDL Configuration Utility Barcode Sheet";
      txtFooter.Text = "Configuration: " + ezc.Tag;
      udFactor.Value = 1;
    }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasyDLConfig.FrmPrint));
            this.grpHTMLOptions = new System.Windows.Forms.GroupBox();
            this.btnPreviewHTML = new System.Windows.Forms.Button();
            this.udFactor = new System.Windows.Forms.NumericUpDown();
            this.btnPrintHTML = new System.Windows.Forms.Button();
            this.lblFactor = new System.Windows.Forms.Label();
            this.txtFooter = new System.Windows.Forms.TextBox();
            this.txtHeader = new System.Windows.Forms.TextBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblFooter = new System.Windows.Forms.Label();
            this.btnSaveHTML = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.axBrowser = new System.Windows.Forms.WebBrowser();
            this.grpHTMLOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // grpHTMLOptions
            // 
            this.grpHTMLOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpHTMLOptions.Controls.Add(this.btnPreviewHTML);
            this.grpHTMLOptions.Controls.Add(this.udFactor);
            this.grpHTMLOptions.Controls.Add(this.btnPrintHTML);
            this.grpHTMLOptions.Controls.Add(this.lblFactor);
            this.grpHTMLOptions.Controls.Add(this.txtFooter);
            this.grpHTMLOptions.Controls.Add(this.txtHeader);
            this.grpHTMLOptions.Controls.Add(this.lblHeader);
            this.grpHTMLOptions.Controls.Add(this.lblFooter);
            this.grpHTMLOptions.Controls.Add(this.btnSaveHTML);
            this.grpHTMLOptions.Location = new System.Drawing.Point(4, 372);
            this.grpHTMLOptions.Name = "grpHTMLOptions";
            this.grpHTMLOptions.Size = new System.Drawing.Size(636, 99);
            this.grpHTMLOptions.TabIndex = 11;
            this.grpHTMLOptions.TabStop = false;
            // 
            // btnPreviewHTML
            // 
            this.btnPreviewHTML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreviewHTML.Location = new System.Drawing.Point(503, 43);
            this.btnPreviewHTML.Name = "btnPreviewHTML";
            this.btnPreviewHTML.Size = new System.Drawing.Size(127, 24);
            this.btnPreviewHTML.TabIndex = 16;
            this.btnPreviewHTML.Text = "Preview...";
            this.btnPreviewHTML.Click += new System.EventHandler(this.btnPreviewHTML_Click);
            // 
            // udFactor
            // 
            this.udFactor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.udFactor.Location = new System.Drawing.Point(136, 75);
            this.udFactor.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udFactor.Name = "udFactor";
            this.udFactor.Size = new System.Drawing.Size(41, 20);
            this.udFactor.TabIndex = 15;
            this.udFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.udFactor.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.udFactor.ValueChanged += new System.EventHandler(this.udFactor_ValueChanged);
            // 
            // btnPrintHTML
            // 
            this.btnPrintHTML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintHTML.Location = new System.Drawing.Point(503, 73);
            this.btnPrintHTML.Name = "btnPrintHTML";
            this.btnPrintHTML.Size = new System.Drawing.Size(127, 24);
            this.btnPrintHTML.TabIndex = 13;
            this.btnPrintHTML.Text = "Print...";
            this.btnPrintHTML.Click += new System.EventHandler(this.btnPrintHTML_Click);
            // 
            // lblFactor
            // 
            this.lblFactor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFactor.Location = new System.Drawing.Point(6, 79);
            this.lblFactor.Name = "lblFactor";
            this.lblFactor.Size = new System.Drawing.Size(124, 16);
            this.lblFactor.TabIndex = 11;
            this.lblFactor.Text = "Barcode scaling factor:";
            // 
            // txtFooter
            // 
            this.txtFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFooter.Location = new System.Drawing.Point(53, 49);
            this.txtFooter.Name = "txtFooter";
            this.txtFooter.Size = new System.Drawing.Size(384, 20);
            this.txtFooter.TabIndex = 5;
            this.txtFooter.Text = "Honeywell International Inc.";
            this.txtFooter.Validating += new System.ComponentModel.CancelEventHandler(this.txtFooter_Validating);
            // 
            // txtHeader
            // 
            this.txtHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtHeader.Location = new System.Drawing.Point(53, 14);
            this.txtHeader.Name = "txtHeader";
            this.txtHeader.Size = new System.Drawing.Size(384, 20);
            this.txtHeader.TabIndex = 5;
            this.txtHeader.Text = "EasyDL Configuration Utility Barcode Sheet";
            this.txtHeader.Validating += new System.ComponentModel.CancelEventHandler(this.txtHeader_Validating);
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(6, 16);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(47, 17);
            this.lblHeader.TabIndex = 4;
            this.lblHeader.Text = "Header:";
            // 
            // lblFooter
            // 
            this.lblFooter.Location = new System.Drawing.Point(6, 51);
            this.lblFooter.Name = "lblFooter";
            this.lblFooter.Size = new System.Drawing.Size(41, 17);
            this.lblFooter.TabIndex = 4;
            this.lblFooter.Text = "Footer:";
            // 
            // btnSaveHTML
            // 
            this.btnSaveHTML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveHTML.Location = new System.Drawing.Point(503, 12);
            this.btnSaveHTML.Name = "btnSaveHTML";
            this.btnSaveHTML.Size = new System.Drawing.Size(127, 24);
            this.btnSaveHTML.TabIndex = 13;
            this.btnSaveHTML.Text = "Save...";
            this.btnSaveHTML.Click += new System.EventHandler(this.btnSaveHTML_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // axBrowser
            // 
            this.axBrowser.AllowWebBrowserDrop = false;
            this.axBrowser.Location = new System.Drawing.Point(6, 7);
            this.axBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.axBrowser.Name = "axBrowser";
            this.axBrowser.Size = new System.Drawing.Size(636, 364);
            this.axBrowser.TabIndex = 27;
            // 
            // FrmPrint
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(652, 480);
            this.Controls.Add(this.axBrowser);
            this.Controls.Add(this.grpHTMLOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmPrint";
            this.ShowInTaskbar = false;
            this.Text = "EasyDL Configuration Utility  Version: 2.0.6";
            this.Load += new System.EventHandler(this.FrmPrint_Load);
            this.SizeChanged += new System.EventHandler(this.FrmPrint_SizeChanged);
            this.Closed += new System.EventHandler(this.FrmPrint_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPrint_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmPrint_KeyPress);
            this.grpHTMLOptions.ResumeLayout(false);
            this.grpHTMLOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFactor)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion

    #region Event Handler
    private void FrmPrint_SizeChanged(object sender, System.EventArgs e) {
    }

    private void UpdateDisplayInfo() {
    }

    private void UpdateUIEnabled() {
    }

    /// <summary>
    /// Runs the UI, HTML and display refresh steps in order and returns true in every case.
    /// </summary>
    private bool RefreshBarcode() {
      UpdateUIEnabled();
      UpdateHTML();
      UpdateDisplayInfo();
      return true;
    }

    private void UpdateHTML() {//Use default temporary file
      UpdateHTML(null);
    }

    private void UpdateHTML(string localHTML)
    {
      string file = "";
      // A null path selects temporary mode: files go into tmpCol and the result is shown in the
      // browser.
      bool tempFile = (localHTML == null);

      if (tempFile) {
	//Remove all temporary files that may have been created. This is needed
	//to avoid displaying the old data because Explorer reused the previously
	//built text file. If this ocurrs, we get inconsistent data being displayed
	//in the control.
	tmpCol.Delete();

	//Each time a new HTML file is created it has to be given the same name but the
	//system doesn't allow this. Renaming the file when is already opened by IE caused
	//an exception to be thrown. The only solution left is to delete all the files upon
	//user request.
	localHTML = tmpCol.AddExtension("html", false);
      }
      else {//Strip the file out of the path
	file = localHTML.Substring(localHTML.LastIndexOf('\\') + 1);
	file = RemoveExtension(file);
      }
      // The loop below changes the control's active barcode, so the user's selection is saved here
      // and restored, with the writer closed, when the page is done or fails.
      int activeBarcode = ezc.ActiveBarcode;
      System.IO.StreamWriter sw = null;
      //Put together the HTML file....
      try {
	sw = new System.IO.StreamWriter(localHTML);

	sw.WriteLine("<body>");
	sw.WriteLine("<p><HR>");
	sw.WriteLine("<CENTER>" + txtHeader.Text + "</CENTER>");
	sw.WriteLine("<HR></p>");
	sw.WriteLine("<BR><BR>");
	sw.WriteLine("<p align=center>");

	string imgFile;

	string strFile = "";
	int iTmp = 0;
	// Barcodes are numbered from 1 to NumberOfBarcodes; making each one active is what lets
	// SavePng write that barcode.
	for (int i = 1; i <= ezc.NumberOfBarcodes; i++) {
	  ezc.ActiveBarcode = i;
	  if (tempFile) {
	    // The four-digit number becomes the temporary file's extension, for example 0003 for the
	    // third barcode, which keeps names distinct within the collection.
	    imgFile = tmpCol.AddExtension(i.ToString("d4"), false);
	    ezc.SavePng(imgFile);
	    sw.WriteLine("<img id='imgobj" + i + "' src=\"" + imgFile + "\">");
	  }
	  else {
	    // Splits the chosen path into folder and bare name, e.g. C:\out\sheet.html gives C:\out\
	    // and sheet, so barcode 3 is saved as C:\out\sheet_03.png and linked by its bare name. A
	    // dot must be present, which the .html check in btnSaveHTML_Click provides.
	    file = localHTML.Substring(localHTML.LastIndexOf("\\") + 1);
	    strFile = localHTML.Substring(0, localHTML.LastIndexOf("\\") + 1);
	    iTmp = file.LastIndexOf(".");
	    file = file.Substring(0, iTmp);
	    imgFile = file +  "_" + i.ToString("d2") + ".png";

	    ezc.SavePng(strFile + imgFile);
	    if (localHTML.EndsWith(".html")) {
	      sw.WriteLine("<img id='imgobj" + i + "' src=\"" + imgFile + "\">");
	    }
	  }
	}
	sw.WriteLine("</p>");

	// Five milliseconds after load, the script divides each image's width by the scaling factor,
	// so a 400 pixel barcode at factor 2 shows 200 wide, and it adds 20 pixels of spacing. It
	// finds the images by the imgobj ids written above, counting to the same NumberOfBarcodes.
	sw.WriteLine("<script language='javascript'>");
	sw.WriteLine("setTimeout('zoom()', 5);");
	sw.WriteLine("function zoom() {");
	sw.WriteLine("for (var i = 1; i <= " + ezc.NumberOfBarcodes.ToString() + "; i++) {");
	sw.WriteLine("     obj = document.all('imgobj'+i)");
	sw.WriteLine("     if (obj.width>0)");
	sw.WriteLine("         { obj.width = obj.width / " + udFactor.Value.ToString() + "");
	sw.WriteLine("           obj.hspace = 20");
	sw.WriteLine("           obj.vspace = 20");
	sw.WriteLine("         }");
	sw.WriteLine("     }");
	sw.WriteLine("}");
	sw.WriteLine("</script>");

	sw.WriteLine("</body>");
	sw.WriteLine("<p><HR>");
	sw.WriteLine("<CENTER>" + txtFooter.Text + "</CENTER>");

	sw.WriteLine("</p>");
	sw.WriteLine("</html>");
	// Closed before navigating so the browser reads a complete file; the second Close in finally
	// is harmless.
	sw.Close();
	if (tempFile) {
	  // Only a temporary page is shown; saving a copy leaves the browser on its current page.
	  axBrowser.Navigate(localHTML);
	}
      }
      catch (Exception ex) {
	MessageBox.Show(ex.Message, Constants.APP_TITLE);
      }
      finally {
	if (sw != null) {
	  sw.Close();
	}
	ezc.ActiveBarcode = activeBarcode;
      }
    }

    private void ShowEZCErr(EZConfigException ex) {
      // Appends the library's error number to the message, e.g. "[Err #7]".
      MessageBox.Show(this, ex.Message + " [Err #" + ex.ErrNum.ToString() + "]",
		      "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// Rebuilds the temporary page before closing; FrmPrint_Closed then deletes the files.
    /// </summary>
    private void FrmPrint_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      RefreshBarcode();
    }

    private void FrmPrint_KeyPress(object sender, KeyPressEventArgs e) {
      //We close this form on esc
      if (e.KeyChar == (char)Keys.Escape) {
	Close();
      }
    }

    private void udFactor_ValueChanged(object sender, EventArgs e) {
      RefreshBarcode();
      UpdateHTML();
    }

    private void txtHeader_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      RefreshBarcode();
      UpdateHTML();
    }

    private void txtFooter_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      RefreshBarcode();
      UpdateHTML();
    }

    private void btnPrintHTML_Click(object sender, EventArgs e) {
      try {
	// Prints whatever page the browser shows, which is the latest temporary page.
	axBrowser.Print();
      } catch (Exception) {
	MessageBox.Show(Constants.ERR_PREVFAIL, Constants.APP_TITLE);
      }
    }

    private void btnSaveHTML_Click(object sender, EventArgs e) {
      try {
	SaveFileDialog dlgSave = new SaveFileDialog();
	dlgSave.AddExtension = true;
	dlgSave.DefaultExt = "html";
	dlgSave.InitialDirectory = GetMyInitialDir(dlgSave.DefaultExt);
	dlgSave.Filter = "HTML File (*.HTML)|*.html";
	// Suggests a name from the caller's default name with IDS_UTILITY swapped for
	// IDS_BARCODE_NAME.
	dlgSave.FileName = defaultFileName.Replace(Constants.IDS_UTILITY, Constants.IDS_BARCODE_NAME);
	if (dlgSave.ShowDialog() != DialogResult.OK) {
	  return;
	}

	// The check is case-sensitive, so a name ending in .HTML is rejected; AddExtension appends
	// .html when the user types no extension.
	if (!dlgSave.FileName.EndsWith(".html")) {
	  MessageBox.Show(Constants.ERR_INVALID_FORMAT, Constants.APP_TITLE);
	}
	else {
	  UpdateHTML(dlgSave.FileName);
	}
      }
      catch (Exception ex) {
	MessageBox.Show(ex.Message, Constants.APP_TITLE);
      }
    }

    /// <summary>
    /// Cuts at the last dot: "a.b.html" gives "a.b", ".html" gives an empty string, and a name with
    /// no dot comes back unchanged.
    /// </summary>
    internal static string RemoveExtension(string filename) {
      int index = filename.LastIndexOf('.');

      if (index == 0) {
	return "";
      }

      if (index < 0) {
	return filename;
      }

      return filename.Substring(0, index);
    }

    /// <summary>
    /// Looks for the per-user Open/Save MRU registry key of the extension; without it the
    /// application's startup folder is returned, otherwise an empty string.
    /// </summary>
    public static string GetMyInitialDir (string extension)
      {
	RegistryKey chkKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ComDlg32\\OpenSaveMRU\\" + extension);

	if (chkKey == null) {
	  return Application.StartupPath;
	}

	chkKey.Close();
	return "";
      }
    #endregion

    private void btnPreviewHTML_Click(object sender, EventArgs e) {
      try {
	axBrowser.ShowPrintPreviewDialog();
      } catch (Exception) {
	MessageBox.Show(Constants.ERR_PREVFAIL, Constants.APP_TITLE);
      }
    }
  }
}
