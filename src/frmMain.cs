/*
 * Lets a user build an ordered output format from named data fields and separator entries, pick a
 * date format and an optional delay tied to one separator, and turn that into a raw programming
 * string that is stored in ezc and shown through FrmPrint. The display texts in the list boxes
 * filled at load double as keys: Append_field, Append_date and getASCII translate them by exact
 * string match, and loading checks saved names against the same lists. The same state round-trips
 * through an XML file written by btnSave_Click and read back by btnLoad_Click. lblStatus carries
 * the loaded file's path so a later save can overwrite that file. Button enablement is recomputed
 * by enableButtons and the delay-box handlers after each change, and a help link opens a Word
 * document at a bookmark through COM interop.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Xml;
using HHP.DataCollection.EZConfig;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;

namespace EasyDLConfig
{
	public partial class frmMain : Form
	{

		#region "Windows Form Designer generated code "

		/// <summary>
		/// Creates ezc after the designer controls exist; UpdateBarcode later fills its Aztec
		/// parameters and raw data, and this same instance is passed to FrmPrint.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
			ezc = new EZConfigControl();
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button cmdDOWN;
		public System.Windows.Forms.ListBox lstMultiSeparators;
		public System.Windows.Forms.ListBox lstAvailableFields;
		public System.Windows.Forms.ListBox lstDataFormat;
		public System.Windows.Forms.Button btnAdd;
		public System.Windows.Forms.Button btnRemove;
		public System.Windows.Forms.Button cmdGenPDFPrgBarcode;
		public System.Windows.Forms.Button cmdClearAll;
		public System.Windows.Forms.Button cmdUP;
		public System.Windows.Forms.Label lblDateFormat;
		public System.Windows.Forms.Label lblMultiSeperator;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Label Label3;
		/// <summary>
		/// Holds the generated barcode settings, written by UpdateBarcode and handed to the print
		/// dialog.
		/// </summary>
		private EZConfigControl ezc;
		public Button btnLoad;
		public Button btnSave;
		/// <summary>
		/// Besides showing status, its text stores Constants.STATUS_LOAD followed by the loaded
		/// path; btnSave_Click strips the prefix to reuse that path, and empty text means no file
		/// is current.
		/// </summary>
		private Label lblStatus;
		private PictureBox HoneywellLogo;
		private LinkLabel linkLabel1;
		private Label lblSeparator;
		/// <summary>
		/// Index 0 is the placeholder Constants.IDS_DELAY_SEP_DEF, so SelectedIndex &gt; 0 is how
		/// the code tests that a real delay separator is chosen.
		/// </summary>
		private ComboBox cmbDelaySeparators;
		private Label lblDelay;
		private TextBox txtDelay;
		private Label label6;
		private ListBox lstDateFormat;
		private GroupBox grpDelays;
		private Label label2;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.cmdDOWN = new System.Windows.Forms.Button();
			this.lstMultiSeparators = new System.Windows.Forms.ListBox();
			this.lstAvailableFields = new System.Windows.Forms.ListBox();
			this.lstDataFormat = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.cmdGenPDFPrgBarcode = new System.Windows.Forms.Button();
			this.cmdClearAll = new System.Windows.Forms.Button();
			this.cmdUP = new System.Windows.Forms.Button();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.lblMultiSeperator = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.btnLoad = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.HoneywellLogo = new System.Windows.Forms.PictureBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.lblSeparator = new System.Windows.Forms.Label();
			this.cmbDelaySeparators = new System.Windows.Forms.ComboBox();
			this.lblDelay = new System.Windows.Forms.Label();
			this.txtDelay = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lstDateFormat = new System.Windows.Forms.ListBox();
			this.grpDelays = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.HoneywellLogo)).BeginInit();
			this.grpDelays.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdDOWN
			// 
			this.cmdDOWN.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDOWN.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDOWN.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdDOWN.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdDOWN.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDOWN.Location = new System.Drawing.Point(581, 128);
			this.cmdDOWN.Name = "cmdDOWN";
			this.cmdDOWN.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDOWN.Size = new System.Drawing.Size(134, 29);
			this.cmdDOWN.TabIndex = 7;
			this.cmdDOWN.Text = "Move Down";
			this.cmdDOWN.UseVisualStyleBackColor = false;
			this.cmdDOWN.Click += new System.EventHandler(this.cmdDOWN_Click);
			// 
			// lstMultiSeparators
			// 
			this.lstMultiSeparators.BackColor = System.Drawing.SystemColors.Window;
			this.lstMultiSeparators.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstMultiSeparators.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstMultiSeparators.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstMultiSeparators.ItemHeight = 16;
			this.lstMultiSeparators.Location = new System.Drawing.Point(23, 253);
			this.lstMultiSeparators.Name = "lstMultiSeparators";
			this.lstMultiSeparators.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstMultiSeparators.Size = new System.Drawing.Size(210, 132);
			this.lstMultiSeparators.TabIndex = 1;
			this.lstMultiSeparators.SelectedIndexChanged += new System.EventHandler(this.lstMultiSeparators_SelectedIndexChanged);
			this.lstMultiSeparators.DoubleClick += new System.EventHandler(this.lstMultiSeparators_DoubleClick);
			// 
			// lstAvailableFields
			// 
			this.lstAvailableFields.BackColor = System.Drawing.SystemColors.Window;
			this.lstAvailableFields.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstAvailableFields.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstAvailableFields.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstAvailableFields.ItemHeight = 16;
			this.lstAvailableFields.Location = new System.Drawing.Point(23, 47);
			this.lstAvailableFields.Name = "lstAvailableFields";
			this.lstAvailableFields.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstAvailableFields.Size = new System.Drawing.Size(210, 164);
			this.lstAvailableFields.TabIndex = 0;
			this.lstAvailableFields.SelectedIndexChanged += new System.EventHandler(this.lstAvailableFields_SelectedIndexChanged);
			this.lstAvailableFields.DoubleClick += new System.EventHandler(this.lstAvailableFields_DoubleClick);
			// 
			// lstDataFormat
			// 
			this.lstDataFormat.BackColor = System.Drawing.SystemColors.Window;
			this.lstDataFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstDataFormat.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstDataFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstDataFormat.ItemHeight = 16;
			this.lstDataFormat.Location = new System.Drawing.Point(345, 47);
			this.lstDataFormat.Name = "lstDataFormat";
			this.lstDataFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstDataFormat.Size = new System.Drawing.Size(203, 164);
			this.lstDataFormat.TabIndex = 4;
			this.lstDataFormat.SelectedIndexChanged += new System.EventHandler(this.lstDataFormat_SelectedIndexChanged);
			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.SystemColors.Control;
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnAdd.Enabled = false;
			this.btnAdd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAdd.Location = new System.Drawing.Point(266, 180);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnAdd.Size = new System.Drawing.Size(46, 31);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = ">>";
			this.btnAdd.UseVisualStyleBackColor = false;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.BackColor = System.Drawing.SystemColors.Control;
			this.btnRemove.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRemove.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRemove.Location = new System.Drawing.Point(266, 231);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRemove.Size = new System.Drawing.Size(46, 30);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "<<";
			this.btnRemove.UseVisualStyleBackColor = false;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// cmdGenPDFPrgBarcode
			// 
			this.cmdGenPDFPrgBarcode.BackColor = System.Drawing.SystemColors.Control;
			this.cmdGenPDFPrgBarcode.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdGenPDFPrgBarcode.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdGenPDFPrgBarcode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdGenPDFPrgBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdGenPDFPrgBarcode.Location = new System.Drawing.Point(581, 270);
			this.cmdGenPDFPrgBarcode.Name = "cmdGenPDFPrgBarcode";
			this.cmdGenPDFPrgBarcode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdGenPDFPrgBarcode.Size = new System.Drawing.Size(135, 29);
			this.cmdGenPDFPrgBarcode.TabIndex = 9;
			this.cmdGenPDFPrgBarcode.Text = "Generate Barcode";
			this.cmdGenPDFPrgBarcode.UseVisualStyleBackColor = false;
			this.cmdGenPDFPrgBarcode.Click += new System.EventHandler(this.cmdGenPDFPrgBarcode_Click);
			// 
			// cmdClearAll
			// 
			this.cmdClearAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClearAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdClearAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClearAll.Location = new System.Drawing.Point(581, 168);
			this.cmdClearAll.Name = "cmdClearAll";
			this.cmdClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdClearAll.Size = new System.Drawing.Size(134, 29);
			this.cmdClearAll.TabIndex = 8;
			this.cmdClearAll.Text = "Clear All";
			this.cmdClearAll.UseVisualStyleBackColor = false;
			this.cmdClearAll.Click += new System.EventHandler(this.cmdClearAll_Click);
			// 
			// cmdUP
			// 
			this.cmdUP.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUP.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdUP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdUP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdUP.Location = new System.Drawing.Point(581, 87);
			this.cmdUP.Name = "cmdUP";
			this.cmdUP.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdUP.Size = new System.Drawing.Size(134, 29);
			this.cmdUP.TabIndex = 6;
			this.cmdUP.Text = "Move Up";
			this.cmdUP.UseVisualStyleBackColor = false;
			this.cmdUP.Click += new System.EventHandler(this.cmdUP_Click);
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.BackColor = System.Drawing.SystemColors.Control;
			this.lblDateFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDateFormat.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDateFormat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDateFormat.Location = new System.Drawing.Point(341, 232);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDateFormat.Size = new System.Drawing.Size(169, 19);
			this.lblDateFormat.TabIndex = 15;
			this.lblDateFormat.Text = "Date Format:";
			this.lblDateFormat.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblMultiSeperator
			// 
			this.lblMultiSeperator.BackColor = System.Drawing.SystemColors.Control;
			this.lblMultiSeperator.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMultiSeperator.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMultiSeperator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMultiSeperator.Location = new System.Drawing.Point(20, 232);
			this.lblMultiSeperator.Name = "lblMultiSeperator";
			this.lblMultiSeperator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblMultiSeperator.Size = new System.Drawing.Size(169, 19);
			this.lblMultiSeperator.TabIndex = 14;
			this.lblMultiSeperator.Text = "Separator Fields:";
			this.lblMultiSeperator.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(20, 26);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(160, 19);
			this.Label1.TabIndex = 12;
			this.Label1.Text = "Data Fields:";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Label3
			// 
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(342, 26);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(169, 19);
			this.Label3.TabIndex = 13;
			this.Label3.Text = "Data Output Format:";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btnLoad
			// 
			this.btnLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnLoad.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnLoad.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLoad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnLoad.Location = new System.Drawing.Point(581, 313);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnLoad.Size = new System.Drawing.Size(134, 29);
			this.btnLoad.TabIndex = 10;
			this.btnLoad.Text = "Load from File";
			this.btnLoad.UseVisualStyleBackColor = false;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.SystemColors.Control;
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSave.Location = new System.Drawing.Point(581, 356);
			this.btnSave.Name = "btnSave";
			this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSave.Size = new System.Drawing.Size(134, 29);
			this.btnSave.TabIndex = 11;
			this.btnSave.Text = "Save to File";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// HoneywellLogo
			// 
			this.HoneywellLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.HoneywellLogo.ErrorImage = null;
			this.HoneywellLogo.Image = ((System.Drawing.Image)(resources.GetObject("HoneywellLogo.Image")));
			this.HoneywellLogo.InitialImage = null;
			this.HoneywellLogo.Location = new System.Drawing.Point(623, 3);
			this.HoneywellLogo.Name = "HoneywellLogo";
			this.HoneywellLogo.Size = new System.Drawing.Size(98, 23);
			this.HoneywellLogo.TabIndex = 30;
			this.HoneywellLogo.TabStop = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.AutoSize = true;
			this.lblStatus.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatus.Location = new System.Drawing.Point(15, 502);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 14);
			this.lblStatus.TabIndex = 31;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabel1.Location = new System.Drawing.Point(512, 0);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(175, 14);
			this.linkLabel1.TabIndex = 5;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help on Delays with Data formatter";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// lblSeparator
			// 
			this.lblSeparator.AutoSize = true;
			this.lblSeparator.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSeparator.Location = new System.Drawing.Point(7, 28);
			this.lblSeparator.Name = "lblSeparator";
			this.lblSeparator.Size = new System.Drawing.Size(67, 15);
			this.lblSeparator.TabIndex = 0;
			this.lblSeparator.Text = "Separator:";
			// 
			// cmbDelaySeparators
			// 
			this.cmbDelaySeparators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDelaySeparators.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbDelaySeparators.FormattingEnabled = true;
			this.cmbDelaySeparators.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmbDelaySeparators.Location = new System.Drawing.Point(9, 46);
			this.cmbDelaySeparators.Name = "cmbDelaySeparators";
			this.cmbDelaySeparators.Size = new System.Drawing.Size(210, 23);
			this.cmbDelaySeparators.TabIndex = 1;
			this.cmbDelaySeparators.TabStop = false;
			this.cmbDelaySeparators.SelectionChangeCommitted += new System.EventHandler(this.cmbDelaySeparators_SelectionChangeCommitted);
			this.cmbDelaySeparators.Leave += new System.EventHandler(this.cmbDelaySeparators_Leave);
			this.cmbDelaySeparators.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbDelaySeparators_KeyPress);
			// 
			// lblDelay
			// 
			this.lblDelay.AutoSize = true;
			this.lblDelay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDelay.Location = new System.Drawing.Point(328, 29);
			this.lblDelay.Name = "lblDelay";
			this.lblDelay.Size = new System.Drawing.Size(70, 15);
			this.lblDelay.TabIndex = 2;
			this.lblDelay.Text = "Delay (ms):";
			// 
			// txtDelay
			// 
			this.txtDelay.Enabled = false;
			this.txtDelay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDelay.Location = new System.Drawing.Point(331, 46);
			this.txtDelay.MaxLength = 4;
			this.txtDelay.Name = "txtDelay";
			this.txtDelay.Size = new System.Drawing.Size(100, 21);
			this.txtDelay.TabIndex = 3;
			this.txtDelay.TabStop = false;
			this.txtDelay.TextChanged += new System.EventHandler(this.txtDelay_TextChanged);
			this.txtDelay.Leave += new System.EventHandler(this.txtDelay_Leave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Arial", 8.25F);
			this.label6.Location = new System.Drawing.Point(434, 50);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(199, 14);
			this.label6.TabIndex = 4;
			this.label6.Text = "Max. of 5000 milliseconds (multiple of 5)";
			// 
			// lstDateFormat
			// 
			this.lstDateFormat.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstDateFormat.FormattingEnabled = true;
			this.lstDateFormat.ItemHeight = 16;
			this.lstDateFormat.Location = new System.Drawing.Point(345, 251);
			this.lstDateFormat.Name = "lstDateFormat";
			this.lstDateFormat.Size = new System.Drawing.Size(203, 132);
			this.lstDateFormat.TabIndex = 42;
			// 
			// grpDelays
			// 
			this.grpDelays.Controls.Add(this.label6);
			this.grpDelays.Controls.Add(this.linkLabel1);
			this.grpDelays.Controls.Add(this.txtDelay);
			this.grpDelays.Controls.Add(this.lblDelay);
			this.grpDelays.Controls.Add(this.cmbDelaySeparators);
			this.grpDelays.Controls.Add(this.lblSeparator);
			this.grpDelays.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpDelays.Location = new System.Drawing.Point(14, 410);
			this.grpDelays.Name = "grpDelays";
			this.grpDelays.Size = new System.Drawing.Size(707, 86);
			this.grpDelays.TabIndex = 43;
			this.grpDelays.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(18, 407);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Configure Delays:";
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(734, 524);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstDateFormat);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.HoneywellLogo);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnLoad);
			this.Controls.Add(this.cmdDOWN);
			this.Controls.Add(this.lstMultiSeparators);
			this.Controls.Add(this.lstAvailableFields);
			this.Controls.Add(this.lstDataFormat);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.cmdGenPDFPrgBarcode);
			this.Controls.Add(this.cmdClearAll);
			this.Controls.Add(this.cmdUP);
			this.Controls.Add(this.lblDateFormat);
			this.Controls.Add(this.lblMultiSeperator);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.grpDelays);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 10, 10);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "EasyDL Configuration Utility  Version: 2.0.6";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_Exit);
			((System.ComponentModel.ISupportInitialize)(this.HoneywellLogo)).EndInit();
			this.grpDelays.ResumeLayout(false);
			this.grpDelays.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region "Methods and Events"
		/// <summary>
		/// Each text added here must match a case label in Append_field, getASCII or Append_date
		/// character for character, padding spaces included, or it falls to the default branch.
		/// Loaded files are also validated with Items.Contains against these lists.
		/// </summary>
		private void frmMain_Load(object sender, EventArgs e)
		{
			lstAvailableFields.Items.Clear();
			lstAvailableFields.Items.Add("First Name");
			lstAvailableFields.Items.Add("Middle Name");
			lstAvailableFields.Items.Add("Last Name");
			lstAvailableFields.Items.Add("Date of Birth");
			lstAvailableFields.Items.Add("Gender");
			lstAvailableFields.Items.Add("Height");
			lstAvailableFields.Items.Add("Weight");
			lstAvailableFields.Items.Add("Eye Color");
			lstAvailableFields.Items.Add("Hair Color");
			lstAvailableFields.Items.Add("Organ Donor");
			lstAvailableFields.Items.Add("Street");
			lstAvailableFields.Items.Add("Street2");
			lstAvailableFields.Items.Add("City");
			lstAvailableFields.Items.Add("State");
			lstAvailableFields.Items.Add("Postal Code");
			lstAvailableFields.Items.Add("ID Number");
			lstAvailableFields.Items.Add("Class");
			lstAvailableFields.Items.Add("Endorsements");
			lstAvailableFields.Items.Add("Restrictions");
			lstAvailableFields.Items.Add("Issuer's ID Number (IIN)");
			lstAvailableFields.Items.Add("Issued Date");
			lstAvailableFields.Items.Add("Expiration Date");
			lstAvailableFields.Items.Add("Duplicates");
			lstAvailableFields.Items.Add("CustomerID");

			lstMultiSeparators.Items.Add("Tab");
			lstMultiSeparators.Items.Add("Carriage Return     CR");
			lstMultiSeparators.Items.Add("Comma                    ,");
			lstMultiSeparators.Items.Add("Carat                       ^");
			lstMultiSeparators.Items.Add("Dollar Sign               $");
			lstMultiSeparators.Items.Add("Space                      _");
			lstMultiSeparators.Items.Add("Semicolon                ;");

			lstDateFormat.Items.Add("mm/dd/yyyy");
			lstDateFormat.Items.Add("mmddyyyy");
			lstDateFormat.Items.Add("mm/dd/yy");
			lstDateFormat.Items.Add("mmddyy");
			lstDateFormat.Items.Add("mm-dd-yy");
			lstDateFormat.Items.Add("mm-dd-yyyy");
			lstDateFormat.Items.Add("yyyy/mm/dd");
			lstDateFormat.Items.Add("yyyy/dd/mm");
			// A date format is selected from startup, so Append_date and the saved format
			// attribute get a listed text.
			lstDateFormat.SelectedIndex = 0;

			// The placeholder goes first so it sits at index 0; the other entries repeat the
			// separator texts so getASCII can translate the chosen one.
			cmbDelaySeparators.Items.Add(Constants.IDS_DELAY_SEP_DEF);
			cmbDelaySeparators.Items.Add("Tab");
			cmbDelaySeparators.Items.Add("Carriage Return     CR");
			cmbDelaySeparators.Items.Add("Comma                    ,");
			cmbDelaySeparators.Items.Add("Carat                       ^");
			cmbDelaySeparators.Items.Add("Dollar Sign               $");
			cmbDelaySeparators.Items.Add("Space                      _");
			cmbDelaySeparators.Items.Add("Semicolon                ;");
			cmbDelaySeparators.SelectedIndex = 0;
			// With the output list still empty, this disables generate, save, clear, move and
			// remove.
			enableButtons();
		}

		/// <summary>
		/// Maps a date-format text to its code. An unlisted text yields an empty string, which
		/// leaves nothing between the slashes of the raw string, for example '[0/M//f12]'.
		/// </summary>
		private string Append_date(string strFormat)
		{
			string functionReturnValue = null;
			switch (strFormat)
			{
				case "mm/dd/yyyy":
					functionReturnValue = "d0";
					break;
				case "mmddyyyy":
					functionReturnValue = "d1";
					break;
				case "mm/dd/yy":
					functionReturnValue = "d2";
					break;
				case "mmddyy":
					functionReturnValue = "d3";
					break;
				case "mm-dd-yy":
					functionReturnValue = "d4";
					break;
				case "mm-dd-yyyy":
					functionReturnValue = "d5";
					break;
				case "yyyy/mm/dd":
					functionReturnValue = "d6";
					break;
				case "yyyy/dd/mm":
					functionReturnValue = "d7";
					break;
				default:
					functionReturnValue = "";
					break;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Turns an output-list entry into its code. Any text that is not a field name is treated
		/// as a separator and becomes 's0X' plus getASCII's code: 'Comma                    ,'
		/// gives 's0X2C', and an unknown text gives 's0X00'.
		/// </summary>
		private string Append_field(string strText)
		{
			string functionReturnValue = null;
			switch (strText)
			{
				case "First Name":
					functionReturnValue = "f12";
					break;
				case "Middle Name":
					functionReturnValue = "f13";
					break;
				case "Last Name":
					functionReturnValue = "f14";
					break;
				case "Date of Birth":
					functionReturnValue = "f18";
					break;
				case "Gender":
					functionReturnValue = "f90";
					break;
				case "Height":
					functionReturnValue = "f82";
					break;
				case "Weight":
					functionReturnValue = "f84";
					break;
				case "Eye Color":
					functionReturnValue = "f86";
					break;
				case "Hair Color":
					functionReturnValue = "f87";
					break;
				case "Organ Donor":
					functionReturnValue = "f115";
					break;
				case "Street":
					functionReturnValue = "f71";
					break;
				case "Street2":
					functionReturnValue = "f72";
					break;
				case "City":
					functionReturnValue = "f74";
					break;
				case "State":
					functionReturnValue = "f75";
					break;
				case "Postal Code":
					functionReturnValue = "f76";
					break;
				case "ID Number":
					functionReturnValue = "f20";
					break;
				case "Class":
					functionReturnValue = "f79";
					break;
				case "Endorsements":
					functionReturnValue = "f81";
					break;
				case "Restrictions":
					functionReturnValue = "f80";
					break;
				case "Issuer's ID Number (IIN)":
					functionReturnValue = "f59";
					break;
				case "Issued Date":
					functionReturnValue = "f19";
					break;
				case "Expiration Date":
					functionReturnValue = "f17";
					break;
				case "Duplicates":
					functionReturnValue = "f113";
					break;
				case "CustomerID":
					functionReturnValue = "f117";
					break;
				default:
					functionReturnValue = "s0X" + getASCII(strText);
					break;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Returns the two-character hex code used after a separator's 's0X' prefix and for the
		/// delay character. Any text not listed, the delay placeholder included, gives '00'.
		/// </summary>
		private string getASCII(string strSeparator)
		{
			string functionReturnValue = null;
			switch (strSeparator)
			{
				case "Tab":
					functionReturnValue = "09";
					break;
				case "Carriage Return     CR":
					functionReturnValue = "0D";
					break;
				case "Comma                    ,":
					functionReturnValue = "2C";
					break;
				case "Dollar Sign               $":
					functionReturnValue = "24";
					break;
				case "Carat                       ^":
					functionReturnValue = "5E";
					break;
				case "Space                      _":
					functionReturnValue = "20";
					break;
				case "Semicolon                ;":
					functionReturnValue = "3B";
					break;
				default:
					functionReturnValue = "00";
					break;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Inserts the chosen entry just after the current selection, or at the end when nothing is
		/// selected, then selects it so repeated adds keep their order. With [A, B, C] and B
		/// selected, the new entry goes to index 2.
		/// </summary>
		private void Add_field()
		{

			int i = 0;
			if (lstDataFormat.SelectedIndex > -1)
			{
				i = lstDataFormat.SelectedIndex + 1;
			}
			else
			{
				i = lstDataFormat.Items.Count;
			}

			// The field list is checked first. The two SelectedIndexChanged handlers clear each
			// other's selection, so normally only one list supplies text; with neither selected,
			// nothing is added.
			if (!string.IsNullOrEmpty(lstAvailableFields.Text))
			{
				lstDataFormat.Items.Insert(i, lstAvailableFields.Text);
				lstDataFormat.SelectedIndex = i;
			}
			else if (!string.IsNullOrEmpty(lstMultiSeparators.Text))
			{
				lstDataFormat.Items.Insert(i, lstMultiSeparators.Text);
				lstDataFormat.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Clearing the separator selection keeps Add_field from seeing two candidates. btnAdd
		/// starts disabled and is enabled only here or in the separator handler.
		/// </summary>
		private void lstAvailableFields_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//check if the user has selected an item
			if (lstAvailableFields.SelectedIndex != -1)
			{
				lstMultiSeparators.SelectedIndex = -1;
				btnAdd.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors the field handler: a separator selection clears the field selection, so
		/// Add_field takes the separator.
		/// </summary>
		private void lstMultiSeparators_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//check if the user has selected an item
			if (lstMultiSeparators.SelectedIndex != -1)
			{
				lstAvailableFields.SelectedIndex = -1;

				// bring focus to the top of the list box
				lstAvailableFields.TopIndex = 0;
				btnAdd.Enabled = true;
			}
		}

		/// <summary>
		/// Double-clicking either list adds like btnAdd, then refreshes the buttons that depend on
		/// the list being non-empty.
		/// </summary>
		private void lstAvailableFields_DoubleClick(object sender, System.EventArgs e)
		{
			Add_field();
			enableButtons();
		}

		private void lstMultiSeparators_DoubleClick(object sender, System.EventArgs e)
		{
			Add_field();
			enableButtons();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Add_field();
			enableButtons();
		}

		/// <summary>
		/// Keeps the selection at the same position, or moves it to the new last entry. Removing
		/// index 2 of three entries leaves index 1 selected, and removing the only entry sets -1.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int nIndex = 0;

			// Remove current item from selected Fields
			nIndex = lstDataFormat.SelectedIndex;
			lstDataFormat.Items.RemoveAt(nIndex);

			if (nIndex < lstDataFormat.Items.Count)
			{
				// if the nIndex is not the last item
				lstDataFormat.SelectedIndex = nIndex;
			}
			else
			{
				// if the nIndex was the last item we need to set the
				// selected to the newely last item
				lstDataFormat.SelectedIndex = lstDataFormat.Items.Count - 1;
			}
			// Re-evaluated because the list may now be empty.
			enableButtons();
		}

		/// <summary>
		/// Builds the raw programming string from the output list, the date format and the delay,
		/// and stores it in ezc. Fields form a bracketed, slash-separated block after a fixed
		/// prefix and the date code: First Name then Comma with mm/dd/yyyy gives
		/// '9902F00003[0/M/d0/f12/s0X2C]'.
		/// </summary>
		public void UpdateBarcode()
		{
			short i = 0;
			string strRaw = "";
			string strDelay = "";
			int delays = 0;

			if (lstDataFormat.Items.Count > 0)
			{
				strRaw = "9902F00003[0/M/";
				strRaw = strRaw + Append_date(lstDateFormat.Text) + "/";

				for (i = 0; i <= lstDataFormat.Items.Count - 1; i++)
				{
					strRaw = strRaw + Append_field(lstDataFormat.GetItemText(lstDataFormat.Items[i]));

					if (i == lstDataFormat.Items.Count - 1)
					{
						strRaw = strRaw + "]";
					}
					else
					{
						strRaw = strRaw + "/";
					}
				}
			}

			// The delay part is added only when the box has text and a real separator is chosen.
			// The stored amount is the milliseconds divided by 5, so 250 ms becomes 50, and a ';'
			// joins it to the field block only when that block exists.
			if (txtDelay.Text.Trim() != "" && cmbDelaySeparators.SelectedIndex > 0)
			{

				delays = Convert.ToInt32(txtDelay.Text.Trim()) / 5;
				strDelay = Constants.IDS_DELAY_AMT + delays.ToString() + ";" + Constants.IDS_DELAY_CHAR + getASCII(cmbDelaySeparators.SelectedItem.ToString());
				if (strRaw != "")
					strRaw = strRaw + ";";
			}

			BCE_AztecParams ap = new BCE_AztecParams(0, 0, 1, 0);
			ezc.AztecParams = ap;
			// A '.' is always appended, so with neither fields nor a delay the raw data is just
			// '.'.
			ezc.RawData = strRaw + strDelay + ".";
			ezc.Tag = ezc.RawData;
		}

		/// <summary>
		/// On Yes, clearStatus empties the output list and resets the date format, the delay
		/// separator and the delay box.
		/// </summary>
		private void cmdClearAll_Click(object sender, System.EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show(Constants.ERR_CLEAR, Constants.APP_TITLE, MessageBoxButtons.YesNo);
			if (dialogResult == DialogResult.Yes)
			{
				clearStatus();
			}
		}

		private void cmdDOWN_Click(object sender, System.EventArgs e)
		{
			MoveSelectedItemDown(lstDataFormat);
		}

		/// <summary>
		/// The item is captured before RemoveAt because removing it drops the selection;
		/// reinserting it one slot earlier and reselecting keeps it highlighted. Index 0 or -1 does
		/// nothing.
		/// </summary>
		private void MoveSelectedItemUp(ListBox Box)
		{
			int nIndex = Box.SelectedIndex;
			object selectedItem = Box.SelectedItem;

			if (nIndex > 0)
			{
				//Move Item Up
				Box.Items.RemoveAt(nIndex);
				Box.Items.Insert(nIndex - 1, selectedItem);

				//Show that the move took place
				Box.SelectedIndex = nIndex - 1;
			}
		}

		/// <summary>
		/// Same steps as MoveSelectedItemUp, one slot later; nothing moves when no entry is
		/// selected or the last one is.
		/// </summary>
		private void MoveSelectedItemDown(ListBox Box)
		{
			int nIndex = Box.SelectedIndex;
			object selectedItem = Box.SelectedItem;

			if (nIndex > -1 & nIndex < lstDataFormat.Items.Count - 1)
			{
				//Move Item Down
				Box.Items.RemoveAt(nIndex);
				Box.Items.Insert(nIndex + 1, selectedItem);

				//Show that the move took place
				Box.SelectedIndex = nIndex + 1;
			}
		}

		private void cmdUP_Click(object sender, System.EventArgs e)
		{
			MoveSelectedItemUp(lstDataFormat);
		}

		/// <summary>
		/// The raw string is rebuilt just before printing so the dialog reflects the current
		/// choices. Any exception from creating or showing FrmPrint is reported as missing
		/// components.
		/// </summary>
		private void cmdGenPDFPrgBarcode_Click(object sender, System.EventArgs e)
		{
			UpdateBarcode();
			try
			{
				FrmPrint printForm = new FrmPrint(ezc, Constants.APP_TITLE);
				printForm.ShowDialog(this);
			}
			catch (Exception)
			{
				MessageBox.Show(Constants.ERR_COMPONENTS_MISSING, Constants.APP_TITLE);
			}
		}

		/// <summary>
		/// With entries present, generate, clear, save and remove are enabled, and the move buttons
		/// are left to lstDataFormat_SelectedIndexChanged. With an empty list, the first three keep
		/// their state while an enabled delay box holds text, so a delay-only setup stays usable;
		/// move and remove are always disabled.
		/// </summary>
		private void enableButtons()
		{
			int count = lstDataFormat.Items.Count;

			if (count > 0)
			{
				cmdGenPDFPrgBarcode.Enabled = true;
				cmdClearAll.Enabled = true;
				btnSave.Enabled = true;
				btnRemove.Enabled = true;
			}
			else
			{
				if ((txtDelay.Enabled == true && txtDelay.Text.Trim() != ""))
				{
				}
				else
				{
					cmdGenPDFPrgBarcode.Enabled = false;
					btnSave.Enabled = false;
					cmdClearAll.Enabled = false;
				}
				cmdUP.Enabled = false;
				cmdDOWN.Enabled = false;
				btnRemove.Enabled = false;
			}

		}

		/// <summary>
		/// Rebuilds the form from an XML file in the layout btnSave_Click writes. Each element is
		/// checked against the current list contents, and any mismatch, parse failure or missing
		/// attribute ends in clearStatus plus an invalid-file message.
		/// </summary>
		private void btnLoad_Click(object sender, System.EventArgs e)
		{
			bool isValid = false;
			try
			{
				OpenFileDialog FileDlg = new OpenFileDialog();
				FileDlg.DefaultExt = ".xml";
				FileDlg.Filter = "xml(*.xml)|*.xml";
				FileDlg.ShowDialog();
				string strFilePath = FileDlg.FileName;

				// A cancelled dialog leaves FileName empty, which fails this test and returns
				// without touching the form.
				if (File.Exists(strFilePath) == true)
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(strFilePath);

					enableButtons();

					ArrayList lst = null;
					XmlNode node = doc.SelectSingleNode("//" + Constants.IDS_NODE_PROGRAMCONFIG);
					if (node != null)
					{
						lst = new ArrayList();
						// Clears the previous configuration first, so loading replaces rather than
						// merges.
						clearStatus();
						XmlNodeList nodeFields;

						// The leading '//' makes the XPath search the whole document, not only the
						// children of node.
						XmlNode delayNode = node.SelectSingleNode("//" + Constants.IDS_DELAYS);

						if (delayNode != null && delayNode.NodeType != XmlNodeType.Comment)
						{
							int iTime = 0;
							string tmpDelay = "";

							// The separator name must equal one of the combo's texts exactly, the
							// placeholder included.
							if (cmbDelaySeparators.Items.Contains(delayNode.Attributes[Constants.IDS_NODE_NAME].Value) == true)
							{
								cmbDelaySeparators.SelectedItem = delayNode.Attributes[Constants.IDS_NODE_NAME].Value;
							}
							else
							{
								clearStatus();
								MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
								return;
							}

							tmpDelay = delayNode.Attributes[Constants.IDS_FIELD_ATTRIBUTE].Value;
							if (int.TryParse(tmpDelay, out iTime) == false)
							{
								clearStatus();
								MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
								return;
							}

							// The delay must pass IsValidDelay: 250 is accepted, while 252 or 6000
							// reject the whole file.
							if (IsValidDelay(iTime))
							{
								txtDelay.Enabled = true;
								txtDelay.Text = tmpDelay;
								lblStatus.Visible = true;
								lblStatus.Text = "";
								lblStatus.Text = Constants.STATUS_LOAD + strFilePath;
							}
							else
							{
								clearStatus();
								MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
								return;
							}
						}
						else
						{
							clearStatus();
						}

						XmlNode formatNode = node.SelectSingleNode("//" + Constants.IDS_FORMAT);

						// Without a format element isValid stays false, and the final else clears
						// the output list and resets the date format, leaving only the delay
						// loaded.
						if (formatNode != null && formatNode.NodeType != XmlNodeType.Comment)
						{
							isValid = true;
							if (lstDateFormat.Items.Contains(formatNode.Attributes[Constants.IDS_FIELD_ATTRIBUTE].Value) == true)
							{
								lstDateFormat.SelectedItem = formatNode.Attributes[Constants.IDS_FIELD_ATTRIBUTE].Value;
							}
							else
							{
								isValid = false;
								clearStatus();
								MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
								return;
							}
						} 
						
						if(isValid)
						{
							// This lookup has no '//', so the selected-fields element must be a
							// direct child of the config element.
							if (node.SelectSingleNode(Constants.SELECTED_FIELDS) != null)
							{
								nodeFields = node[Constants.SELECTED_FIELDS].ChildNodes;

								foreach (XmlNode nd in nodeFields)
								{
									if (nd.NodeType != XmlNodeType.Comment)
									{
										if (nd.Name != Constants.IDS_FIELD)
										{
											clearStatus();
											MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
											return;
										}
										bool hasNode = false;

										// An entry is accepted if its name is a field or separator
										// text. Matches are collected in lst and added only after
										// every child has passed, so one bad entry leaves the
										// output list empty.
										hasNode = lstAvailableFields.Items.Contains(nd.Attributes[Constants.IDS_NODE_NAME].Value) == true || lstMultiSeparators.Items.Contains(nd.Attributes[Constants.IDS_NODE_NAME].Value) == true;

										if (hasNode)
										{
											lst.Add(nd.Attributes[Constants.IDS_NODE_NAME].Value);
										}
										else
										{
											clearStatus();
											MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
											return;
										}
									}							
								}
								if (lst.Count > 0)
								{
									foreach (var fld in lst)
									{
										lstDataFormat.Items.Add(fld);
									}

									lblStatus.Visible = true;
									lblStatus.Text = "";
									lblStatus.Text = Constants.STATUS_LOAD + strFilePath;
									// Selecting the last entry also fires
									// lstDataFormat_SelectedIndexChanged, which sets the move
									// buttons.
									lstDataFormat.SelectedIndex = lstDataFormat.Items.Count - 1;
								}
								enableButtons();
							}
							else
							{
								clearStatus();
								MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
							}
						}
						else
						{
							lstDataFormat.Items.Clear();
							lstDateFormat.SelectedIndex = 0;
						}
					}
					else
					{
						clearStatus();
						MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
					}
				}
				else
				{
					return;
				}
			}
			catch (Exception)
			{
				clearStatus();
				MessageBox.Show(Constants.ERR_INVALID_FILE, Constants.APP_TITLE);
			}
		}

		/// <summary>
		/// Resets the form to its startup state. txtDelay is disabled and the list emptied before
		/// enableButtons runs, so generate, save and clear end up disabled.
		/// </summary>
		private void clearStatus()
		{
			lblStatus.Text = "";
			lblStatus.Visible = false;
			txtDelay.Text = "";
			txtDelay.Enabled = false;
			cmbDelaySeparators.SelectedIndex = 0;
			lstDateFormat.SelectedIndex = 0;
			lstDataFormat.Items.Clear();
			enableButtons();
		}

		/// <summary>
		/// Writes the current configuration as XML. When a loaded file is current the user may
		/// overwrite it; otherwise a save dialog picks the path.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				string strFilePath = "";
				// With neither entries nor delay text there is nothing to write, and the click
				// does nothing.
				if (lstDataFormat.Items.Count > 0 || txtDelay.Text.Trim() != "")
				{
					// Closing the form saves without leaving the delay box, so the delay is checked
					// here against the limits btnLoad_Click accepts.
					int iTime = 0;
					if (txtDelay.Text.Trim() != "" && cmbDelaySeparators.SelectedIndex > 0
						&& (int.TryParse(txtDelay.Text.Trim(), out iTime) == false || IsValidDelay(iTime) == false))
					{
						MessageBox.Show(Constants.MSG_DELAYS_VALID, Constants.APP_TITLE);
						txtDelay.Focus();
						return;
					}
					if (lblStatus.Text.Length != 0)
					{
						DialogResult dialogResult = MessageBox.Show(Constants.MSG_ON_REPLACE_SAVE, Constants.APP_TITLE, MessageBoxButtons.YesNo);
						if (dialogResult == DialogResult.Yes)
						{
							// Recovers the loaded path by removing the status prefix from
							// lblStatus.
							strFilePath = lblStatus.Text.Replace(Constants.STATUS_LOAD, "");
						}
						else
						{
							SaveFileDialog saveFileDialog1 = new SaveFileDialog();
							saveFileDialog1.AddExtension = true;
							saveFileDialog1.DefaultExt = ".xml";
							saveFileDialog1.Filter = "xml(*.xml)|*.xml";
							saveFileDialog1.FileName = Constants.IDS_SAVE_FILE_NAME;

							if (saveFileDialog1.ShowDialog() == DialogResult.OK)
							{
								// The test is case-sensitive, so a name ending in '.XML' is
								// refused with a message.
								if (saveFileDialog1.FileName.EndsWith(".xml") == false)
								{
									MessageBox.Show(Constants.ERR_INVALID_FORMAT, Constants.APP_TITLE);
									return;
								}
								else
								{
									strFilePath = saveFileDialog1.FileName;
								}
							}
							else
							{
								return;
							}
						}

					}
					else
					{
						SaveFileDialog saveFileDialog1 = new SaveFileDialog();
						saveFileDialog1.AddExtension = true;
						saveFileDialog1.DefaultExt = ".xml";
						saveFileDialog1.Filter = "xml(*.xml)|*.xml";
						saveFileDialog1.FileName = Constants.IDS_SAVE_FILE_NAME;
						if (saveFileDialog1.ShowDialog() == DialogResult.OK)
						{
							if (saveFileDialog1.FileName.EndsWith(".xml") == false)
							{
								MessageBox.Show(Constants.ERR_INVALID_FORMAT, Constants.APP_TITLE);
								return;
							}
							else
							{
								strFilePath = saveFileDialog1.FileName;
							}
						}
						else
						{
							return;
						}
					}


					string tmpDateFormat = "";
					tmpDateFormat = lstDateFormat.Text;
					// The layout mirrors what btnLoad_Click reads. It has an optional delays
					// element holding the separator name and delay text, then, only when the list
					// has entries, the format element and a selected-fields element with one field
					// child per entry in list order. A delay-only file therefore has no format
					// element.
					XmlTextWriter tw = new XmlTextWriter(strFilePath, System.Text.Encoding.UTF8);

					tw.WriteStartDocument();
					tw.WriteStartElement(Constants.IDS_NODE_PROGRAMCONFIG);
					if (txtDelay.Text.Trim() != "" && cmbDelaySeparators.SelectedIndex > 0)
					{
						tw.WriteStartElement(Constants.IDS_DELAYS);
						tw.WriteAttributeString(Constants.IDS_NODE_NAME, cmbDelaySeparators.SelectedItem.ToString());
						tw.WriteAttributeString(Constants.IDS_FIELD_ATTRIBUTE, txtDelay.Text.Trim());
						tw.WriteEndElement();
					}
					if (lstDataFormat.Items.Count > 0)
					{
						tw.WriteStartElement(Constants.IDS_FORMAT);
						tw.WriteAttributeString(Constants.IDS_FIELD_ATTRIBUTE, tmpDateFormat);
						tw.WriteEndElement();

						tw.WriteStartElement(Constants.SELECTED_FIELDS);			
						for (int i = 0; i < lstDataFormat.Items.Count; i++)
						{
							string tmpTxt = lstDataFormat.Items[i].ToString();
							tw.WriteStartElement(Constants.IDS_FIELD);
							tw.WriteAttributeString(Constants.IDS_NODE_NAME, tmpTxt);
							tw.WriteEndElement();
						}
					}
					tw.WriteEndElement();
					tw.WriteEndDocument();
					tw.Close();

					

					// Clearing the status text forgets the loaded path, so the next save asks for
					// a file again.
					lblStatus.Text = "";
					lblStatus.Visible = false;
					enableButtons();

				}
				else
				{
					return;
				}
			}
			catch (Exception ex)
			{
				// Any file or XML error is shown with its own message, and the form state is kept.
				MessageBox.Show(ex.Message, Constants.APP_TITLE);
			}
		}

		/// <summary>
		/// Offers to save only when the output list has entries, so a delay-only setup gets no
		/// prompt. The close goes ahead whatever the save does, including a cancelled save dialog.
		/// </summary>
		private void frmMain_Exit(object sender, FormClosingEventArgs e)
		{
			if (lstDataFormat.Items.Count > 0)
			{
				DialogResult dialogResult = MessageBox.Show(Constants.MSG_ON_EXIT, Constants.APP_TITLE, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					btnSave_Click(sender, null);
				}
			}
		}

		/// <summary>
		/// Enables the move buttons by position. With three entries, index 0 allows only down,
		/// index 2 only up and index 1 both; a list of one entry or none disables both.
		/// </summary>
		private void lstDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstDataFormat.Items.Count > 1)
			{
				if (lstDataFormat.SelectedIndex == 0)
				{
					cmdUP.Enabled = false;
					cmdDOWN.Enabled = true;
				}
				else if (lstDataFormat.SelectedIndex == lstDataFormat.Items.Count - 1)
				{
					cmdDOWN.Enabled = false;
					cmdUP.Enabled = true;
				}
				else
				{
					cmdUP.Enabled = true;
					cmdDOWN.Enabled = true;
				}
			}
			else
			{
				cmdUP.Enabled = false;
				cmdDOWN.Enabled = false;
			}
		}

		/// <summary>
		/// Checks the delay when focus leaves the box. An invalid value keeps the focus here with a
		/// message, but the text stays in the box.
		/// </summary>
		/// <summary>
		/// The delay rule that loading, saving and leaving the delay box all apply: greater than
		/// 0, at most 5000, and a multiple of 5.
		/// </summary>
		private static bool IsValidDelay(int iTime)
		{
			return iTime % 5 == 0 && iTime <= 5000 && iTime > 0;
		}

		/// <summary>
		/// A valid delay enables generate, save and clear even with an empty output list. An empty
		/// box lets the list count decide instead.
		/// </summary>
		private void txtDelay_Leave(object sender, EventArgs e)
		{
			int iTime = 0;

			if (txtDelay.Text.Trim() != "")
			{

				if (int.TryParse(txtDelay.Text.Trim(), out iTime) == false)
				{
					iTime = 0;
					MessageBox.Show(Constants.MSG_DELAYS_VALID, Constants.APP_TITLE);
					txtDelay.Focus();
				}
				else
				{
					if (IsValidDelay(iTime))
					{
						cmdGenPDFPrgBarcode.Enabled = true;
						btnSave.Enabled = true;
						cmdClearAll.Enabled = true;
					}
					else
					{
						MessageBox.Show(Constants.MSG_DELAYS_VALID, Constants.APP_TITLE);
						txtDelay.Focus();
					}
				}

			}
			else
			{
				if (lstDataFormat.Items.Count > 0)
				{
					cmdGenPDFPrgBarcode.Enabled = true;
					btnSave.Enabled = true;
					cmdClearAll.Enabled = true;
					return;
				}
				else
				{
					cmdGenPDFPrgBarcode.Enabled = false;
					btnSave.Enabled = false;
					cmdClearAll.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Enables generate, save and clear while a delay is typed for a real separator; otherwise
		/// the list count decides.
		/// </summary>
		private void txtDelay_TextChanged(object sender, EventArgs e)
		{
			if (txtDelay.Text.Trim() != "" && txtDelay.Enabled == true && cmbDelaySeparators.SelectedIndex > 0)
			{
				cmdGenPDFPrgBarcode.Enabled = true;
				btnSave.Enabled = true;
				cmdClearAll.Enabled = true;
			}
			else
			{
				if (lstDataFormat.Items.Count == 0)
				{
					cmdGenPDFPrgBarcode.Enabled = false;
					btnSave.Enabled = false;
					cmdClearAll.Enabled = false;
				}
				else
				{
					cmdGenPDFPrgBarcode.Enabled = true;
					btnSave.Enabled = true;
					cmdClearAll.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Looks for the help document next to the executable: the path is cut after its last
		/// backslash and Constants.HELP_DOCUMENT is appended. Exceptions from the Word calls,
		/// including a null application, surface here as ERR_WORDFAIL.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try {
				String appPath = System.Windows.Forms.Application.ExecutablePath;
				int pos = 0;
				pos = appPath.LastIndexOf('\\');
				String parentFolder = appPath.Substring(0, pos+1);
				object filename = parentFolder + Constants.HELP_DOCUMENT;

				if (File.Exists(filename.ToString()) == true)
				{
					OpenDocumentAndGotoBookmark(filename, Constants.DOC_BOOKMARK);
				}
				else
				{
					MessageBox.Show(Constants.ERR_FILE_NOT_FOUND, Constants.APP_TITLE);
				}
			}
			catch (Exception)
			{
				MessageBox.Show(Constants.ERR_WORDFAIL, Constants.APP_TITLE);
			}
		}


		/// <summary>
		/// Starts or reuses Word, opens the file with true in the twelfth argument and Type.Missing
		/// for the rest, then selects the named bookmark if present. Clearing the dictionary and
		/// nulling the locals only drops this method's references.
		/// </summary>
		private void OpenDocumentAndGotoBookmark(object objFileName, string strBookmarkname)
		{
			Microsoft.Office.Interop.Word.Application objapp = null;
			Microsoft.Office.Interop.Word.Document objdoc = null;

			//First start MSWord application
			objapp = this.StartWordApplication();
			//make the word application visible to the user(optional)
			objapp.Visible = true;

			object objReadOnly = true;
			object objQueryDlg = Type.Missing;

			//open the document
			objdoc = objapp.Documents.Open(ref objFileName, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg,
			ref objQueryDlg, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg,
			ref objQueryDlg, ref objReadOnly, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg, ref objQueryDlg);

			//Bring the word application to forground
			objdoc.Activate();


			//Get all the bookmarks in the document.
			Dictionary<string, Microsoft.Office.Interop.Word.Bookmark> dictDocBookmarks = GetDocumentBookmarks(objdoc);

			//// Check if the required bookmark is there in the bookmark collection of the document.
			//// If it is there then set the selection to that bookmark.

			if (dictDocBookmarks.ContainsKey(strBookmarkname))// if required bookmark is there in the document
			{
				Microsoft.Office.Interop.Word.Bookmark objBookMark = dictDocBookmarks[strBookmarkname];
				objBookMark.Select();
			}

			dictDocBookmarks.Clear();

			//////release all the com objects used. Mandatory step
			objdoc = null;
			objapp = null;
		}

		/// <summary>
		/// Indexes the bookmarks by name; assigning through the indexer means a repeated name keeps
		/// the later bookmark instead of throwing.
		/// </summary>
		private Dictionary<string, Microsoft.Office.Interop.Word.Bookmark> GetDocumentBookmarks(Microsoft.Office.Interop.Word.Document objDoc)
		{
			Dictionary<string, Microsoft.Office.Interop.Word.Bookmark> dictBookmarks = new Dictionary<string, Microsoft.Office.Interop.Word.Bookmark>();
			foreach (Microsoft.Office.Interop.Word.Bookmark objBookmark in objDoc.Bookmarks)
			{
				dictBookmarks[objBookmark.Name] = objBookmark;
			}
			return dictBookmarks;
		}


		/// <summary>
		/// The 'as' cast yields null if the returned object is not a Word application.
		/// </summary>
		private Microsoft.Office.Interop.Word.Application StartWordApplication()
		{
			return this.StartApplication(Constants.WORD_PROCESSNAME, Constants.WORD_APPLICATIONNAME) as Microsoft.Office.Interop.Word.Application;
		}

		
		/// <summary>
		/// Attaches to a running instance only when a process named processName exists, and
		/// otherwise creates one from the ProgID. Any exception is swallowed and the method returns
		/// what it has so far, usually null; if attaching throws, no new instance is tried.
		/// </summary>
		private object StartApplication(string processName, string applicationName)
		{
			object application = null;
			try
			{
				//First check if the word application is already running
				if (Process.GetProcessesByName(processName).Length > 0)
				{
					application = Marshal.GetActiveObject(applicationName);
				}
				//if the Application is not running then create one
				if (application == null)
				{
					Type objClassType;
					//create the Application Object
					objClassType = Type.GetTypeFromProgID(applicationName);
					//Start Application
					application = Activator.CreateInstance(objClassType);
				}
			}
			catch (Exception)
			{
			}
			return application;
		}


		/// <summary>
		/// Any real separator enables the delay box and focuses it. Choosing the placeholder clears
		/// and disables the box, so UpdateBarcode and btnSave_Click skip the delay.
		/// </summary>
		private void cmbDelaySeparators_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
			}
			else
			{
				txtDelay.Text = "";
				txtDelay.Enabled = false;
			}
			enableButtons();
		}

		/// <summary>
		/// Applies the same rule when focus leaves the combo, so the delay box follows the
		/// selection even without a committed change.
		/// </summary>
		private void cmbDelaySeparators_Leave(object sender, EventArgs e)
		{
			if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
			}
			else
			{
				txtDelay.Text = "";
				txtDelay.Enabled = false;
			}
			enableButtons();
		}

		/// <summary>
		/// On Tab, applies the selection rule: the box is enabled and focused first, then cleared
		/// and disabled again if the placeholder is chosen.
		/// </summary>
		private void cmbDelaySeparators_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Tab)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
				if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
				{
					txtDelay.Enabled = true;
					txtDelay.Focus();
				}
				else
				{
					txtDelay.Text = "";
					txtDelay.Enabled = false;
				}
				enableButtons();
			}
		}

		/// <summary>
		/// Same Tab rule as cmbDelaySeparators_KeyPress, applied only while the combo has focus.
		/// </summary>
		private void frmMain_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Tab && cmbDelaySeparators.Focused == true)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
				if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
				{
					txtDelay.Enabled = true;
					txtDelay.Focus();
				}
				else
				{
					txtDelay.Text = "";
					txtDelay.Enabled = false;
				}
				enableButtons();
			}
		}

		/// <summary>
		/// Same Tab rule, keyed on KeyCode instead of KeyChar.
		/// </summary>
		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab && cmbDelaySeparators.Focused == true)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
				if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
				{
					txtDelay.Enabled = true;
					txtDelay.Focus();
				}
				else
				{
					txtDelay.Text = "";
					txtDelay.Enabled = false;
				}
				enableButtons();
			}
		}

		/// <summary>
		/// Same Tab rule as frmMain_KeyDown, for key-down events on the combo.
		/// </summary>
		private void cmbDelaySeparators_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab && cmbDelaySeparators.Focused == true)
			{
				txtDelay.Enabled = true;
				txtDelay.Focus();
				if (cmbDelaySeparators.Text != Constants.IDS_DELAY_SEP_DEF || cmbDelaySeparators.SelectedIndex > 0)
				{
					txtDelay.Enabled = true;
					txtDelay.Focus();
				}
				else
				{
					txtDelay.Text = "";
					txtDelay.Enabled = false;
				}
				enableButtons();
			}
		}

		#endregion
	}
}
