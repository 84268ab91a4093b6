using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.SqlServer.Management.Smo.Wmi;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace IWOWUtilities
{

	[DesignerGenerated()]
	public class frmMain : System.Windows.Forms.Form
	{
		private Button _btnImport;
		private Button _btnOpenExcel;
		private OpenFileDialog _OpenFileDialog1;
		private Button _btnRestoreDatabase;
		private Button _btnSelPrDBFile;
		private FolderBrowserDialog _FolderBrowserDialog1;
		private Button _btnCreateLogin;
		private Button _btnSelTrDBFile;
		private OpenFileDialog _OpenFileDialog2;
		private Button _Button1;
		private Button _btnBrowseDocuments;
		private Button _btnBrowseDBFiles;
		private Button _btnShareFolders;
		private Button _btnDocFoldersecurity;
		private Button _btnDBFolderSec;
		private Button _btnEnableRemote;
		private Button _btnAddFirewall;
		private FolderBrowserDialog _FolderBrowserDialog2;
		private Button _btShrinkDB;
		private Button _btnEnableTCP;
		private Button _btnEnableSQLBrowser;
		private Button _cmdChangeDB;
		private Button _Button2;
		private Label _Label11;
		private TextBox _txtDBRestoreName;
		private TextBox _txtRestoreDBPath;
		private Button _Button3;

		public frmMain()
		{
			Load += frmMain_Load;
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabPage2 = new System.Windows.Forms.TabPage();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtDatabaseName = new System.Windows.Forms.TextBox();
            this.txtInstance = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.TabPage1 = new System.Windows.Forms.TabPage();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnOpenExcel = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.cmbTableNames = new System.Windows.Forms.ComboBox();
            this.TabPage3 = new System.Windows.Forms.TabPage();
            this.Button2 = new System.Windows.Forms.Button();
            this.btShrinkDB = new System.Windows.Forms.Button();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEnableSQLBrowser = new System.Windows.Forms.Button();
            this.btnEnableTCP = new System.Windows.Forms.Button();
            this.btnAddFirewall = new System.Windows.Forms.Button();
            this.btnEnableRemote = new System.Windows.Forms.Button();
            this.Button1 = new System.Windows.Forms.Button();
            this.Label7 = new System.Windows.Forms.Label();
            this.txtDBTrFilePath = new System.Windows.Forms.TextBox();
            this.btnSelTrDBFile = new System.Windows.Forms.Button();
            this.btnCreateLogin = new System.Windows.Forms.Button();
            this.btnRestoreDatabase = new System.Windows.Forms.Button();
            this.txtDBFilePath = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.btnSelPrDBFile = new System.Windows.Forms.Button();
            this.TabPage4 = new System.Windows.Forms.TabPage();
            this.btnShareFolders = new System.Windows.Forms.Button();
            this.btnDocFoldersecurity = new System.Windows.Forms.Button();
            this.btnDBFolderSec = new System.Windows.Forms.Button();
            this.Label8 = new System.Windows.Forms.Label();
            this.txtDocumentStoreFolderPath = new System.Windows.Forms.TextBox();
            this.btnBrowseDocuments = new System.Windows.Forms.Button();
            this.txtDBFilesFolderPath = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.btnBrowseDBFiles = new System.Windows.Forms.Button();
            this.TabPage5 = new System.Windows.Forms.TabPage();
            this.txtAdminPass = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.cmdChangeDB = new System.Windows.Forms.Button();
            this.txtSQLInstance = new System.Windows.Forms.TextBox();
            this.txtDBPath = new System.Windows.Forms.TextBox();
            this.lblpassword = new System.Windows.Forms.Label();
            this.lblusername = new System.Windows.Forms.Label();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.OpenFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.FolderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.TabPage6 = new System.Windows.Forms.TabPage();
            this.Label11 = new System.Windows.Forms.Label();
            this.txtDBRestoreName = new System.Windows.Forms.TextBox();
            this.txtRestoreDBPath = new System.Windows.Forms.TextBox();
            this.Button3 = new System.Windows.Forms.Button();
            this.TabControl1.SuspendLayout();
            this.TabPage2.SuspendLayout();
            this.TabPage1.SuspendLayout();
            this.TabPage3.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            this.TabPage4.SuspendLayout();
            this.TabPage5.SuspendLayout();
            this.TabPage6.SuspendLayout();
            this.SuspendLayout();
            //
            //TabControl1
            //
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage3);
            this.TabControl1.Controls.Add(this.TabPage4);
            this.TabControl1.Controls.Add(this.TabPage5);
            this.TabControl1.Controls.Add(this.TabPage6);
            this.TabControl1.Location = new System.Drawing.Point(0, 0);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(450, 323);
            this.TabControl1.TabIndex = 0;
            //
            //TabPage2
            //
            this.TabPage2.Controls.Add(this.Label5);
            this.TabPage2.Controls.Add(this.Label4);
            this.TabPage2.Controls.Add(this.Label2);
            this.TabPage2.Controls.Add(this.txtDatabaseName);
            this.TabPage2.Controls.Add(this.txtInstance);
            this.TabPage2.Controls.Add(this.txtServer);
            this.TabPage2.Location = new System.Drawing.Point(4, 24);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage2.Size = new System.Drawing.Size(442, 295);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "DB Details";
            this.TabPage2.UseVisualStyleBackColor = true;
            //
            //Label5
            //
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(79, 150);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(97, 15);
            this.Label5.TabIndex = 1;
            this.Label5.Text = "Database Name";
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(85, 113);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(90, 15);
            this.Label4.TabIndex = 1;
            this.Label4.Text = "Instance Name";
            //
            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(100, 75);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(76, 15);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "ServerName";
            //
            //txtDatabaseName
            //
            this.txtDatabaseName.Location = new System.Drawing.Point(184, 148);
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(172, 21);
            this.txtDatabaseName.TabIndex = 0;
            this.txtDatabaseName.Text = "GOIWOWOAS";
            //
            //txtInstance
            //
            this.txtInstance.Location = new System.Drawing.Point(182, 111);
            this.txtInstance.Name = "txtInstance";
            this.txtInstance.Size = new System.Drawing.Size(172, 21);
            this.txtInstance.TabIndex = 0;
            this.txtInstance.Text = "SQLExpress";
            //
            //txtServer
            //
            this.txtServer.Location = new System.Drawing.Point(184, 73);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(172, 21);
            this.txtServer.TabIndex = 0;
            this.txtServer.Text = "localhost";
            //
            //TabPage1
            //
            this.TabPage1.Controls.Add(this.lblStatus);
            this.TabPage1.Controls.Add(this.btnImport);
            this.TabPage1.Controls.Add(this.btnOpenExcel);
            this.TabPage1.Controls.Add(this.lblFileName);
            this.TabPage1.Controls.Add(this.Label1);
            this.TabPage1.Controls.Add(this.cmbTableNames);
            this.TabPage1.Location = new System.Drawing.Point(4, 24);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage1.Size = new System.Drawing.Size(442, 295);
            this.TabPage1.TabIndex = 0;
            this.TabPage1.Text = "Excel Data Imports";
            this.TabPage1.UseVisualStyleBackColor = true;
            //
            //lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(13, 263);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 15);
            this.lblStatus.TabIndex = 4;
            //
            //btnImport
            //
            this.btnImport.Location = new System.Drawing.Point(82, 153);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(141, 25);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "Start";
            this.btnImport.UseVisualStyleBackColor = true;
            //
            //btnOpenExcel
            //
            this.btnOpenExcel.Location = new System.Drawing.Point(82, 69);
            this.btnOpenExcel.Name = "btnOpenExcel";
            this.btnOpenExcel.Size = new System.Drawing.Size(141, 25);
            this.btnOpenExcel.TabIndex = 3;
            this.btnOpenExcel.Text = "Open a Excel File";
            this.btnOpenExcel.UseVisualStyleBackColor = true;
            //
            //lblFileName
            //
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(78, 98);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(59, 15);
            this.lblFileName.TabIndex = 2;
            this.lblFileName.Text = "Filename";
            //
            //Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(9, 30);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(64, 15);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Addresses";
            //
            //cmbTableNames
            //
            this.cmbTableNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTableNames.FormattingEnabled = true;
            this.cmbTableNames.Items.AddRange(new object[] {
            "tblAddress",
            "tblSectionMaster",
            "tblEmailSave"});
            this.cmbTableNames.Location = new System.Drawing.Point(82, 27);
            this.cmbTableNames.Name = "cmbTableNames";
            this.cmbTableNames.Size = new System.Drawing.Size(140, 23);
            this.cmbTableNames.TabIndex = 0;
            //
            //TabPage3
            //
            this.TabPage3.Controls.Add(this.Button2);
            this.TabPage3.Controls.Add(this.btShrinkDB);
            this.TabPage3.Controls.Add(this.GroupBox1);
            this.TabPage3.Controls.Add(this.Button1);
            this.TabPage3.Controls.Add(this.Label7);
            this.TabPage3.Controls.Add(this.txtDBTrFilePath);
            this.TabPage3.Controls.Add(this.btnSelTrDBFile);
            this.TabPage3.Controls.Add(this.btnCreateLogin);
            this.TabPage3.Controls.Add(this.btnRestoreDatabase);
            this.TabPage3.Controls.Add(this.txtDBFilePath);
            this.TabPage3.Controls.Add(this.Label3);
            this.TabPage3.Controls.Add(this.btnSelPrDBFile);
            this.TabPage3.Location = new System.Drawing.Point(4, 24);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage3.Size = new System.Drawing.Size(442, 295);
            this.TabPage3.TabIndex = 2;
            this.TabPage3.Text = "Database";
            this.TabPage3.UseVisualStyleBackColor = true;
            //
            //Button2
            //
            this.Button2.Location = new System.Drawing.Point(231, 261);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(165, 25);
            this.Button2.TabIndex = 12;
            this.Button2.Text = "DatabaseName";
            this.Button2.UseVisualStyleBackColor = true;
            //
            //btShrinkDB
            //
            this.btShrinkDB.Location = new System.Drawing.Point(32, 261);
            this.btShrinkDB.Name = "btShrinkDB";
            this.btShrinkDB.Size = new System.Drawing.Size(118, 25);
            this.btShrinkDB.TabIndex = 11;
            this.btShrinkDB.Text = "Shrnik Database";
            this.btShrinkDB.UseVisualStyleBackColor = true;
            //
            //GroupBox1
            //
            this.GroupBox1.Controls.Add(this.btnEnableSQLBrowser);
            this.GroupBox1.Controls.Add(this.btnEnableTCP);
            this.GroupBox1.Controls.Add(this.btnAddFirewall);
            this.GroupBox1.Controls.Add(this.btnEnableRemote);
            this.GroupBox1.Location = new System.Drawing.Point(9, 169);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(420, 86);
            this.GroupBox1.TabIndex = 10;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Connectivity";
            //
            //btnEnableSQLBrowser
            //
            this.btnEnableSQLBrowser.Location = new System.Drawing.Point(222, 22);
            this.btnEnableSQLBrowser.Name = "btnEnableSQLBrowser";
            this.btnEnableSQLBrowser.Size = new System.Drawing.Size(165, 23);
            this.btnEnableSQLBrowser.TabIndex = 13;
            this.btnEnableSQLBrowser.Text = "Enable SQL Browser";
            this.btnEnableSQLBrowser.UseVisualStyleBackColor = true;
            //
            //btnEnableTCP
            //
            this.btnEnableTCP.Location = new System.Drawing.Point(21, 52);
            this.btnEnableTCP.Name = "btnEnableTCP";
            this.btnEnableTCP.Size = new System.Drawing.Size(167, 23);
            this.btnEnableTCP.TabIndex = 12;
            this.btnEnableTCP.Text = "Enable TCP";
            this.btnEnableTCP.UseVisualStyleBackColor = true;
            //
            //btnAddFirewall
            //
            this.btnAddFirewall.Location = new System.Drawing.Point(222, 52);
            this.btnAddFirewall.Name = "btnAddFirewall";
            this.btnAddFirewall.Size = new System.Drawing.Size(167, 23);
            this.btnAddFirewall.TabIndex = 1;
            this.btnAddFirewall.Text = "Add Firewall Exceptions";
            this.btnAddFirewall.UseVisualStyleBackColor = true;
            //
            //btnEnableRemote
            //
            this.btnEnableRemote.Location = new System.Drawing.Point(21, 22);
            this.btnEnableRemote.Name = "btnEnableRemote";
            this.btnEnableRemote.Size = new System.Drawing.Size(167, 23);
            this.btnEnableRemote.TabIndex = 0;
            this.btnEnableRemote.Text = "Enable Remote Connection";
            this.btnEnableRemote.UseVisualStyleBackColor = true;
            //
            //Button1
            //
            this.Button1.Location = new System.Drawing.Point(7, 3);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(121, 27);
            this.Button1.TabIndex = 9;
            this.Button1.Text = "Detach Database";
            this.Button1.UseVisualStyleBackColor = true;
            //
            //Label7
            //
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(7, 82);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(144, 15);
            this.Label7.TabIndex = 8;
            this.Label7.Text = "Select Database Log File";
            //
            //txtDBTrFilePath
            //
            this.txtDBTrFilePath.Location = new System.Drawing.Point(8, 100);
            this.txtDBTrFilePath.Name = "txtDBTrFilePath";
            this.txtDBTrFilePath.Size = new System.Drawing.Size(349, 21);
            this.txtDBTrFilePath.TabIndex = 7;
            //
            //btnSelTrDBFile
            //
            this.btnSelTrDBFile.Location = new System.Drawing.Point(365, 97);
            this.btnSelTrDBFile.Name = "btnSelTrDBFile";
            this.btnSelTrDBFile.Size = new System.Drawing.Size(70, 28);
            this.btnSelTrDBFile.TabIndex = 6;
            this.btnSelTrDBFile.Text = "Browse";
            this.btnSelTrDBFile.UseVisualStyleBackColor = true;
            //
            //btnCreateLogin
            //
            this.btnCreateLogin.Location = new System.Drawing.Point(343, 7);
            this.btnCreateLogin.Name = "btnCreateLogin";
            this.btnCreateLogin.Size = new System.Drawing.Size(89, 27);
            this.btnCreateLogin.TabIndex = 5;
            this.btnCreateLogin.Text = "Create Login";
            this.btnCreateLogin.UseVisualStyleBackColor = true;
            //
            //btnRestoreDatabase
            //
            this.btnRestoreDatabase.Location = new System.Drawing.Point(135, 138);
            this.btnRestoreDatabase.Name = "btnRestoreDatabase";
            this.btnRestoreDatabase.Size = new System.Drawing.Size(175, 25);
            this.btnRestoreDatabase.TabIndex = 3;
            this.btnRestoreDatabase.Text = "Restore as active Database";
            this.btnRestoreDatabase.UseVisualStyleBackColor = true;
            //
            //txtDBFilePath
            //
            this.txtDBFilePath.Location = new System.Drawing.Point(7, 55);
            this.txtDBFilePath.Name = "txtDBFilePath";
            this.txtDBFilePath.Size = new System.Drawing.Size(349, 21);
            this.txtDBFilePath.TabIndex = 2;
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(6, 39);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(165, 15);
            this.Label3.TabIndex = 1;
            this.Label3.Text = "Select Primary Database File";
            //
            //btnSelPrDBFile
            //
            this.btnSelPrDBFile.Location = new System.Drawing.Point(364, 55);
            this.btnSelPrDBFile.Name = "btnSelPrDBFile";
            this.btnSelPrDBFile.Size = new System.Drawing.Size(70, 28);
            this.btnSelPrDBFile.TabIndex = 0;
            this.btnSelPrDBFile.Text = "Browse";
            this.btnSelPrDBFile.UseVisualStyleBackColor = true;
            //
            //TabPage4
            //
            this.TabPage4.Controls.Add(this.btnShareFolders);
            this.TabPage4.Controls.Add(this.btnDocFoldersecurity);
            this.TabPage4.Controls.Add(this.btnDBFolderSec);
            this.TabPage4.Controls.Add(this.Label8);
            this.TabPage4.Controls.Add(this.txtDocumentStoreFolderPath);
            this.TabPage4.Controls.Add(this.btnBrowseDocuments);
            this.TabPage4.Controls.Add(this.txtDBFilesFolderPath);
            this.TabPage4.Controls.Add(this.Label9);
            this.TabPage4.Controls.Add(this.btnBrowseDBFiles);
            this.TabPage4.Location = new System.Drawing.Point(4, 24);
            this.TabPage4.Name = "TabPage4";
            this.TabPage4.Size = new System.Drawing.Size(442, 295);
            this.TabPage4.TabIndex = 3;
            this.TabPage4.Text = "Security";
            this.TabPage4.UseVisualStyleBackColor = true;
            //
            //btnShareFolders
            //
            this.btnShareFolders.Location = new System.Drawing.Point(111, 177);
            this.btnShareFolders.Name = "btnShareFolders";
            this.btnShareFolders.Size = new System.Drawing.Size(223, 25);
            this.btnShareFolders.TabIndex = 15;
            this.btnShareFolders.Text = "Share the Folders";
            this.btnShareFolders.UseVisualStyleBackColor = true;
            //
            //btnDocFoldersecurity
            //
            this.btnDocFoldersecurity.Location = new System.Drawing.Point(111, 145);
            this.btnDocFoldersecurity.Name = "btnDocFoldersecurity";
            this.btnDocFoldersecurity.Size = new System.Drawing.Size(223, 25);
            this.btnDocFoldersecurity.TabIndex = 15;
            this.btnDocFoldersecurity.Text = "Release Document  Store Security";
            this.btnDocFoldersecurity.UseVisualStyleBackColor = true;
            //
            //btnDBFolderSec
            //
            this.btnDBFolderSec.Location = new System.Drawing.Point(112, 112);
            this.btnDBFolderSec.Name = "btnDBFolderSec";
            this.btnDBFolderSec.Size = new System.Drawing.Size(222, 25);
            this.btnDBFolderSec.TabIndex = 15;
            this.btnDBFolderSec.Text = "Release Database Folder Security";
            this.btnDBFolderSec.UseVisualStyleBackColor = true;
            //
            //Label8
            //
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(9, 53);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(161, 15);
            this.Label8.TabIndex = 14;
            this.Label8.Text = "Select Document Store Path";
            //
            //txtDocumentStoreFolderPath
            //
            this.txtDocumentStoreFolderPath.Location = new System.Drawing.Point(10, 72);
            this.txtDocumentStoreFolderPath.Name = "txtDocumentStoreFolderPath";
            this.txtDocumentStoreFolderPath.Size = new System.Drawing.Size(349, 21);
            this.txtDocumentStoreFolderPath.TabIndex = 13;
            //
            //btnBrowseDocuments
            //
            this.btnBrowseDocuments.Location = new System.Drawing.Point(367, 68);
            this.btnBrowseDocuments.Name = "btnBrowseDocuments";
            this.btnBrowseDocuments.Size = new System.Drawing.Size(70, 28);
            this.btnBrowseDocuments.TabIndex = 12;
            this.btnBrowseDocuments.Text = "Browse";
            this.btnBrowseDocuments.UseVisualStyleBackColor = true;
            //
            //txtDBFilesFolderPath
            //
            this.txtDBFilesFolderPath.Location = new System.Drawing.Point(9, 27);
            this.txtDBFilesFolderPath.Name = "txtDBFilesFolderPath";
            this.txtDBFilesFolderPath.Size = new System.Drawing.Size(349, 21);
            this.txtDBFilesFolderPath.TabIndex = 11;
            //
            //Label9
            //
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(8, 10);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(153, 15);
            this.Label9.TabIndex = 10;
            this.Label9.Text = "Select Database Files path";
            //
            //btnBrowseDBFiles
            //
            this.btnBrowseDBFiles.Location = new System.Drawing.Point(366, 27);
            this.btnBrowseDBFiles.Name = "btnBrowseDBFiles";
            this.btnBrowseDBFiles.Size = new System.Drawing.Size(70, 28);
            this.btnBrowseDBFiles.TabIndex = 9;
            this.btnBrowseDBFiles.Text = "Browse";
            this.btnBrowseDBFiles.UseVisualStyleBackColor = true;
            //
            //TabPage5
            //
            this.TabPage5.Controls.Add(this.txtAdminPass);
            this.TabPage5.Controls.Add(this.Label6);
            this.TabPage5.Controls.Add(this.txtDBName);
            this.TabPage5.Controls.Add(this.Label10);
            this.TabPage5.Controls.Add(this.cmdChangeDB);
            this.TabPage5.Controls.Add(this.txtSQLInstance);
            this.TabPage5.Controls.Add(this.txtDBPath);
            this.TabPage5.Controls.Add(this.lblpassword);
            this.TabPage5.Controls.Add(this.lblusername);
            this.TabPage5.Location = new System.Drawing.Point(4, 24);
            this.TabPage5.Name = "TabPage5";
            this.TabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage5.Size = new System.Drawing.Size(442, 295);
            this.TabPage5.TabIndex = 4;
            this.TabPage5.Text = "DBPath";
            this.TabPage5.UseVisualStyleBackColor = true;
            //
            //txtAdminPass
            //
            this.txtAdminPass.Location = new System.Drawing.Point(199, 163);
            this.txtAdminPass.Name = "txtAdminPass";
            this.txtAdminPass.PasswordChar = Convert.ToChar("*");
            this.txtAdminPass.Size = new System.Drawing.Size(98, 21);
            this.txtAdminPass.TabIndex = 20;
            //
            //Label6
            //
            this.Label6.AutoSize = true;
            this.Label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.Label6.Location = new System.Drawing.Point(95, 168);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(107, 13);
            this.Label6.TabIndex = 19;
            this.Label6.Text = "Admin Password: ";
            //
            //txtDBName
            //
            this.txtDBName.Location = new System.Drawing.Point(199, 137);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Size = new System.Drawing.Size(98, 21);
            this.txtDBName.TabIndex = 18;
            //
            //Label10
            //
            this.Label10.AutoSize = true;
            this.Label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.Label10.Location = new System.Drawing.Point(95, 142);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(109, 13);
            this.Label10.TabIndex = 17;
            this.Label10.Text = "Database Name : ";
            //
            //cmdChangeDB
            //
            this.cmdChangeDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.cmdChangeDB.Location = new System.Drawing.Point(175, 189);
            this.cmdChangeDB.Name = "cmdChangeDB";
            this.cmdChangeDB.Size = new System.Drawing.Size(75, 23);
            this.cmdChangeDB.TabIndex = 16;
            this.cmdChangeDB.TabStop = false;
            this.cmdChangeDB.Text = "Set Paths";
            this.cmdChangeDB.UseVisualStyleBackColor = true;
            //
            //txtSQLInstance
            //
            this.txtSQLInstance.Location = new System.Drawing.Point(199, 111);
            this.txtSQLInstance.Name = "txtSQLInstance";
            this.txtSQLInstance.Size = new System.Drawing.Size(98, 21);
            this.txtSQLInstance.TabIndex = 15;
            this.txtSQLInstance.Text = "SQLExpress";
            //
            //txtDBPath
            //
            this.txtDBPath.Location = new System.Drawing.Point(199, 82);
            this.txtDBPath.Name = "txtDBPath";
            this.txtDBPath.Size = new System.Drawing.Size(171, 21);
            this.txtDBPath.TabIndex = 14;
            this.txtDBPath.Text = "Server";
            //
            //lblpassword
            //
            this.lblpassword.AutoSize = true;
            this.lblpassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.lblpassword.Location = new System.Drawing.Point(72, 116);
            this.lblpassword.Name = "lblpassword";
            this.lblpassword.Size = new System.Drawing.Size(132, 13);
            this.lblpassword.TabIndex = 13;
            this.lblpassword.Text = "SQL Instance Name : ";
            //
            //lblusername
            //
            this.lblusername.AutoSize = true;
            this.lblusername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.lblusername.Location = new System.Drawing.Point(90, 88);
            this.lblusername.Name = "lblusername";
            this.lblusername.Size = new System.Drawing.Size(114, 13);
            this.lblusername.TabIndex = 12;
            this.lblusername.Text = "Database Server : ";
            //
            //OpenFileDialog1
            //
            this.OpenFileDialog1.FileName = "OpenFileDialog1";
            //
            //OpenFileDialog2
            //
            this.OpenFileDialog2.FileName = "OpenFileDialog1";
            //
            //TabPage6
            //
            this.TabPage6.Controls.Add(this.Label11);
            this.TabPage6.Controls.Add(this.txtDBRestoreName);
            this.TabPage6.Controls.Add(this.txtRestoreDBPath);
            this.TabPage6.Controls.Add(this.Button3);
            this.TabPage6.Location = new System.Drawing.Point(4, 24);
            this.TabPage6.Name = "TabPage6";
            this.TabPage6.Size = new System.Drawing.Size(442, 295);
            this.TabPage6.TabIndex = 5;
            this.TabPage6.Text = "Restore";
            this.TabPage6.UseVisualStyleBackColor = true;
            //
            //Label11
            //
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(17, 82);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(96, 15);
            this.Label11.TabIndex = 8;
            this.Label11.Text = "Backup file Parh";
            //
            //txtDBRestoreName
            //
            this.txtDBRestoreName.Location = new System.Drawing.Point(17, 142);
            this.txtDBRestoreName.Name = "txtDBRestoreName";
            this.txtDBRestoreName.Size = new System.Drawing.Size(101, 21);
            this.txtDBRestoreName.TabIndex = 6;
            //
            //txtRestoreDBPath
            //
            this.txtRestoreDBPath.Location = new System.Drawing.Point(17, 100);
            this.txtRestoreDBPath.Name = "txtRestoreDBPath";
            this.txtRestoreDBPath.Size = new System.Drawing.Size(408, 21);
            this.txtRestoreDBPath.TabIndex = 7;
            //
            //Button3
            //
            this.Button3.Location = new System.Drawing.Point(275, 165);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(109, 47);
            this.Button3.TabIndex = 5;
            this.Button3.Text = "Restore Databse";
            this.Button3.UseVisualStyleBackColor = true;
            //
            //frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 15.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 322);
            this.Controls.Add(this.TabControl1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IWOW Utilities";
            this.TabControl1.ResumeLayout(false);
            this.TabPage2.ResumeLayout(false);
            this.TabPage2.PerformLayout();
            this.TabPage1.ResumeLayout(false);
            this.TabPage1.PerformLayout();
            this.TabPage3.ResumeLayout(false);
            this.TabPage3.PerformLayout();
            this.GroupBox1.ResumeLayout(false);
            this.TabPage4.ResumeLayout(false);
            this.TabPage4.PerformLayout();
            this.TabPage5.ResumeLayout(false);
            this.TabPage5.PerformLayout();
            this.TabPage6.ResumeLayout(false);
            this.TabPage6.PerformLayout();
            this.ResumeLayout(false);
		}
        internal virtual TabControl TabControl1 { get; set; }
        internal virtual TabPage TabPage1 { get; set; }
        internal virtual Label Label1 { get; set; }
        internal virtual ComboBox cmbTableNames { get; set; }
        internal virtual TabPage TabPage2 { get; set; }
        internal virtual Button btnImport {
            get { return _btnImport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnImport != null) {
                    _btnImport.Click -= Button2_Click;
                }
                _btnImport = value;
                if (_btnImport != null) {
                    _btnImport.Click += Button2_Click;
                }
            }
        }
        internal virtual Button btnOpenExcel
        {
            get { return _btnOpenExcel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnOpenExcel != null) {
                    _btnOpenExcel.Click -= Button1_Click;
                }
                _btnOpenExcel = value;
                if (_btnOpenExcel != null) {
                    _btnOpenExcel.Click += Button1_Click;
                }
            }
        }
        internal virtual Label lblFileName { get; set; }
        internal virtual OpenFileDialog OpenFileDialog1 {
            get { return _OpenFileDialog1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_OpenFileDialog1 != null) {
                    _OpenFileDialog1.FileOk -= OpenFileDialog1_FileOk;
                }
                _OpenFileDialog1 = value;
                if (_OpenFileDialog1 != null) {
                    _OpenFileDialog1.FileOk += OpenFileDialog1_FileOk;
                }
            }
        }
        internal virtual Label Label5 { get; set; }
        internal virtual Label Label4 { get; set; }
        internal virtual Label Label2 { get; set; }
        internal virtual TextBox txtDatabaseName { get; set; }
        internal virtual TextBox txtInstance { get; set; }
        internal virtual TextBox txtServer { get; set; }
        internal virtual Label lblStatus { get; set; }
        internal virtual TabPage TabPage3 { get; set; }
        internal virtual Button btnRestoreDatabase {
            get { return _btnRestoreDatabase; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnRestoreDatabase != null) {
                    _btnRestoreDatabase.Click -= Button4_Click;
                }
                _btnRestoreDatabase = value;
                if (_btnRestoreDatabase != null) {
                    _btnRestoreDatabase.Click += Button4_Click;
                }
            }
        }
        internal virtual TextBox txtDBFilePath { get; set; }
        internal virtual Label Label3 { get; set; }
        internal virtual Button btnSelPrDBFile {
            get { return _btnSelPrDBFile; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnSelPrDBFile != null) {
                    _btnSelPrDBFile.Click -= Button3_Click;
                }
                _btnSelPrDBFile = value;
                if (_btnSelPrDBFile != null) {
                    _btnSelPrDBFile.Click += Button3_Click;
                }
            }
        }
        internal virtual FolderBrowserDialog FolderBrowserDialog1 {
            get { return _FolderBrowserDialog1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_FolderBrowserDialog1 != null) {
                    _FolderBrowserDialog1.HelpRequest -= FolderBrowserDialog1_HelpRequest;
                }
                _FolderBrowserDialog1 = value;
                if (_FolderBrowserDialog1 != null) {
                    _FolderBrowserDialog1.HelpRequest += FolderBrowserDialog1_HelpRequest;
                }
            }
        }
        internal virtual Button btnCreateLogin {
            get { return _btnCreateLogin; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnCreateLogin != null) {
                    _btnCreateLogin.Click -= btnCreateLogin_Click;
                }
                _btnCreateLogin = value;
                if (_btnCreateLogin != null) {
                    _btnCreateLogin.Click += btnCreateLogin_Click;
                }
            }
        }
        internal virtual Label Label7 { get; set; }
        internal virtual TextBox txtDBTrFilePath { get; set; }
        internal virtual Button btnSelTrDBFile {
            get { return _btnSelTrDBFile; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnSelTrDBFile != null) {
                    _btnSelTrDBFile.Click -= Button5_Click_1;
                }
                _btnSelTrDBFile = value;
                if (_btnSelTrDBFile != null) {
                    _btnSelTrDBFile.Click += Button5_Click_1;
                }
            }
        }
        internal virtual OpenFileDialog OpenFileDialog2 {
            get { return _OpenFileDialog2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_OpenFileDialog2 != null) {
                    _OpenFileDialog2.FileOk -= OpenFileDialog2_FileOk;
                }
                _OpenFileDialog2 = value;
                if (_OpenFileDialog2 != null) {
                    _OpenFileDialog2.FileOk += OpenFileDialog2_FileOk;
                }
            }
        }
        internal virtual Button Button1 {
            get { return _Button1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_Button1 != null) {
                    _Button1.Click -= Button1_Click_1;
                }
                _Button1 = value;
                if (_Button1 != null) {
                    _Button1.Click += Button1_Click_1;
                }
            }
        }
        internal virtual TabPage TabPage4 { get; set; }
        internal virtual Label Label8 { get; set; }
        internal virtual TextBox txtDocumentStoreFolderPath { get; set; }
        internal virtual Button btnBrowseDocuments {
            get { return _btnBrowseDocuments; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnBrowseDocuments != null) {
                    _btnBrowseDocuments.Click -= btnBrowseDocuments_Click;
                }
                _btnBrowseDocuments = value;
                if (_btnBrowseDocuments != null) {
                    _btnBrowseDocuments.Click += btnBrowseDocuments_Click;
                }
            }
        }
        internal virtual TextBox txtDBFilesFolderPath { get; set; }
        internal virtual Label Label9 { get; set; }
        internal virtual Button btnBrowseDBFiles {
            get { return _btnBrowseDBFiles; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnBrowseDBFiles != null) {
                    _btnBrowseDBFiles.Click -= Button3_Click_1;
                }
                _btnBrowseDBFiles = value;
                if (_btnBrowseDBFiles != null) {
                    _btnBrowseDBFiles.Click += Button3_Click_1;
                }
            }
        }
        internal virtual Button btnShareFolders {
            get { return _btnShareFolders; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnShareFolders != null) {
                    _btnShareFolders.Click -= btnShareFolders_Click;
                }
                _btnShareFolders = value;
                if (_btnShareFolders != null) {
                    _btnShareFolders.Click += btnShareFolders_Click;
                }
            }
        }
        internal virtual Button btnDocFoldersecurity {
            get { return _btnDocFoldersecurity; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnDocFoldersecurity != null) {
                    _btnDocFoldersecurity.Click -= btnDocFoldersecurity_Click;
                }
                _btnDocFoldersecurity = value;
                if (_btnDocFoldersecurity != null) {
                    _btnDocFoldersecurity.Click += btnDocFoldersecurity_Click;
                }
            }
        }
        internal virtual Button btnDBFolderSec {
            get { return _btnDBFolderSec; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnDBFolderSec != null) {
                    _btnDBFolderSec.Click -= btnDBFolderSec_Click_1;
                }
                _btnDBFolderSec = value;
                if (_btnDBFolderSec != null) {
                    _btnDBFolderSec.Click += btnDBFolderSec_Click_1;
                }
            }
        }
        internal virtual GroupBox GroupBox1 { get; set; }
        internal virtual Button btnEnableRemote {
            get { return _btnEnableRemote; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnEnableRemote != null) {
                    _btnEnableRemote.Click -= btnEnableRemote_Click_1;
                }
                _btnEnableRemote = value;
                if (_btnEnableRemote != null) {
                    _btnEnableRemote.Click += btnEnableRemote_Click_1;
                }
            }
        }
        internal virtual Button btnAddFirewall {
            get { return _btnAddFirewall; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnAddFirewall != null) {
                    _btnAddFirewall.Click -= btnAddFirewall_Click_2;
                }
                _btnAddFirewall = value;
                if (_btnAddFirewall != null) {
                    _btnAddFirewall.Click += btnAddFirewall_Click_2;
                }
            }
        }
        internal virtual FolderBrowserDialog FolderBrowserDialog2 {
            get { return _FolderBrowserDialog2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_FolderBrowserDialog2 != null) {
                    _FolderBrowserDialog2.HelpRequest -= FolderBrowserDialog2_HelpRequest;
                }
                _FolderBrowserDialog2 = value;
                if (_FolderBrowserDialog2 != null) {
                    _FolderBrowserDialog2.HelpRequest += FolderBrowserDialog2_HelpRequest;
                }
            }
        }
        internal virtual Button btShrinkDB {
            get { return _btShrinkDB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btShrinkDB != null) {
                    _btShrinkDB.Click -= btShrinkDB_Click;
                }
                _btShrinkDB = value;
                if (_btShrinkDB != null) {
                    _btShrinkDB.Click += btShrinkDB_Click;
                }
            }
        }
        internal virtual Button btnEnableTCP {
            get { return _btnEnableTCP; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnEnableTCP != null) {
                    _btnEnableTCP.Click -= btnEnableTCP_Click;
                }
                _btnEnableTCP = value;
                if (_btnEnableTCP != null) {
                    _btnEnableTCP.Click += btnEnableTCP_Click;
                }
            }
        }
        internal virtual Button btnEnableSQLBrowser {
            get { return _btnEnableSQLBrowser; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_btnEnableSQLBrowser != null) {
                    _btnEnableSQLBrowser.Click -= btnEnableSQLBrowser_Click;
                }
                _btnEnableSQLBrowser = value;
                if (_btnEnableSQLBrowser != null) {
                    _btnEnableSQLBrowser.Click += btnEnableSQLBrowser_Click;
                }
            }
        }
        internal virtual TabPage TabPage5 { get; set; }
        internal virtual TextBox txtAdminPass { get; set; }
        internal virtual Label Label6 { get; set; }
        internal virtual TextBox txtDBName { get; set; }
        internal virtual Label Label10 { get; set; }
        internal virtual Button cmdChangeDB {
            get { return _cmdChangeDB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_cmdChangeDB != null) {
                    _cmdChangeDB.Click -= cmdChangeDB_Click;
                }
                _cmdChangeDB = value;
                if (_cmdChangeDB != null) {
                    _cmdChangeDB.Click += cmdChangeDB_Click;
                }
            }
        }
        internal virtual TextBox txtSQLInstance { get; set; }
        internal virtual TextBox txtDBPath { get; set; }
        internal virtual Label lblpassword { get; set; }
        internal virtual Label lblusername { get; set; }
        internal virtual Button Button2 {
            get { return _Button2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_Button2 != null) {
                    _Button2.Click -= Button2_Click_1;
                }
                _Button2 = value;
                if (_Button2 != null) {
                    _Button2.Click += Button2_Click_1;
                }
            }
        }
        internal virtual TabPage TabPage6 { get; set; }
        internal virtual Label Label11 {
            get { return _Label11; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_Label11 != null) {
                    _Label11.Click -= Label11_Click;
                }
                _Label11 = value;
                if (_Label11 != null) {
                    _Label11.Click += Label11_Click;
                }
            }
        }
        internal virtual TextBox txtDBRestoreName {
            get { return _txtDBRestoreName; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_txtDBRestoreName != null) {
                    _txtDBRestoreName.TextChanged -= txtDBRestoreName_TextChanged;
                }
                _txtDBRestoreName = value;
                if (_txtDBRestoreName != null) {
                    _txtDBRestoreName.TextChanged += txtDBRestoreName_TextChanged;
                }
            }
        }
        internal virtual TextBox txtRestoreDBPath {
            get { return _txtRestoreDBPath; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_txtRestoreDBPath != null) {
                    _txtRestoreDBPath.TextChanged -= txtRestoreDBPath_TextChanged;
                }
                _txtRestoreDBPath = value;
                if (_txtRestoreDBPath != null) {
                    _txtRestoreDBPath.TextChanged += txtRestoreDBPath_TextChanged;
                }
            }
        }
        internal virtual Button Button3 {
            get { return _Button3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
	            set {
                if (_Button3 != null) {
                    _Button3.Click -= Button3_Click_2;
                }
                _Button3 = value;
                if (_Button3 != null) {
                    _Button3.Click += Button3_Click_2;
                }
            }
        }

	private void Button1_Click(System.Object sender, System.EventArgs e)
	{
		OpenFileDialog1.Filter = "Excel |*.xls*";
		OpenFileDialog1.FileName = "Select File Name";
		OpenFileDialog1.ShowDialog();
		
		lblFileName.Text = OpenFileDialog1.FileName;
	}

    public void changeServerDetails()
    {
        My.MySettingsProperty.Settings.server = txtServer.Text;
        My.MySettingsProperty.Settings.instance = txtInstance.Text;
        My.MySettingsProperty.Settings.DB = txtDatabaseName.Text;
    }
	
	private void Button2_Click(System.Object sender, System.EventArgs e)
	{
		Excel.Application objApp = new Excel.Application();
		
		SqlTransaction tr = null;

		if ((!My.MyProject.Computer.FileSystem.FileExists(lblFileName.Text)))
		{
			Interaction.MsgBox("the selected file do not exits");
			objApp.Quit();
			return;
		}
		bool sheetExists = false;
		Excel.Workbook objBook = objApp.Workbooks.Open(lblFileName.Text);
		if (cmbTableNames.Text == "") {
			Interaction.MsgBox("Data base Table Name not selected");
			cmbTableNames.Focus();
			objApp.Quit();
			return;
		}
		
		foreach (dynamic objsheets in objBook.Sheets) {
			if (objsheets.name == cmbTableNames.Text) {
				sheetExists = true;
				break;
			}
		}

        if (!sheetExists)
        {
            Interaction.MsgBox("The File does not contain sheet names as: " + cmbTableNames.Text);
            objApp.Quit();
            return;
        }
        Excel.Worksheet objSheet = (Excel.Worksheet)objBook.Sheets[cmbTableNames.Text];
        string[] arr = null;

        switch (cmbTableNames.Text)
        {
            case "tblAddress":
                arr = Strings.Split("ID,ToWhom,HedOfOfficeOPost,HedOfOfficeOPostEng,OfficeName,OfficeNameEng,Address1,Address1Eng,HQ,HQEng,PIN,email,Officer,OfficerEng,SortIndex,isActive", ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
                break;
            case "tblSectionMaster":
                arr = Strings.Split("pk_section_id,section,section_m,section_category,section_incharge,file_folder,sort_index,isActive", ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
                break;
            case "tblEmailSave":
                arr = Strings.Split("pk_email_id,short_name,email_address", ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
                break;
        }
        if (modUtilities.cnTr.State == ConnectionState.Open)
            modUtilities.cnTr.Close();
        if (modUtilities.cnTr.State != ConnectionState.Open)
        {
            modUtilities.cnTr.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=" + txtDatabaseName.Text + ";User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
            try
            {
                modUtilities.cnTr.Open();
                tr = modUtilities.cnTr.BeginTransaction(IsolationLevel.ReadUncommitted, "AddressUpdate");
            }
            catch (SqlException excp)
            {
                Interaction.MsgBox("Data base cannot connected\r\n" + excp.Message);
                objApp.Quit();
                return;
            }
        }
        if (modUtilities.cn.State == ConnectionState.Open)
            modUtilities.cn.Close();
        if (modUtilities.cn.State != ConnectionState.Open)
        {
              modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=" + txtDatabaseName.Text + ";User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
            try
            {
                  modUtilities.cn.Open();
            }
            catch (Exception excp)
            {
                Interaction.MsgBox("Data base cannot connected\r\n" + excp.Message);
                objApp.Quit();
                return;
            }
        }
        long row = 0;
        long col = 0;
        try
        {
            for (long headerCell = 1, lastColumn = Information.UBound(arr, 1) + 1; headerCell <= lastColumn; headerCell++)
            {
                if (!(objSheet.Cells[1, headerCell].value == arr[headerCell - 1]))
                {
                    Interaction.MsgBox("Excel file invalid for import: the columns names do not match\r\n" + arr[headerCell - 1] + ":" + objSheet.Cells[1, headerCell].value);
                    objBook.Saved = true;
                    objApp.Quit();
                    return;
                }
			}
			
			string valueList = "";
			string setList = "";
			for (row = 2; row <= 1000; row++) {
				if (Conversions.ToString(objSheet.Cells[row, 1].value) == "STOP") {
					break;
				}
				
				valueList = "";
				setList = "";
				for (col = 1; col <= 50; col++) {
					if (Conversions.ToString(objSheet.Cells[1, col].value) == "STOP") {
						break;
					}
					
					if (col > 1) {
						if (valueList == "") {
							if (Conversions.ToString(objSheet.Cells[row, col].value) == "NULL") {
								valueList = "NULL";
							} else {
								valueList = "N'" + Conversions.ToString(objSheet.Cells[row, col].value).Replace("'", "''") + "'";
							}
						} else if (Conversions.ToString(objSheet.Cells[row, col].value) == "NULL") {
							valueList += ", NULL";
                        } else
                        {
                            valueList = valueList + ",N'" + Conversions.ToString(objSheet.Cells[row, col].value).Replace("'", "''") + "'";
                        }
                    }

                    if (col > 1)
                    {
                        if (setList == "")
                        {
                            if (Conversions.ToString(objSheet.Cells[row, col].value) == "NULL")
                            {
                                setList = arr[col - 1] + "=NULL";
                            }
                            else
                            {
                                setList = arr[col - 1] + "=N'" + Conversions.ToString(objSheet.Cells[row, col].value).Replace("'", "''") + "'";
                            }
                        }
                        else if (Conversions.ToString(objSheet.Cells[row, col].value) == "NULL")
                        {
                            setList = setList + ", " + arr[col - 1] + "=NULL";
                        }
                        else
                        {
                            setList = setList + ", " + arr[col - 1] + "=N'" + Conversions.ToString(objSheet.Cells[row, col].value).Replace("'", "''") + "'";
                        }
                    }

                    My.MyProject.Application.DoEvents();
				}
				lblStatus.Text = "Row: " + Conversions.ToString(row);
                if (modUtilities.DoesExists(cmbTableNames.Text, arr[0], Conversions.ToLong(objSheet.Cells[row, 1].value)))
                {
                    modUtilities.ExecuteSQL("Update " + cmbTableNames.Text + " set " + setList + " Where " + arr[0] + " = " + Conversions.ToString(Conversions.ToLong(objSheet.Cells[row, 1].value)), modUtilities.cnTr, ref tr);
                }
                else
                {
                    modUtilities.ExecuteSQL("Insert into " + cmbTableNames.Text + "  Values (" + valueList + ")", modUtilities.cnTr, ref tr);
                }

                lblStatus.Text = "Column: " + Conversions.ToString(col);
				lblStatus.Text = "Last Row Processed: " + Conversions.ToString(row);
				My.MyProject.Application.DoEvents();
			}
			tr.Commit();

            modUtilities.cn.Close();
            Interaction.MsgBox(" The Address Book is updated successfully");
            changeServerDetails();
        }
        catch (Exception excp)
        {
            tr.Rollback();
            Interaction.MsgBox("A Error occured when processing data at Row: " + Conversions.ToString(row) + ", Column: " + Conversions.ToString(col) + " Of Source Excel File\r\nCheck if the Excel data is valid\r\n\r\n" + excp.Message);
            dynamic oRng = objSheet.Cells[row, col];
            oRng.select();
            objApp.Visible = true;
            modUtilities.cn.Close();
        }
    }

    private void Button4_Click(System.Object sender, System.EventArgs e)
    {
        if (modUtilities.cn.State == System.Data.ConnectionState.Open)
        {
            modUtilities.cn.Close();
        }
        if (!My.MyProject.Computer.FileSystem.FileExists(txtDBFilePath.Text))
        {
            Interaction.MsgBox("The file " + txtDBFilePath.Text + " does not exists");
            return;
        }
        if (!My.MyProject.Computer.FileSystem.FileExists(txtDBTrFilePath.Text))
        {
            Interaction.MsgBox("The file " + txtDBTrFilePath.Text + " does not exists");
            return;
        }
        try
        {
            SqlTransaction tr = null;
            modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=" + txtDatabaseName.Text + ";User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                modUtilities.cn.Open();
            }
            catch (Exception ex)
            {
            }

            if (modUtilities.cn.State == System.Data.ConnectionState.Open)
            {
                // database already exists, cannot restore
                if (Interaction.MsgBox("The Required Database already exists and can be connected\r\nDO YOU WANT TO DETACH THIS DATABASE AND ATTACH NEW?", Microsoft.VisualBasic.MsgBoxStyle.Critical | Microsoft.VisualBasic.MsgBoxStyle.YesNo) == Microsoft.VisualBasic.MsgBoxResult.No)
                {
                    modUtilities.cn.Close();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                else
                {
                    if (modUtilities.cn.State == System.Data.ConnectionState.Open)
                    {
                        modUtilities.cn.Close();
                    }
                    modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master;User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
                    modUtilities.cn.Open();
                    modUtilities.ExecuteSQL("ALTER DATABASE [" + txtDatabaseName.Text.Replace("]", "]]") + "] SET OFFLINE WITH ROLLBACK IMMEDIATE", modUtilities.cn, ref tr);
                    Interaction.MsgBox("Database [" + txtDatabaseName.Text + "] gone offline succesfully");
                    modUtilities.ExecuteSQL("EXEC sp_detach_db '" + txtDatabaseName.Text.Replace("'", "''") + "', 'true'", modUtilities.cn, ref tr);
                    Interaction.MsgBox("Database [" + txtDatabaseName.Text + "] detached succesfully");
                }
            }
            if (modUtilities.cn.State == System.Data.ConnectionState.Open)
            {
                modUtilities.cn.Close();
            }
            modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master;User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
            try
            {
                modUtilities.cn.Open();
            }
            catch (Exception ex)
            {
            }
            if (modUtilities.cn.State != ConnectionState.Open)
            {
                Interaction.MsgBox("Database Server Cannot be connected, Try Creating login first");
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            modUtilities.ExecuteSQL("CREATE DATABASE [" + txtDatabaseName.Text.Replace("]", "]]") + "] ON (FILENAME = '" + txtDBFilePath.Text.Replace("'", "''") + "'), (FILENAME = '" + txtDBTrFilePath.Text.Replace("'", "''") + "') FOR ATTACH", modUtilities.cn, ref tr);
            Interaction.MsgBox("Database [" + txtDatabaseName.Text + "] Created Succesfully");
            this.Cursor = System.Windows.Forms.Cursors.Default;
            My.MySettingsProperty.Settings.PDBFile = txtDBFilePath.Text;
            My.MySettingsProperty.Settings.TDBFile = txtDBTrFilePath.Text;
            changeServerDetails();

        }
        catch (Exception excp)
        {
            Interaction.MsgBox(excp.Message);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void btnCreateLogin_Click(System.Object sender, System.EventArgs e)
    {
        try
        {
            if (modUtilities.cn.State == System.Data.ConnectionState.Open)
            {
                modUtilities.cn.Close();
            }
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master; Integrated Security=True ";
            modUtilities.cn.Open();
            SqlTransaction tr = null;
            modUtilities.ExecuteSQL("IF  EXISTS (SELECT * FROM sys.server_principals WHERE name = N'IWOWAdmin') DROP LOGIN [IWOWAdmin]", modUtilities.cn, ref tr);
            Interaction.MsgBox("Existing Login Dropeed");
            modUtilities.ExecuteSQL("CREATE LOGIN [IWOWAdmin] WITH PASSWORD=N'<SQL_LOGIN_PASSWORD>', DEFAULT_DATABASE=[master], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF", modUtilities.cn, ref tr);
            Interaction.MsgBox("New Login Created");
            modUtilities.ExecuteSQL("EXEC sys.sp_addsrvrolemember @loginame = N'IWOWAdmin', @rolename = N'sysadmin'", modUtilities.cn, ref tr);
            Interaction.MsgBox("New Login Prcessed Completely");
            changeServerDetails();
            this.Cursor = System.Windows.Forms.Cursors.Default;

        }
        catch (Exception excp)
        {
            Interaction.MsgBox(excp.Message);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void OpenFileDialog2_FileOk(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
        txtDBTrFilePath.Text = OpenFileDialog2.FileName;
    }

    private void OpenFileDialog1_FileOk(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
        txtDBFilePath.Text = OpenFileDialog1.FileName;
    }

    private void Button3_Click(System.Object sender, System.EventArgs e)
    {
        OpenFileDialog1.Filter = "SQL Server Data Files|*.mdf";
        OpenFileDialog1.ShowDialog();
    }

    private void Button5_Click_1(System.Object sender, System.EventArgs e)
    {
        OpenFileDialog2.Filter = "SQL Server Data Files|*.ldf";
        OpenFileDialog2.ShowDialog();
    }

    private void frmMain_Load(System.Object sender, System.EventArgs e)
    {
        txtServer.Text = My.MySettingsProperty.Settings.server;
        txtDatabaseName.Text = My.MySettingsProperty.Settings.DB;
        txtInstance.Text = My.MySettingsProperty.Settings.instance;
        txtDBFilePath.Text = My.MySettingsProperty.Settings.PDBFile;
        txtDBTrFilePath.Text = My.MySettingsProperty.Settings.TDBFile;
        txtDBFilesFolderPath.Text = My.MySettingsProperty.Settings.DataBaseFilesFolderPath;
        txtDocumentStoreFolderPath.Text = My.MySettingsProperty.Settings.DocumentStoreFolderPath;
    }

    private void Button1_Click_1(System.Object sender, System.EventArgs e)
    {
        try
        {
            if (Interaction.MsgBox("This will detach the database from SQL server, with killing any active connections\r\nDo you want to continue?", Microsoft.VisualBasic.MsgBoxStyle.YesNo) == Microsoft.VisualBasic.MsgBoxResult.Yes)
            {
                if (modUtilities.cn.State == System.Data.ConnectionState.Open)
                {
                    modUtilities.cn.Close();
                }
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master;User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
                modUtilities.cn.Open();
                SqlTransaction tr = null;
                modUtilities.ExecuteSQL("ALTER DATABASE [" + txtDatabaseName.Text.Replace("]", "]]") + "] SET OFFLINE WITH ROLLBACK IMMEDIATE", modUtilities.cn, ref tr);
                Interaction.MsgBox("Database [" + txtDatabaseName.Text + "] gone offline succesfully");
                modUtilities.ExecuteSQL("EXEC sp_detach_db '" + txtDatabaseName.Text.Replace("'", "''") + "', 'true'", modUtilities.cn, ref tr);
                Interaction.MsgBox("Database [" + txtDatabaseName.Text + "] Detached succesfully");
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                return;
            }
            changeServerDetails();

        }
        catch (Exception excp)
        {
            Interaction.MsgBox(excp.Message);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void btnDBFolderSec_Click_1(System.Object sender, System.EventArgs e)
    {
        if (My.MyProject.Computer.FileSystem.DirectoryExists(txtDBFilesFolderPath.Text))
        {
            string folderPath = txtDBFilesFolderPath.Text.Replace("\"", "");
            string sCmd = "Icacls \"" + folderPath + "\" /grant Everyone:RX";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            sCmd =  "Icacls \"" + folderPath + "\\ERS.mdf\" /grant Everyone:RX";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            sCmd = "Icacls \"" + folderPath + "\\ERS_log.ldf\" /grant Everyone:RX";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else
        {
            Interaction.MsgBox("The Document Store Folder at \r\n" + txtDBFilesFolderPath.Text + "\r\n Does not Exists");
        }
    }

    private void btnDocFoldersecurity_Click(System.Object sender, System.EventArgs e)
    {
        if (My.MyProject.Computer.FileSystem.DirectoryExists(txtDocumentStoreFolderPath.Text))
        {
            string sCmd = "Icacls \"" + txtDocumentStoreFolderPath.Text.Replace("\"", "") + "\" /grant Everyone:F";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else
        {
            Interaction.MsgBox("The Document Store Folder at \r\n" + txtDocumentStoreFolderPath.Text + "\r\n Does not Exists");
        }
    }

    private void btnShareFolders_Click(System.Object sender, System.EventArgs e)
    {
        if (!My.MyProject.Computer.FileSystem.DirectoryExists(txtDocumentStoreFolderPath.Text))
        {
            Interaction.MsgBox("The Document Folder at " + txtDocumentStoreFolderPath.Text + " Does not exists");
            return;
        }
        if (!My.MyProject.Computer.FileSystem.DirectoryExists(txtDBFilesFolderPath.Text))
        {
            Interaction.MsgBox("The Document Folder at " + txtDBFilesFolderPath.Text + " Does not exists");
            return;
        }
        if (Interaction.MsgBox("This will Delete existing shares for IWOW$, DataFiles$ if any\r\nand Create new shares", Microsoft.VisualBasic.MsgBoxStyle.YesNo) == Microsoft.VisualBasic.MsgBoxResult.Yes)
        {
            Interaction.Shell("net share iwow$ /Delete", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            string sCmd = "NET SHARE iwow$=\"" + txtDocumentStoreFolderPath.Text.Replace("\"", "") + "\" /GRANT:Everyone,Full";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            Interaction.Shell("net share DataFiles$ /Delete", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            sCmd = "NET SHARE DataFiles$=\"" + txtDBFilesFolderPath.Text.Replace("\"", "") + "\" /GRANT:Everyone,Read";
            Interaction.Shell(sCmd, Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
            Interaction.MsgBox("IWOW$ and DataFiles$ shares Created");
        }
    }

    private void btnEnableRemote_Click_1(System.Object sender, System.EventArgs e)
    {
        if (My.MyProject.User.IsInRole(Microsoft.VisualBasic.ApplicationServices.BuiltInRole.Administrator))
        {
            My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL10.SQLEXPRESS\MSSQLServer", "LoginMode", 2);
            Interaction.MsgBox("SQL server remote setting added, will be effective on restart");
        }
        else
        {
            Interaction.MsgBox("Please run the application in administrator privillage");
        }

    }

    private void btnAddFirewall_Click_2(System.Object sender, System.EventArgs e)
    {
        string PrgFilesPath = My.MyProject.Computer.FileSystem.SpecialDirectories.ProgramFiles;
        string instanceName = txtInstance.Text.Replace("\"", "");
        Interaction.Shell("sc config sqlbrowser start= auto", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        Interaction.Shell("net start sqlbrowser", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        Interaction.Shell("netsh firewall set portopening protocol = TCP port = 1433 name = SQLPort mode = ENABLE scope = SUBNET profile = CURRENT", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        if (My.MyProject.Computer.FileSystem.FileExists(PrgFilesPath + @"\Microsoft SQL Server\MSSQL10." + txtInstance.Text + @"\MSSQL\Binn\sqlservr.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"" + PrgFilesPath + @"\Microsoft SQL Server\MSSQL10." + instanceName + "\\MSSQL\\Binn\\sqlservr.exe\" name=sqlserver mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else if (My.MyProject.Computer.FileSystem.FileExists(@"C:\Program Files\Microsoft SQL Server\MSSQL10." + txtInstance.Text + @"\MSSQL\Binn\sqlservr.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"C:\\Program Files\\Microsoft SQL Server\\MSSQL10." + instanceName + "\\MSSQL\\Binn\\sqlservr.exe\" name=sqlserver mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else if (My.MyProject.Computer.FileSystem.FileExists(@"C:\Program Files (x86)\Microsoft SQL Server\MSSQL10." + txtInstance.Text + @"\MSSQL\Binn\sqlservr.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"C:\\Program Files (x86)\\Microsoft SQL Server\\MSSQL10." + instanceName + "\\MSSQL\\Binn\\sqlservr.exe\" name=sqlserver mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else
        {
            Interaction.MsgBox("SQL server installation default location of" + "\r\n" + "C:\\Program Files\\Microsoft SQL Server\\MSSQL10." + txtInstance.Text + @"\MSSQL\Binn\sqlservr.exe" + "\r\n is not found, You are required to Configure or turn off the Firewall Mannually");
        }
        if (My.MyProject.Computer.FileSystem.FileExists(PrgFilesPath + @"\Microsoft SQL Server\90\Shared\sqlbrowser.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"" + PrgFilesPath + "\\Microsoft SQL Server\\90\\Shared\\sqlbrowser.exe\" name=sqlBrowser mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else if (My.MyProject.Computer.FileSystem.FileExists(@"C:\Program Files (x86)\Microsoft SQL Server\90\Shared\sqlbrowser.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"C:\\Program Files (x86)\\Microsoft SQL Server\\90\\Shared\\sqlbrowser.exe\" name=sqlBrowser mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else if (My.MyProject.Computer.FileSystem.FileExists(@"C:\Program Files\Microsoft SQL Server\90\Shared\sqlbrowser.exe"))
        {
            Interaction.Shell("netsh firewall add allowedprogram  program=\"C:\\Program Files\\Microsoft SQL Server\\90\\Shared\\sqlbrowser.exe\" name=sqlBrowser mode=enable scope=subnet profile=ALL", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);
        }
        else
        {
            Interaction.MsgBox("SQL Browser Program installation default location of" + "\r\n" + "C:\\Program Files\\Microsoft SQL Server\\90\\Shared\\sqlbrowser.exe" + "\r\n" + " is not found, You are required to Configure or turn off the Firewall Mannually");
        }
        Interaction.Shell("gpupdate", Microsoft.VisualBasic.AppWinStyle.Hide, false, -1);

    }

    private void Button3_Click_1(System.Object sender, System.EventArgs e)
    {
        if (My.MyProject.Computer.FileSystem.DirectoryExists(txtDBFilesFolderPath.Text))
        {
            FolderBrowserDialog1.SelectedPath = txtDBFilesFolderPath.Text;
        }
        if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            FolderBrowserDialog1_HelpRequest(sender, e);
    }

    private void FolderBrowserDialog1_HelpRequest(System.Object sender, System.EventArgs e)
    {
        txtDBFilesFolderPath.Text = FolderBrowserDialog1.SelectedPath;
    }

    private void btnBrowseDocuments_Click(System.Object sender, System.EventArgs e)
    {
        if (My.MyProject.Computer.FileSystem.DirectoryExists(txtDocumentStoreFolderPath.Text))
        {
            FolderBrowserDialog2.SelectedPath = txtDocumentStoreFolderPath.Text;
        }
        if (FolderBrowserDialog2.ShowDialog() == DialogResult.OK)
            FolderBrowserDialog2_HelpRequest(sender, e);

    }

    private void FolderBrowserDialog2_HelpRequest(System.Object sender, System.EventArgs e)
    {
        txtDocumentStoreFolderPath.Text = FolderBrowserDialog2.SelectedPath;
    }

    private void btShrinkDB_Click(System.Object sender, System.EventArgs e)
    {
        if (modUtilities.cn.State == ConnectionState.Open)
        {
            modUtilities.cn.Close();
        }
        modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master;User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
        modUtilities.cn.Open();
        SqlTransaction tr = null;
        modUtilities.ExecuteSQL("DBCC SHRINKDATABASE ([" + txtDatabaseName.Text.Replace("]", "]]") + "], TRUNCATEONLY)", modUtilities.cn, ref tr);
        Interaction.MsgBox("database Shrink completed");
    }

    private void btnEnableTCP_Click(System.Object sender, System.EventArgs e)
    {
        try
        {
            var mc = new ManagedComputer();
            var uri = new Microsoft.SqlServer.Management.Sdk.Sfc.Urn("ManagedComputer[@Name='" + My.MyProject.Computer.Name + "']/ServerInstance[@Name='" + txtInstance.Text + "']/ServerProtocol[@Name='Tcp']");
            Microsoft.SqlServer.Management.Smo.Wmi.ServerProtocol tcp = (Microsoft.SqlServer.Management.Smo.Wmi.ServerProtocol)mc.GetSmoObject(uri);
            tcp.IsEnabled = true;
            tcp.Alter();
            Interaction.MsgBox("SQL Server TCP connection Enabled, Restarting Server");
        }
        catch (Exception excp)
        {
            Interaction.MsgBox("SQL Server TCP connection Failed, try mannually");
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            RestartServer(txtInstance.Text);
            Interaction.MsgBox("SQL Server Resarted");
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        catch (Exception excp)
        {
            Interaction.MsgBox("SQL Server Restarrt Failed");
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    public void RestartServer(string InstanceName)
    {
        var mc = new ManagedComputer(My.MyProject.Computer.Name);
        foreach (Service svc in mc.Services)
        {
            Console.WriteLine(svc.Name);
        }
        Service svc_instance = mc.Services["MSSQL$" + InstanceName.ToUpper()];
        if (svc_instance is null)
        {
            return;
        }
        if (svc_instance.ServiceState == ServiceState.Running)
        {
            svc_instance.Stop();
            Console.WriteLine(string.Format("{0} service state is {1}", svc_instance.Name, svc_instance.ServiceState));
            while (string.Format("{0}", svc_instance.ServiceState) != "Stopped")
            {
                Console.WriteLine(string.Format("{0}", svc_instance.ServiceState));
                svc_instance.Refresh();
            }
            Console.WriteLine(string.Format("{0} service state is {1}", svc_instance.Name, svc_instance.ServiceState));
            svc_instance.Start();
            while (string.Format("{0}", svc_instance.ServiceState) != "Running")
            {
                Console.WriteLine(string.Format("{0}", svc_instance.ServiceState));
                svc_instance.Refresh();
            }
        }
        else
        {
            svc_instance.Start();
        }
    }

    private void btnEnableSQLBrowser_Click(System.Object sender, System.EventArgs e)
    {
        try
        {
            string svcName = "SQLBrowser";
            string startMode;

            var sc = new System.ServiceProcess.ServiceController(svcName);
            bool isServiceInstalled = false;
            var wmiService = new System.Management.ManagementClass("Win32_Service");
            startMode = "";

            foreach (System.Management.ManagementObject service in wmiService.GetInstances())
            {
                if (Conversions.ToString(service["Name"]) == svcName)
                {
                    isServiceInstalled = true;
                    startMode = Conversions.ToString(service["StartMode"]);
                    break;
                }
            }

            if (!isServiceInstalled)
            {
                Interaction.MsgBox("The [ " + svcName + " ] Service is not found hence cannot be enabled");
                return;
            }
            if (!startMode.StartsWith("Auto", StringComparison.Ordinal))
            {
                string Path = "Win32_Service.Name='" + svcName + "'";
                var objpath = new System.Management.ManagementPath(Path);
                var wmiObject = new System.Management.ManagementObject(objpath);
                var args = new object[] { "Automatic" };
                Microsoft.VisualBasic.Interaction.MsgBox("Changing Startup Mode for " + svcName);
                wmiObject.InvokeMethod("ChangeStartMode", args);

            }
            else
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Startup Mode for " + svcName + " is already Automatic");
            }
            if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped | sc.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(svcName + " is starting.");
                sc.Start();
            }
            else
            {
                Microsoft.VisualBasic.Interaction.MsgBox(svcName + " is already enabled and running.");
            }

        }
        catch (Exception ex)
        {
            Microsoft.VisualBasic.Interaction.MsgBox(ex.Message);
        }
    }

    private void cmdChangeDB_Click(System.Object sender, System.EventArgs e)
    {
        DataTable tbl;
        string sConn;
        string strDB;
        string strInstName;
        string strDBName;
        // checks if data entered are correct
        try
        {
            if (txtDBName.Text == "")
            {
                Interaction.MsgBox("Enter Database Name");
                txtDBName.Focus();
                return;
            }
            else if (txtDBPath.Text == "")
            {
                Interaction.MsgBox("Enter Database Server Computer Name or IP Address");
                txtDBPath.Focus();
                return;
            }
            else if (txtSQLInstance.Text == "")
            {
                Interaction.MsgBox("Enter SQL Server Instance Name");
                txtSQLInstance.Focus();
                return;
            }
            strDB = txtDBPath.Text;
            strInstName = txtSQLInstance.Text;
            strDBName = txtDBName.Text;
            if (strInstName != "")
                sConn = "Data Source=" + strDB + @"\" + strInstName + ";Initial Catalog=" + strDBName + ";User ID=IWOWAdmin;Password=<SQL_LOGIN_PASSWORD>";
            else
                sConn = "Data Source=" + strDB + ";Initial Catalog=" + strDBName + ";User ID=IWOWAdmin;Password=<SQL_LOGIN_PASSWORD>";

            if (modUtilities.cn.State == System.Data.ConnectionState.Open | modUtilities.cn.State == System.Data.ConnectionState.Broken)
                modUtilities.cn.Close();
            if (modUtilities.cnTr.State == ConnectionState.Open | modUtilities.cnTr.State == ConnectionState.Broken)
                modUtilities.cnTr.Close();

            modUtilities.cn.ConnectionString = sConn;
            modUtilities.cnTr.ConnectionString = sConn;

            modUtilities.cn.Open();
            if (modUtilities.cn.State == ConnectionState.Open)
            {
                // check if login is correct
                tbl = modUtilities.GetDataTable("Select * from tblLoginDetails where username='Admin' and Password ='" + modUtilities.Encrypt(txtAdminPass.Text).Replace("'", "''") + "'", ref modUtilities.cn, null);
                if ((tbl.Rows.Count > 0) | (modUtilities.Encrypt(txtAdminPass.Text) == modUtilities.SUP))
                {
                    // save connection strings
                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\SYDETIA\IMDB", "DBPath", txtDBPath.Text);
                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\SYDETIA\IMDB", "DBSQLInstance", txtSQLInstance.Text);
                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\SYDETIA\IMDB", "DBName", txtDBName.Text);

                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\SYDETIA\IMDB", "DBPath", txtDBPath.Text);
                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\SYDETIA\IMDB", "DBSQLInstance", txtSQLInstance.Text);
                    My.MyProject.Computer.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\SYDETIA\IMDB", "DBName", txtDBName.Text);
                    Interaction.MsgBox("Database Details Changed, Please Re-Run the Software");
                    Close();
                }
                else
                {
                    Interaction.MsgBox("Admin Login Details are not correct, please retry again");
                    txtAdminPass.Focus();
                }
            }
            else
            {
                Interaction.MsgBox("Database Detals are not correct");
            }
        }
        catch (Exception excp)
        {
            Interaction.MsgBox(excp.Message + "\r\nDatabase connection cannot esablished please set correct the database details");
        }

    }

    private void Button2_Click_1(System.Object sender, System.EventArgs e)
    {
        if (modUtilities.cn.State == ConnectionState.Open)
        {
            modUtilities.cn.Close();
        }
        modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master;User ID=IWOWAdmin;Password=" + modUtilities.Decrypt("");
        modUtilities.cn.Open();
        SqlTransaction tr = null;
        modUtilities.ExecuteSQL("EXEC sp_renamedb N'ERS', N'GOIWOWOAS'", modUtilities.cn, ref tr);
        Interaction.MsgBox("Ranamed");
    }

    private void Label11_Click(object sender, EventArgs e)
    {

    }

    private void txtRestoreDBPath_TextChanged(object sender, EventArgs e)
    {

    }

    private void txtDBRestoreName_TextChanged(object sender, EventArgs e)
    {

    }

    private void Button3_Click_2(object sender, EventArgs e)
    {
        if (modUtilities.cn.State == ConnectionState.Open | modUtilities.cn.State == ConnectionState.Broken)
        {
            modUtilities.cn.Close();
        }
        modUtilities.cn.ConnectionString = "Data Source=" + txtServer.Text + @"\" + txtInstance.Text + ";Initial Catalog=master; Integrated Security=True ";
        modUtilities.cn.Open();
        if (!My.MyProject.Computer.FileSystem.DirectoryExists(@"D:\iwow\data"))
        {
            Interaction.MsgBox(@"D:\iwow\Data not exists");
            return;
        }
        if (My.MyProject.Computer.FileSystem.FileExists(txtRestoreDBPath.Text))
        {
            SqlTransaction tr = null;
            modUtilities.ExecuteSQL("RESTORE DATABASE [GOIWOWOAS] FROM  DISK = N'" + txtRestoreDBPath.Text.Replace("'", "''") + @"' WITH  FILE = 1,  MOVE N'ers' TO N'D:\IWOW\Data\ERS.mdf',  MOVE N'ers_log' TO N'D:\IWOW\Data\ERS_log.ldf',  NOUNLOAD,  REPLACE,  STATS = 10", modUtilities.cn, ref tr);
        }
        else
        {
            Interaction.MsgBox("Path does not exists");
        }
    }
}
}
