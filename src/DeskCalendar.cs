/*
 * Shows three month calendars side by side and keeps the day gaps between them, and a formatted
 * date under each, in step. Every navigation or selection handler first moves calendars with
 * SetDate and then calls CalDays, which recomputes both gap counts and all three texts from the
 * calendars' SelectionStart. Editing a gap count works the other way and moves an outer calendar
 * relative to the middle one. A Config read from the registry at construction is shared with the
 * setup dialog and written back on disposal.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DeskCalendar {
	public class FormDesk : System.Windows.Forms.Form {
		private System.Windows.Forms.NumericUpDown numericUpDownPrev;
		private System.Windows.Forms.NumericUpDown numericUpDownNext;
		private System.Windows.Forms.Button buttonToday;
		private System.Windows.Forms.Button buttonDecroment;
		private System.Windows.Forms.Button buttonIncroment;
		private System.Windows.Forms.MonthCalendar monthCalendarNext;
		private System.Windows.Forms.MonthCalendar monthCalendarThis;
		private System.Windows.Forms.MonthCalendar monthCalendarPrev;
		private System.Windows.Forms.TextBox textBoxThis;
		private System.Windows.Forms.TextBox textBoxNext;
		private System.Windows.Forms.TextBox textBoxPrev;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button buttonSetup;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxWeekDays;
		
		public FormDesk() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//registry
			config=new Config();
			config.RegistryRead();
			Text=config.Title;
			TopMost=config.AlwaysOnTop;

			// Today at startup time
			DateTime now=System.DateTime.Now;
			monthCalendarThis.SetDate(now);
			monthCalendarNext.SetDate(now.AddMonths(1));
			monthCalendarPrev.SetDate(now.AddMonths(-1));
			CalDays();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Settings are saved only when disposing with a non-null designer container.
			if( disposing ) {
				if (components != null)  {
					//registry
					config.RegistryWrite();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDesk));
			this.numericUpDownPrev = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownNext = new System.Windows.Forms.NumericUpDown();
			this.buttonToday = new System.Windows.Forms.Button();
			this.buttonDecroment = new System.Windows.Forms.Button();
			this.buttonIncroment = new System.Windows.Forms.Button();
			this.monthCalendarNext = new System.Windows.Forms.MonthCalendar();
			this.monthCalendarThis = new System.Windows.Forms.MonthCalendar();
			this.monthCalendarPrev = new System.Windows.Forms.MonthCalendar();
			this.textBoxThis = new System.Windows.Forms.TextBox();
			this.textBoxNext = new System.Windows.Forms.TextBox();
			this.textBoxPrev = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonSetup = new System.Windows.Forms.Button();
			this.checkBoxWeekDays = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrev)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNext)).BeginInit();
			this.SuspendLayout();
			// 
			// numericUpDownPrev
			// 
			this.numericUpDownPrev.Location = new System.Drawing.Point(168, 8);
			this.numericUpDownPrev.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDownPrev.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
			this.numericUpDownPrev.Name = "numericUpDownPrev";
			this.numericUpDownPrev.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownPrev.TabIndex = 20;
			this.numericUpDownPrev.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.numericUpDownPrev, "Days between previous month and this mounth");
			this.numericUpDownPrev.Click += new System.EventHandler(this.numericUpDownPrev_ValueChanged);
			// 
			// numericUpDownNext
			// 
			this.numericUpDownNext.Location = new System.Drawing.Point(352, 8);
			this.numericUpDownNext.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDownNext.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
			this.numericUpDownNext.Name = "numericUpDownNext";
			this.numericUpDownNext.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownNext.TabIndex = 19;
			this.numericUpDownNext.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.numericUpDownNext, "Days between previous month and this mounth");
			this.numericUpDownNext.Click += new System.EventHandler(this.numericUpDownNext_ValueChanged);
			// 
			// buttonToday
			// 
			this.buttonToday.Location = new System.Drawing.Point(248, 8);
			this.buttonToday.Name = "buttonToday";
			this.buttonToday.Size = new System.Drawing.Size(64, 24);
			this.buttonToday.TabIndex = 18;
			this.buttonToday.Text = "Today";
			this.toolTip1.SetToolTip(this.buttonToday, "Move all three calanders to the this 3  month period");
			this.buttonToday.Click += new System.EventHandler(this.buttonToday_Click);
			// 
			// buttonDecroment
			// 
			this.buttonDecroment.Location = new System.Drawing.Point(88, 8);
			this.buttonDecroment.Name = "buttonDecroment";
			this.buttonDecroment.Size = new System.Drawing.Size(64, 23);
			this.buttonDecroment.TabIndex = 17;
			this.buttonDecroment.Text = "Prevous 3";
			this.toolTip1.SetToolTip(this.buttonDecroment, "Move all three calanders to the Previous month");
			this.buttonDecroment.Click += new System.EventHandler(this.buttonDecroment_Click);
			// 
			// buttonIncroment
			// 
			this.buttonIncroment.Location = new System.Drawing.Point(416, 8);
			this.buttonIncroment.Name = "buttonIncroment";
			this.buttonIncroment.Size = new System.Drawing.Size(64, 23);
			this.buttonIncroment.TabIndex = 16;
			this.buttonIncroment.Text = "Next 3";
			this.toolTip1.SetToolTip(this.buttonIncroment, "Move all three calanders to the next month");
			this.buttonIncroment.Click += new System.EventHandler(this.buttonIncroment_Click);
			// 
			// monthCalendarNext
			// 
			this.monthCalendarNext.Location = new System.Drawing.Point(376, 32);
			this.monthCalendarNext.Name = "monthCalendarNext";
			this.monthCalendarNext.TabIndex = 15;
			this.monthCalendarNext.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarNext_DateSelected);
			// 
			// monthCalendarThis
			// 
			this.monthCalendarThis.Location = new System.Drawing.Point(192, 32);
			this.monthCalendarThis.Name = "monthCalendarThis";
			this.monthCalendarThis.TabIndex = 14;
			this.monthCalendarThis.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarThis_DateSelected);
			// 
			// monthCalendarPrev
			// 
			this.monthCalendarPrev.Location = new System.Drawing.Point(8, 32);
			this.monthCalendarPrev.Name = "monthCalendarPrev";
			this.monthCalendarPrev.TabIndex = 13;
			this.monthCalendarPrev.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarPrev_DateSelected);
			// 
			// textBoxThis
			// 
			this.textBoxThis.Location = new System.Drawing.Point(192, 192);
			this.textBoxThis.Name = "textBoxThis";
			this.textBoxThis.ReadOnly = true;
			this.textBoxThis.Size = new System.Drawing.Size(176, 20);
			this.textBoxThis.TabIndex = 21;
			this.textBoxThis.Text = "Date String";
			this.toolTip1.SetToolTip(this.textBoxThis, "Click to copy to past buffer");
			this.textBoxThis.Click += new System.EventHandler(this.textBoxThis_Click);
			this.textBoxThis.DoubleClick += new System.EventHandler(this.textBoxThis_DoubleClick);
			// 
			// textBoxNext
			// 
			this.textBoxNext.Location = new System.Drawing.Point(376, 192);
			this.textBoxNext.Name = "textBoxNext";
			this.textBoxNext.ReadOnly = true;
			this.textBoxNext.Size = new System.Drawing.Size(176, 20);
			this.textBoxNext.TabIndex = 22;
			this.textBoxNext.Text = "Date String";
			this.toolTip1.SetToolTip(this.textBoxNext, "Click to copy to past buffer");
			this.textBoxNext.Click += new System.EventHandler(this.textBoxNext_Click);
			this.textBoxNext.DoubleClick += new System.EventHandler(this.textBoxNext_DoubleClick);
			// 
			// textBoxPrev
			// 
			this.textBoxPrev.Location = new System.Drawing.Point(8, 192);
			this.textBoxPrev.Name = "textBoxPrev";
			this.textBoxPrev.ReadOnly = true;
			this.textBoxPrev.Size = new System.Drawing.Size(176, 20);
			this.textBoxPrev.TabIndex = 23;
			this.textBoxPrev.Text = "Date String";
			this.toolTip1.SetToolTip(this.textBoxPrev, "Click to copy to past buffer");
			this.textBoxPrev.Click += new System.EventHandler(this.textBoxPrev_Click);
			this.textBoxPrev.DoubleClick += new System.EventHandler(this.textBoxPrev_DoubleClick);
			// 
			// buttonSetup
			// 
			this.buttonSetup.Location = new System.Drawing.Point(0, 0);
			this.buttonSetup.Name = "buttonSetup";
			this.buttonSetup.Size = new System.Drawing.Size(56, 24);
			this.buttonSetup.TabIndex = 24;
			this.buttonSetup.Text = "SetUp";
			this.buttonSetup.Click += new System.EventHandler(this.buttonSetUp_Click);
			// 
			// checkBoxWeekDays
			// 
			this.checkBoxWeekDays.AutoSize = true;
			this.checkBoxWeekDays.Location = new System.Drawing.Point(487, 10);
			this.checkBoxWeekDays.Name = "checkBoxWeekDays";
			this.checkBoxWeekDays.Size = new System.Drawing.Size(82, 17);
			this.checkBoxWeekDays.TabIndex = 25;
			this.checkBoxWeekDays.Text = "Week Days";
			this.checkBoxWeekDays.UseVisualStyleBackColor = true;
			this.checkBoxWeekDays.Click += new System.EventHandler(this.checkBoxWeekDays_Click);
			// 
			// FormDesk
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(568, 224);
			this.Controls.Add(this.checkBoxWeekDays);
			this.Controls.Add(this.buttonSetup);
			this.Controls.Add(this.textBoxPrev);
			this.Controls.Add(this.textBoxNext);
			this.Controls.Add(this.textBoxThis);
			this.Controls.Add(this.numericUpDownPrev);
			this.Controls.Add(this.numericUpDownNext);
			this.Controls.Add(this.buttonToday);
			this.Controls.Add(this.buttonDecroment);
			this.Controls.Add(this.buttonIncroment);
			this.Controls.Add(this.monthCalendarNext);
			this.Controls.Add(this.monthCalendarThis);
			this.Controls.Add(this.monthCalendarPrev);
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormDesk";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Desk Calendar";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrev)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNext)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.Run(new FormDesk());
		}

		private void buttonIncroment_Click(object sender, System.EventArgs e) {
			// AddMonths keeps the day of month but clamps it to the target month's length, e.g.
			// January 31 becomes February 28 in a non-leap year.
			DateTime seldate=monthCalendarThis.SelectionStart.AddMonths(1);
			monthCalendarThis.SetDate(seldate);

			// With KeepSpan each outer calendar moves one month from its own date, so custom gaps
			// survive; otherwise they reset to one month either side of the new middle date.
			if (config.KeepSpan) {
				// Keep original span
				monthCalendarNext.SetDate(monthCalendarNext.SelectionStart.AddMonths(1));
				monthCalendarPrev.SetDate(monthCalendarPrev.SelectionStart.AddMonths(1));
			} else {
				// Today "now" based on center monthCalendarThis date
				monthCalendarNext.SetDate(seldate.AddMonths(1));
				monthCalendarPrev.SetDate(seldate.AddMonths(-1));
			}
			CalDays();
		}

		private void buttonDecroment_Click(object sender, System.EventArgs e) {
			DateTime seldate=monthCalendarThis.SelectionStart.AddMonths(-1);
			monthCalendarThis.SetDate(seldate);
			if (config.KeepSpan) {
				// Keep original span
				monthCalendarNext.SetDate(monthCalendarNext.SelectionStart.AddMonths(-1));
				monthCalendarPrev.SetDate(monthCalendarPrev.SelectionStart.AddMonths(-1));
			} else {
				// Today "now" based on center monthCalendarThis date
				monthCalendarNext.SetDate(seldate.AddMonths(1));
				monthCalendarPrev.SetDate(seldate.AddMonths(-1));
			}
			CalDays();
		}

		private void buttonToday_Click(object sender, System.EventArgs e) {
			DateTime now=System.DateTime.Now;
			monthCalendarThis.SetDate(now);
			monthCalendarNext.SetDate(now.AddMonths(1));
			monthCalendarPrev.SetDate(now.AddMonths(-1));

			CalDays();

		}
		private void monthCalendarPrev_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e) {
			CalDays();
		}

		private void monthCalendarThis_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e) {
			CalDays();
		}

		private void monthCalendarNext_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e) {
			CalDays();
		}

		private void numericUpDownPrev_ValueChanged(object sender, System.EventArgs e) {
			DateTime seldate=monthCalendarThis.SelectionStart;
			// Wired to the control's Click event. The shown count is the gap back from the middle
			// date, so it is negated; e.g. 10 puts the previous calendar 10 days before the middle
			// one.
			double days=(double)numericUpDownPrev.Value * -1 ;
			if (checkBoxWeekDays.Checked) {
				// In week-day mode the count becomes a signed calendar-day offset, so that
				// WeekDays over the new range gives back the same count.
				days=WeekDaysToDays(seldate,numericUpDownPrev.Value,-1);
			}
			monthCalendarPrev.SetDate(seldate.AddDays(days));
			CalDays();
		}

		private void numericUpDownNext_ValueChanged(object sender, System.EventArgs e) {
			DateTime seldate=monthCalendarThis.SelectionStart;
			double days=(double)numericUpDownNext.Value;
			if (checkBoxWeekDays.Checked) {
				days=WeekDaysToDays(seldate,numericUpDownNext.Value,1);
			}
			monthCalendarNext.SetDate(seldate.AddDays(days));
			CalDays();
		}

		private void textBoxPrev_DoubleClick(object sender, System.EventArgs e) {
			textBoxPrev.SelectAll();
			// Single and double clicks both select and copy the whole text; the clipboard relies
			// on the STA thread set on Main.
			Clipboard.SetDataObject(textBoxPrev.Text);
		}

		private void textBoxThis_DoubleClick(object sender, System.EventArgs e) {
			textBoxThis.SelectAll();
			Clipboard.SetDataObject(textBoxThis.Text);
		}

		private void textBoxNext_DoubleClick(object sender, System.EventArgs e) {
			textBoxNext.SelectAll();
			Clipboard.SetDataObject(textBoxNext.Text);
		}

		private void textBoxPrev_Click(object sender, System.EventArgs e) {
			textBoxPrev.SelectAll();
			Clipboard.SetDataObject(textBoxPrev.Text);
		}

		private void textBoxThis_Click(object sender, System.EventArgs e) {
			textBoxThis.SelectAll();
			Clipboard.SetDataObject(textBoxThis.Text);
		}

		private void textBoxNext_Click(object sender, System.EventArgs e) {
			textBoxNext.SelectAll();
			Clipboard.SetDataObject(textBoxNext.Text);
		}
		Config config;
		private void buttonSetUp_Click(object sender, System.EventArgs e) {
			FormSetup fs=new FormSetup(config);
			fs.ShowDialog();
			// FormSetup edits the shared config in place, so its values are reapplied here after
			// the modal dialog closes; Cancel leaves them unchanged.
			TopMost=config.AlwaysOnTop;
			Text=config.Title;
			CalDays();
		}
		public	void CalDays() {
			// Adjust numeric updown fields
			if (checkBoxWeekDays.Checked) {
				// WeekDays returns 0 when the first date is not earlier than the second, so in
				// this mode an out-of-order pair shows 0, while the day-count branch can show a
				// negative gap.
				numericUpDownPrev.Value=WeekDays(monthCalendarPrev.SelectionStart,monthCalendarThis.SelectionStart);
				numericUpDownNext.Value=WeekDays(monthCalendarThis.SelectionStart,monthCalendarNext.SelectionStart);
			} else {
				TimeSpan p=monthCalendarThis.SelectionStart-monthCalendarPrev.SelectionStart;
				numericUpDownPrev.Value=p.Days;
				TimeSpan n=monthCalendarNext.SelectionStart-monthCalendarThis.SelectionStart;
				numericUpDownNext.Value=n.Days;
			}
			// Adjust string displayss
			textBoxThis.Text=monthCalendarThis.SelectionStart.ToString(config.CurrentDateFormat.ForamtString);
			textBoxNext.Text=monthCalendarNext.SelectionStart.ToString(config.CurrentDateFormat.ForamtString);
			textBoxPrev.Text=monthCalendarPrev.SelectionStart.ToString(config.CurrentDateFormat.ForamtString);
		}
		/// <summary>
		/// Counts Monday-to-Friday dates after Start, up to and including End, stepping whole days
		/// by date; e.g. Friday to the next Monday gives 1, since Saturday and Sunday are skipped.
		/// </summary>
		public int WeekDays(DateTime Start,DateTime End) {
			int i=0;
			if (Start<End) {
				while (Start.Date!=End.Date) {
					Start=Start.AddDays(1);
					if (Start.DayOfWeek != DayOfWeek.Sunday && Start.DayOfWeek !=DayOfWeek.Saturday) {
						i++;
					}
				}
				return i;
 			} else { 
				return 0;
			}
		}
		public double WeekDaysToDays(DateTime Start,decimal Count,int Step) {
			// Days from Start to the nearest date that WeekDays counts Count week days away
			double days=0;
			while (Count>0) {
				// Max checks the date being stepped onto when going forward and the date being
				// left when going back, matching the end that WeekDays counts. E.g. Start Monday,
				// Count 1, Step -1: Monday counts, days becomes -1 (Sunday), and WeekDays(Sunday,
				// Monday) is 1. A Count of zero or less returns 0.
				DayOfWeek d=Start.AddDays(Math.Max(days,days+Step)).DayOfWeek;
				days+=Step;
				if (d!=DayOfWeek.Sunday && d!=DayOfWeek.Saturday) {
					Count--;
				}
			}
			return days;
		}

		private void checkBoxWeekDays_Click(object sender, System.EventArgs e) {
			// Toggling the mode keeps the calendars and only recounts the gaps in the new unit.
			CalDays();
		}
	}
}
