/*
 * Main window of an editor that lists channels in a grid and moves them to and from the registry
 * through RegistryManipulator. The grid is bound to dataTableChannels: Populate fills that table
 * from GetChannels, and Submit calls DeleteChannels and then WriteChannel for each row. Export
 * saves the current channels to three .reg files in a folder the user picks. Options edits the
 * three registry key names held by Configuration.Instance. Failures go to the Logger and are
 * gathered into one message box rather than stopping the operation.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Drawing;
using ATITunerEditor.Core;
using System.Data;

namespace ATITunerEditor.UI
{
	public class MainForm : Form
	{
		private MainMenu mainMenu;
		private MenuItem menuItemFile;
		private MenuItem menuItemTools;
		private MenuItem menuItemOptions;
		private MenuItem menuItemExit;
		private MenuItem menuItemHelp;
		private MenuItem menuItemAbout;
		private DataGrid dataGrid;
		private Button buttonSubmit;
		private Button buttonPopulate;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Table behind the grid. Its columns are added in the order Number, Name, Frequency,
		/// InFavorite, InVisualSelection, and buttonSubmit_Click reads them by positions 0 to 4, so
		/// this order must not change.
		/// </summary>
		private DataTable dataTableChannels;
		private DataColumn dataColumnNumber;
		private DataColumn dataColumnName;
		private DataColumn dataColumnFrequency;
		private DataColumn dataColumnInFavorite;
		private DataColumn dataColumnInVisualSelection;
		private DataSet dataSet;
		private MenuItem menuItemExport;

		/// <summary>
		/// The field initializer runs before the constructor body, so InitializeComponent sets the
		/// window title from this default; assigning ApplicationName later does not change the
		/// title.
		/// </summary>
		private string applicationName = "RalroVik's ATI Tuner Editor";

		public MainForm()
		{
			InitializeComponent();
			// Init runs inside the constructor, so its message boxes and the optional export
			// appear before Application.Run shows this window.
			Init();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemOptions = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.dataTableChannels = new System.Data.DataTable();
			this.dataColumnNumber = new System.Data.DataColumn();
			this.dataColumnName = new System.Data.DataColumn();
			this.dataColumnFrequency = new System.Data.DataColumn();
			this.dataColumnInFavorite = new System.Data.DataColumn();
			this.dataColumnInVisualSelection = new System.Data.DataColumn();
			this.buttonSubmit = new System.Windows.Forms.Button();
			this.buttonPopulate = new System.Windows.Forms.Button();
			this.dataSet = new System.Data.DataSet();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTableChannels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemFile,
																					 this.menuItemTools,
																					 this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemExit});
			this.menuItemFile.Text = "File";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 0;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemTools
			// 
			this.menuItemTools.Index = 1;
			this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemExport,
																						  this.menuItemOptions});
			this.menuItemTools.Text = "Tools";
			// 
			// menuItemExport
			// 
			this.menuItemExport.Index = 0;
			this.menuItemExport.Text = "Export";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.Index = 1;
			this.menuItemOptions.Text = "Options";
			this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 2;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemAbout});
			this.menuItemHelp.Text = "Help";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 0;
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// dataGrid
			// 
			this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.DataSource = this.dataTableChannels;
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(8, 8);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.PreferredColumnWidth = 100;
			this.dataGrid.Size = new System.Drawing.Size(576, 304);
			this.dataGrid.TabIndex = 0;
			// 
			// dataTableChannels
			// 
			this.dataTableChannels.Columns.AddRange(new System.Data.DataColumn[] {
																					 this.dataColumnNumber,
																					 this.dataColumnName,
																					 this.dataColumnFrequency,
																					 this.dataColumnInFavorite,
																					 this.dataColumnInVisualSelection});
			this.dataTableChannels.TableName = "Table Channels";
			// 
			// dataColumnNumber
			// 
			this.dataColumnNumber.AllowDBNull = false;
			this.dataColumnNumber.AutoIncrement = true;
			this.dataColumnNumber.Caption = "Number";
			this.dataColumnNumber.ColumnName = "Number";
			this.dataColumnNumber.DataType = typeof(int);
			// 
			// dataColumnName
			// 
			this.dataColumnName.AllowDBNull = false;
			this.dataColumnName.ColumnName = "Name";
			this.dataColumnName.DefaultValue = "";
			// 
			// dataColumnFrequency
			// 
			this.dataColumnFrequency.AllowDBNull = false;
			this.dataColumnFrequency.Caption = "Frequency (MHz)";
			this.dataColumnFrequency.ColumnName = "Frequency (MHz)";
			this.dataColumnFrequency.DataType = typeof(double);
			this.dataColumnFrequency.DefaultValue = 100D;
			// 
			// dataColumnInFavorite
			// 
			this.dataColumnInFavorite.AllowDBNull = false;
			this.dataColumnInFavorite.Caption = "In Favorite List";
			this.dataColumnInFavorite.ColumnName = "In Favorite List";
			this.dataColumnInFavorite.DataType = typeof(bool);
			this.dataColumnInFavorite.DefaultValue = true;
			// 
			// dataColumnInVisualSelection
			// 
			this.dataColumnInVisualSelection.AllowDBNull = false;
			this.dataColumnInVisualSelection.Caption = "In Visual Selection List";
			this.dataColumnInVisualSelection.ColumnName = "In Visual Selection List";
			this.dataColumnInVisualSelection.DataType = typeof(bool);
			this.dataColumnInVisualSelection.DefaultValue = true;
			// 
			// buttonSubmit
			// 
			this.buttonSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonSubmit.Location = new System.Drawing.Point(96, 320);
			this.buttonSubmit.Name = "buttonSubmit";
			this.buttonSubmit.TabIndex = 2;
			this.buttonSubmit.Text = "Submit";
			this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
			// 
			// buttonPopulate
			// 
			this.buttonPopulate.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonPopulate.Location = new System.Drawing.Point(8, 320);
			this.buttonPopulate.Name = "buttonPopulate";
			this.buttonPopulate.TabIndex = 1;
			this.buttonPopulate.Text = "Populate";
			this.buttonPopulate.Click += new System.EventHandler(this.buttonPopulate_Click);
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "Data Set Channels";
			this.dataSet.Locale = new System.Globalization.CultureInfo("");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.dataTableChannels});
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 353);
			this.Controls.Add(this.buttonPopulate);
			this.Controls.Add(this.buttonSubmit);
			this.Controls.Add(this.dataGrid);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = this.ApplicationName;
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTableChannels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public string ApplicationName
		{
			set { applicationName = value; }
			get { return applicationName; }
		}

		public void Init()
		{
			Logger.Instance.AddMessage("MainForm:Init: Logger Initialized: " + Logger.Instance);

			MessageBox.Show(
				"Remember to close ATI Multimedia Center!", 
				"Warning", 
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);

			// Calling the export handler directly reuses its folder dialog, overwrite prompts and
			// error handling; it does not read the sender or the empty EventArgs.
			if (DialogResult.Yes == MessageBox.Show(
				"Do you want to export your current channels (recommended)?",
				"Question",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question))
				menuItemExport_Click(this, new EventArgs());
		}

		#region Menu Event Handlers
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			// Disposing the form closes the window, which ends Application.Run in Main.
			this.Dispose();
		}

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				string pathToExportDir;

				// The dialog is disposed as soon as the path is read; cancelling it returns before
				// any file is checked or written.
				using(FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
				{
					if(DialogResult.OK != folderBrowser.ShowDialog())
						return;

					pathToExportDir = folderBrowser.SelectedPath;
				}
			
				string pathToTunerReg				= pathToExportDir+"\\ATI Tuner Editor - Tuner.reg";
				string pathToFrequenciesAcceptedReg	= pathToExportDir+"\\ATI Tuner Editor - FrequenciesAccepted.reg";
				string pathToFrequenciesRejectedReg	= pathToExportDir+"\\ATI Tuner Editor - FrequenciesRejected.reg";
				
				// The three target files are checked in turn. Answering No to any overwrite prompt
				// returns before ExportChannels runs, so nothing is exported unless every existing
				// file is accepted.
				if(File.Exists(pathToTunerReg))
					if(DialogResult.Yes != MessageBox.Show(
						"File "+pathToTunerReg+" already exists! Do you want to override?",
						"Question",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question))
						return;
				
				if(File.Exists(pathToFrequenciesAcceptedReg))
					if(DialogResult.Yes != MessageBox.Show(
						"File "+pathToFrequenciesAcceptedReg+" already exists! Do you want to override?",
						"Question",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question))
						return;
				
				if(File.Exists(pathToFrequenciesRejectedReg))
					if(DialogResult.Yes != MessageBox.Show(
						"File "+pathToFrequenciesRejectedReg+" already exists! Do you want to override?",
						"Question",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question))
						return;
				
				ATITunerEditor.Core.RegistryManipulator.ExportChannels(pathToTunerReg, pathToFrequenciesAcceptedReg, pathToFrequenciesRejectedReg);

				MessageBox.Show(
					"Your current channels have been exported, just double-click the .reg files to restore them.",
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				// A failure from the dialog or from ExportChannels is logged in full, stack trace
				// included, but only its message is shown to the user.
				Logger.Instance.AddMessage("MainForm:menuItemExport_Click: " + ex);
				
				MessageBox.Show(
					"The following errors occured during Export:\n\n"+ex.Message, 
					"Errors", 
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		private void menuItemOptions_Click(object sender, System.EventArgs e)
		{			
			OptionsForm options = new OptionsForm();

			// The dialog opens with the current configured keys and writes them back only when
			// closed with OK, so Cancel leaves Configuration unchanged.
			options.TunerKey					= Configuration.Instance.TunerKey;
			options.FrequenciesAcceptedKey		= Configuration.Instance.FrequenciesAcceptedKey;
			options.FrequenciesRejectedKey		= Configuration.Instance.FrequenciesRejectedKey;

			if(DialogResult.OK == options.ShowDialog(this))
			{
				Configuration.Instance.TunerKey				= options.TunerKey;
				Configuration.Instance.FrequenciesAcceptedKey	= options.FrequenciesAcceptedKey;
				Configuration.Instance.FrequenciesRejectedKey	= options.FrequenciesRejectedKey;
			}

			// ShowDialog does not dispose a modal form when it closes, so it is disposed here
			// explicitly.
			options.Dispose();
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			string aboutMessage = 
				ApplicationName						+"\n\n"+
				Assembly.GetExecutingAssembly().GetName().Name + ", version " + Assembly.GetExecutingAssembly().GetName().Version + "\n" +
				Assembly.GetAssembly(typeof(ATITunerEditor.Core.Configuration)).GetName().Name + ", version " + Assembly.GetAssembly(typeof(ATITunerEditor.Core.Configuration)).GetName().Version+ "\n"+
				"\nCopyright (2004) Jon Sample, licensed under the GPL.\n\n";
			
			MessageBox.Show(aboutMessage, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Button Event Handlers
		private void buttonPopulate_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.Yes == MessageBox.Show(
				"Populate will discard any changes! Do you want to procced?",
				"Question",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question))
			{
				string messages = "";
				int errors=0;
				
				// BeginLoadData turns off notifications, index upkeep and constraint checks while
				// rows are replaced; EndLoadData turns them back on.
				dataTableChannels.BeginLoadData();

				// Because the list starts empty, a failed GetChannels leaves nothing to add, yet
				// the table is still cleared, so the grid ends up empty.
				IList channels = new ArrayList();
				
				try
				{
					channels = ATITunerEditor.Core.RegistryManipulator.GetChannels();
				}
				catch (Exception ex)
				{
					Logger.Instance.AddMessage("MainForm:buttonPopulate_Click@GetChannels: " + ex);
					// errors++ yields the value before the increment, so messages are numbered
					// from 0: two failures give "0 - ..." and "1 - ..." and leave errors at 2.
					messages+=errors++ + " - "+ex.Message +"\n";
				}

				dataTableChannels.Rows.Clear();

				foreach(Channel channel in channels)
				{
					try
					{
						// The array must follow the column order. A row that throws is logged and
						// skipped, and the loop moves on to the next channel.
						dataTableChannels.Rows.Add(
							new object[] {
								channel.Number,
								channel.Name,
								channel.Frequency,
								channel.InFavorite,
								channel.InVisualSelection
							});
					}
					catch (Exception ex)
					{
						Logger.Instance.AddMessage("MainForm:buttonPopulate_Click@ShowChannels: " + ex);
						messages+=errors++ + " - "+ex.Message+"\n";
					}
				}

				dataTableChannels.EndLoadData();

				if(errors>0)
					MessageBox.Show(
						"The following errors occured during Populate:\n\n"+messages, 
						"Errors", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
			}
		}

		private void buttonSubmit_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.Yes == MessageBox.Show(
				"Submit will delete all channels not listed in the table! Do you want to procced?",
				"Question",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question))
			{
				string messages = "";
				int errors=0;
				
				dataTableChannels.BeginLoadData();

				try
				{
					// Every existing channel is deleted before the table is written back. If the
					// delete fails, the error is recorded and the rows are still written.
					ATITunerEditor.Core.RegistryManipulator.DeleteChannels(true);
				}
				catch (Exception ex)
				{
					Logger.Instance.AddMessage("MainForm:buttonSubmit_Click@DeleteChannels: " + ex);
					messages+=errors++ + " - "+ex.Message +"\n";
				}

				// One Channel object is reused for every row. Each pass sets all five fields
				// before WriteChannel, so a written row carries no value from the previous one.
				Channel channel = new Channel();
				
				foreach(DataRow dataRow in dataTableChannels.Rows)
				{
					try
					{
						// Cells are read by position and cast to the column types set in
						// InitializeComponent; a failing cast or write skips only that row.
						channel.Number				= (int)    dataRow[0];
						channel.Name				= (string) dataRow[1];
						channel.Frequency			= (double) dataRow[2];
						channel.InFavorite			= (bool)   dataRow[3];
						channel.InVisualSelection	= (bool)   dataRow[4];

						ATITunerEditor.Core.RegistryManipulator.WriteChannel(channel);
					}
					catch (Exception ex)
					{
						Logger.Instance.AddMessage("MainForm:buttonSubmit_Click@WriteChannels: " + ex);
						messages+=errors++ + " - "+ex.Message+"\n";
					}
				}
				
				dataTableChannels.EndLoadData();

				// The success message appears only when neither the delete nor any row write
				// failed.
				if(errors>0)
					MessageBox.Show(
						"The following errors occured during Submit:\n\n"+messages, 
						"Errors", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
				else
					MessageBox.Show(
						"Your channels has been successfully submitted.\n\n"+
							"Note: If you're using MMC 9 or newer you must do an AutoScan for the changes become visible.", 
						"Information", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
			}
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}
	}
}
