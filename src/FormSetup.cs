/*
 * Lets the user edit a Config passed in by the caller through a modal dialog. The constructor
 * copies the config's values into the controls and fills the format list. OK writes the controls
 * back into that same object and closes, while Cancel closes without touching it. The caller reads
 * the changes from its own reference after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DeskCalendar {
	public class FormSetup : System.Windows.Forms.Form {
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ComboBox comboBoxDateFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxAlwaysOnTop;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox checkBoxKeepSpan;
		private System.Windows.Forms.ToolTip toolTip1;
		private Config con;

		public FormSetup(Config con) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.con=con;
			// load format examples
			checkBoxAlwaysOnTop.Checked=this.con.AlwaysOnTop;
			checkBoxKeepSpan.Checked=this.con.KeepSpan;
			textBoxTitle.Text=this.con.Title;
			// The list shows each DateFormat's sample text; the format string travels in the item
			// itself and is read back by casting the selected item in buttonOK_Click.
			comboBoxDateFormat.DisplayMember="ForamtExample";
			comboBoxDateFormat.ValueMember="ForamtString";
			comboBoxDateFormat.Items.Add(new DateFormat("08/17/2000","d"));
			comboBoxDateFormat.Items.Add(new DateFormat("Thursday, August 17, 2000","D"));
			comboBoxDateFormat.Items.Add(new DateFormat("August 17","m"));
			comboBoxDateFormat.Items.Add(new DateFormat("August, 2000","y"));
			comboBoxDateFormat.Items.Add(new DateFormat("Thursday, August 17 2000","dddd, MMMM dd yyyy"));
			comboBoxDateFormat.Items.Add(new DateFormat("Thu, Aug 17 '00","ddd, MMM d, yy"));
			comboBoxDateFormat.Items.Add(new DateFormat("Thursday, August 17","dddd, MMMM dd"));
			comboBoxDateFormat.Items.Add(new DateFormat("8/00","M/y"));
			comboBoxDateFormat.Items.Add(new DateFormat("17-08-00","dd-MM-yy"));
			comboBoxDateFormat.Items.Add(new DateFormat("000817","yyMMdd"));
			comboBoxDateFormat.Items.Add(new DateFormat("20000817","yyyyMMdd"));
			comboBoxDateFormat.Items.Add(new DateFormat("00-08-17","yy-MM-dd"));
			comboBoxDateFormat.Items.Add(new DateFormat("2000-08-17","yyyy-MM-dd"));

			// The stored choice is matched by sample text, not by format string; FindStringExact
			// returns -1 when no item's text matches, which leaves nothing selected.
			comboBoxDateFormat.SelectedIndex=comboBoxDateFormat.FindStringExact(this.con.CurrentDateFormat.ForamtExample);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null)  {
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.buttonOK = new System.Windows.Forms.Button();
			this.comboBoxDateFormat = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxAlwaysOnTop = new System.Windows.Forms.CheckBox();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxKeepSpan = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(112, 104);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(56, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// comboBoxDateFormat
			// 
			this.comboBoxDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDateFormat.Location = new System.Drawing.Point(8, 24);
			this.comboBoxDateFormat.Name = "comboBoxDateFormat";
			this.comboBoxDateFormat.Size = new System.Drawing.Size(152, 21);
			this.comboBoxDateFormat.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Date Format";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(200, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(56, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// checkBoxAlwaysOnTop
			// 
			this.checkBoxAlwaysOnTop.Location = new System.Drawing.Point(8, 48);
			this.checkBoxAlwaysOnTop.Name = "checkBoxAlwaysOnTop";
			this.checkBoxAlwaysOnTop.Size = new System.Drawing.Size(80, 16);
			this.checkBoxAlwaysOnTop.TabIndex = 4;
			this.checkBoxAlwaysOnTop.Text = "On Top";
			this.toolTip1.SetToolTip(this.checkBoxAlwaysOnTop, "Alsways keep this application on top");
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Location = new System.Drawing.Point(208, 24);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(168, 20);
			this.textBoxTitle.TabIndex = 5;
			this.textBoxTitle.Text = "Desk Clock";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Title";
			// 
			// checkBoxKeepSpan
			// 
			this.checkBoxKeepSpan.Location = new System.Drawing.Point(8, 72);
			this.checkBoxKeepSpan.Name = "checkBoxKeepSpan";
			this.checkBoxKeepSpan.Size = new System.Drawing.Size(104, 16);
			this.checkBoxKeepSpan.TabIndex = 7;
			this.checkBoxKeepSpan.Text = "Keep Span";
			this.toolTip1.SetToolTip(this.checkBoxKeepSpan, "Keep month psan when moving to Next or Previous");
			// 
			// FormSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 144);
			this.Controls.Add(this.checkBoxKeepSpan);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.checkBoxAlwaysOnTop);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxDateFormat);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetup";
			this.Text = "Desk Calander Setup";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e) {
			// The DateFormat instance from the list is stored as is, and none of these changes
			// reach the registry until the main form saves on dispose.
			con.CurrentDateFormat=(DateFormat) comboBoxDateFormat.Items[comboBoxDateFormat.SelectedIndex];
			con.AlwaysOnTop=checkBoxAlwaysOnTop.Checked;
			con.KeepSpan=checkBoxKeepSpan.Checked;
			con.Title=textBoxTitle.Text;
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

	}
}
