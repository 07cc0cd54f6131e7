/*
 * Modal dialog for editing three registry key names, each in its own text box. The properties read
 * and write those text boxes directly, so a caller sets them before ShowDialog and reads them
 * afterwards. The Ok and Cancel buttons carry DialogResult values and also serve as the Enter and
 * Escape buttons, so closing the dialog needs no event handlers.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ATITunerEditor.UI
{
	public class OptionsForm : Form
	{
		private GroupBox groupBoxTunerKey;
		private TextBox textBoxTunerKey;
		private Button buttonOk;
		private Button buttonCancel;
		private GroupBox groupBoxFrequenciesAcceptedKey;
		private TextBox textBoxFrequenciesAcceptedKey;
		private GroupBox groupBoxFrequenciesRejectedKey;
		private TextBox textBoxFrequenciesRejectedKey;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTunerKey = new System.Windows.Forms.GroupBox();
			this.textBoxTunerKey = new System.Windows.Forms.TextBox();
			this.groupBoxFrequenciesAcceptedKey = new System.Windows.Forms.GroupBox();
			this.textBoxFrequenciesAcceptedKey = new System.Windows.Forms.TextBox();
			this.groupBoxFrequenciesRejectedKey = new System.Windows.Forms.GroupBox();
			this.textBoxFrequenciesRejectedKey = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxTunerKey.SuspendLayout();
			this.groupBoxFrequenciesAcceptedKey.SuspendLayout();
			this.groupBoxFrequenciesRejectedKey.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTunerKey
			// 
			this.groupBoxTunerKey.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.textBoxTunerKey});
			this.groupBoxTunerKey.Location = new System.Drawing.Point(16, 16);
			this.groupBoxTunerKey.Name = "groupBoxTunerKey";
			this.groupBoxTunerKey.Size = new System.Drawing.Size(464, 56);
			this.groupBoxTunerKey.TabIndex = 0;
			this.groupBoxTunerKey.TabStop = false;
			this.groupBoxTunerKey.Text = "Tuner Key @ HKCU:";
			// 
			// textBoxTunerKey
			// 
			this.textBoxTunerKey.Location = new System.Drawing.Point(16, 24);
			this.textBoxTunerKey.Name = "textBoxTunerKey";
			this.textBoxTunerKey.Size = new System.Drawing.Size(432, 20);
			this.textBoxTunerKey.TabIndex = 0;
			this.textBoxTunerKey.Text = "";
			// 
			// groupBoxFrequenciesAcceptedKey
			// 
			this.groupBoxFrequenciesAcceptedKey.Controls.AddRange(new System.Windows.Forms.Control[] {
																										 this.textBoxFrequenciesAcceptedKey});
			this.groupBoxFrequenciesAcceptedKey.Location = new System.Drawing.Point(16, 88);
			this.groupBoxFrequenciesAcceptedKey.Name = "groupBoxFrequenciesAcceptedKey";
			this.groupBoxFrequenciesAcceptedKey.Size = new System.Drawing.Size(464, 56);
			this.groupBoxFrequenciesAcceptedKey.TabIndex = 1;
			this.groupBoxFrequenciesAcceptedKey.TabStop = false;
			this.groupBoxFrequenciesAcceptedKey.Text = "Frequencies Accepted Key @ HKCU:";
			// 
			// textBoxFrequenciesAcceptedKey
			// 
			this.textBoxFrequenciesAcceptedKey.Location = new System.Drawing.Point(16, 24);
			this.textBoxFrequenciesAcceptedKey.Name = "textBoxFrequenciesAcceptedKey";
			this.textBoxFrequenciesAcceptedKey.Size = new System.Drawing.Size(432, 20);
			this.textBoxFrequenciesAcceptedKey.TabIndex = 0;
			this.textBoxFrequenciesAcceptedKey.Text = "";
			// 
			// groupBoxFrequenciesRejectedKey
			// 
			this.groupBoxFrequenciesRejectedKey.Controls.AddRange(new System.Windows.Forms.Control[] {
																										 this.textBoxFrequenciesRejectedKey});
			this.groupBoxFrequenciesRejectedKey.Location = new System.Drawing.Point(16, 160);
			this.groupBoxFrequenciesRejectedKey.Name = "groupBoxFrequenciesRejectedKey";
			this.groupBoxFrequenciesRejectedKey.Size = new System.Drawing.Size(464, 56);
			this.groupBoxFrequenciesRejectedKey.TabIndex = 2;
			this.groupBoxFrequenciesRejectedKey.TabStop = false;
			this.groupBoxFrequenciesRejectedKey.Text = "Frequencies Rejected Key @ HKCU:";
			// 
			// textBoxFrequenciesRejectedKey
			// 
			this.textBoxFrequenciesRejectedKey.Location = new System.Drawing.Point(16, 26);
			this.textBoxFrequenciesRejectedKey.Name = "textBoxFrequenciesRejectedKey";
			this.textBoxFrequenciesRejectedKey.Size = new System.Drawing.Size(432, 20);
			this.textBoxFrequenciesRejectedKey.TabIndex = 0;
			this.textBoxFrequenciesRejectedKey.Text = "";
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(16, 232);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "Ok";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(104, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(490, 271);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxTunerKey);
			this.Controls.Add(this.groupBoxFrequenciesAcceptedKey);
			this.Controls.Add(this.groupBoxFrequenciesRejectedKey);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "OptionsForm";
			this.ShowInTaskbar = false;
			this.Text = "Options";
			this.groupBoxTunerKey.ResumeLayout(false);
			this.groupBoxFrequenciesAcceptedKey.ResumeLayout(false);
			this.groupBoxFrequenciesRejectedKey.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The group box label places this key under HKCU. The value is returned exactly as typed,
		/// with no trimming or checking.
		/// </summary>
		public string TunerKey
		{
			set { textBoxTunerKey.Text = value; }
			get { return textBoxTunerKey.Text; }
		}

		public string FrequenciesAcceptedKey
		{
			set { textBoxFrequenciesAcceptedKey.Text = value; }
			get { return textBoxFrequenciesAcceptedKey.Text; }
		}

		public string FrequenciesRejectedKey
		{
			set { textBoxFrequenciesRejectedKey.Text = value; }
			get { return textBoxFrequenciesRejectedKey.Text; }
		}
	}
}
