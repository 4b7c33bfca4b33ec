/*
 * Drives a real FormDesk window through its controls and checks what its calendars, text boxes and
 * day counters show. Start writes a Config to the registry before building the form, so each test
 * begins from known settings: yyyy-MM-dd dates, not on top, and KeepSpan as given. The helpers
 * find controls by name and raise their protected On... handlers by reflection where no public
 * trigger exists. Shows checks all three calendars, their strings and both counts at once, and
 * SetUp fills the setup dialog from a timer tick.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DeskCalendar {
	public class FormDeskTests {
		static DateTime today=DateTime.Today;

		static FormDesk Start(bool keepSpan) {
			Config c=new Config();
			c.CurrentDateFormat=new DateFormat("2000-08-17","yyyy-MM-dd");
			c.AlwaysOnTop=false;
			c.KeepSpan=keepSpan;
			c.Title="Desk Test";
			c.RegistryWrite();
			FormDesk f=new FormDesk();
			f.Show();
			return f;
		}
		static void Raise(Control c,string on,EventArgs e) {
			// GetMethod finds a non-public instance method by its exact name, so handlers such as
			// OnDateSelected can be called as if the user had acted.
			c.GetType().GetMethod(on,BindingFlags.Instance|BindingFlags.NonPublic).Invoke(c,new object[] {e});
		}
		static MonthCalendar Cal(Form f,string name) {
			return (MonthCalendar) f.Controls["monthCalendar"+name];
		}
		static void Pick(Form f,string name,DateTime d) {
			Cal(f,name).SetDate(d);
			// SetDate moves the selection without raising DateSelected, so the event is raised
			// here to let the form react to the pick.
			Raise(Cal(f,name),"OnDateSelected",new DateRangeEventArgs(d,d));
		}
		static void Press(Form f,string name) {
			((Button) f.Controls[name]).PerformClick();
		}
		static decimal Days(Form f,string name) {
			return ((NumericUpDown) f.Controls["numericUpDown"+name]).Value;
		}
		static void Shows(Form f,DateTime prev,DateTime now,DateTime next) {
			Assert.Equal(new DateTime[] {prev,now,next},new DateTime[] {Cal(f,"Prev").SelectionStart,Cal(f,"This").SelectionStart,Cal(f,"Next").SelectionStart});
			Assert.Equal(new string[] {prev.ToString("yyyy-MM-dd"),now.ToString("yyyy-MM-dd"),next.ToString("yyyy-MM-dd")},new string[] {f.Controls["textBoxPrev"].Text,f.Controls["textBoxThis"].Text,f.Controls["textBoxNext"].Text});
			// Counts are plain calendar days: 2026-01-10 to 2026-01-31 gives 21. This helper
			// therefore fits only while weekday counting is off.
			Assert.Equal(new decimal[] {(now-prev).Days,(next-now).Days},new decimal[] {Days(f,"Prev"),Days(f,"Next")});
		}
		static void SetUp(Form f,string example,string title,bool onTop,string button) {
			// The timer starts before the button press, so the dialog can be filled from a tick
			// even if opening it blocks until it closes.
			Timer t=new Timer();
			t.Tick+=delegate {
				foreach (Form s in Application.OpenForms) {
					if (s is FormSetup) {
						// The timer is stopped first so that later ticks don't fill the dialog a
						// second time.
						t.Stop();
						ComboBox c=(ComboBox) s.Controls["comboBoxDateFormat"];
						// Items are matched by their example string for 2000-08-17, such as
						// 17-08-00. If nothing matches, the index becomes -1.
						c.SelectedIndex=c.FindStringExact(example);
						s.Controls["textBoxTitle"].Text=title;
						((CheckBox) s.Controls["checkBoxAlwaysOnTop"]).Checked=onTop;
						Press(s,"button"+button);
						return;
					}
				}
			};
			t.Start();
			Press(f,"buttonSetup");
		}

		[Fact]
		public void StartOpensOnTodayWithTheSettings() {
			FormDesk f=Start(true);
			Assert.Equal("Desk Test",f.Text);
			Assert.False(f.TopMost);
			Shows(f,today.AddMonths(-1),today,today.AddMonths(1));
			f.Close();
		}

		[Fact]
		public void NextAndPrevousMoveAMonthWithKeepSpanOnAndOff() {
			DateTime p=new DateTime(2026,1,10),t=new DateTime(2026,1,31),n=new DateTime(2026,3,5);
			FormDesk f=Start(true);
			Pick(f,"Prev",p); Pick(f,"This",t); Pick(f,"Next",n);
			// With KeepSpan on, each calendar moves a month on its own. 31 Jan becomes 28 Feb, and
			// going back gives 28 Jan, not 31.
			Press(f,"buttonIncroment");
			Shows(f,new DateTime(2026,2,10),new DateTime(2026,2,28),new DateTime(2026,4,5));
			Press(f,"buttonDecroment");
			Shows(f,p,new DateTime(2026,1,28),n);
			f.Close();
			f=Start(false);
			Pick(f,"Prev",p); Pick(f,"This",t); Pick(f,"Next",n);
			// With KeepSpan off, only This moves, and Prev and Next are reset to a month either
			// side of it: 28 Feb gives 28 Jan and 28 Mar.
			Press(f,"buttonIncroment");
			Shows(f,new DateTime(2026,1,28),new DateTime(2026,2,28),new DateTime(2026,3,28));
			Press(f,"buttonDecroment");
			Shows(f,new DateTime(2025,12,28),new DateTime(2026,1,28),new DateTime(2026,2,28));
			f.Close();
		}

		[Fact]
		public void TodayMovesBackToToday() {
			FormDesk f=Start(true);
			Pick(f,"This",new DateTime(2020,5,5));
			Press(f,"buttonToday");
			Shows(f,today.AddMonths(-1),today,today.AddMonths(1));
			f.Close();
		}

		[Fact]
		public void PickedDatesUpdateCountsAndStrings() {
			DateTime p=new DateTime(2026,3,1),t=new DateTime(2026,3,20),n=new DateTime(2026,4,2);
			FormDesk f=Start(true);
			Pick(f,"Prev",p);
			// Picking one calendar changes only its own date and count; the others keep their
			// start values around today.
			Shows(f,p,today,today.AddMonths(1));
			Pick(f,"This",t);
			Shows(f,p,t,today.AddMonths(1));
			Pick(f,"Next",n);
			Shows(f,p,t,n);
			f.Close();
		}

		[Fact]
		public void WeekDaysCountsMondayToFridayAndZeroWhenPrevIsAfterThis() {
			FormDesk f=Start(true);
			Pick(f,"Prev",new DateTime(2026,11,6));
			Pick(f,"This",new DateTime(2026,11,16));
			Pick(f,"Next",new DateTime(2026,11,21));
			// Raising Click switches counting to weekdays. Weekdays after the earlier date through
			// the later one are counted: 9–13 and 16 Nov give 6, and 17–20 Nov give 4 because the
			// 21st is a Saturday.
			Raise(f.Controls["checkBoxWeekDays"],"OnClick",EventArgs.Empty);
			Assert.Equal(new decimal[] {6,4},new decimal[] {Days(f,"Prev"),Days(f,"Next")});
			Pick(f,"Prev",new DateTime(2026,11,20));
			// When Prev falls after This, the count is 0, not negative.
			Assert.Equal(0,Days(f,"Prev"));
			f.Close();
		}

		[Fact]
		public void DaysBoxMovesPrevBackAndNextForwardFromThis() {
			FormDesk f=Start(true);
			Pick(f,"This",new DateTime(2026,12,10));
			((NumericUpDown) f.Controls["numericUpDownPrev"]).Value=10;
			// The form acts on the box's Click, so Click is raised after Value is set. Ten days
			// back from 10 Dec is 30 Nov, and 45 days on is 24 Jan.
			Raise(f.Controls["numericUpDownPrev"],"OnClick",EventArgs.Empty);
			((NumericUpDown) f.Controls["numericUpDownNext"]).Value=45;
			Raise(f.Controls["numericUpDownNext"],"OnClick",EventArgs.Empty);
			Shows(f,new DateTime(2026,11,30),new DateTime(2026,12,10),new DateTime(2027,1,24));
			Raise(f.Controls["checkBoxWeekDays"],"OnClick",EventArgs.Empty);
			((NumericUpDown) f.Controls["numericUpDownPrev"]).Value=5;
			Raise(f.Controls["numericUpDownPrev"],"OnClick",EventArgs.Empty);
			((NumericUpDown) f.Controls["numericUpDownNext"]).Value=5;
			Raise(f.Controls["numericUpDownNext"],"OnClick",EventArgs.Empty);
			// In weekday mode, 5 back from Thursday 10 Dec skips the weekend to Thursday 3 Dec,
			// and 5 on gives Thursday 17 Dec.
			Assert.Equal(new object[] {new DateTime(2026,12,3),5m,new DateTime(2026,12,17),5m},new object[] {Cal(f,"Prev").SelectionStart,Days(f,"Prev"),Cal(f,"Next").SelectionStart,Days(f,"Next")});
			f.Close();
		}

		[Fact]
		public void ClickOrDoubleClickCopiesTheDateString() {
			FormDesk f=Start(true);
			TextBox t=(TextBox) f.Controls["textBoxThis"];
			// A click selects the whole date string and copies it to the clipboard; a double-click
			// does the same.
			Raise(t,"OnClick",EventArgs.Empty);
			Assert.Equal(today.ToString("yyyy-MM-dd"),t.SelectedText);
			Assert.Equal(t.Text,Clipboard.GetText());
			t=(TextBox) f.Controls["textBoxNext"];
			Raise(t,"OnDoubleClick",EventArgs.Empty);
			Assert.Equal(t.Text,t.SelectedText);
			Assert.Equal(t.Text,Clipboard.GetText());
			f.Close();
		}

		[Fact]
		public void SetUpOkAppliesAtOnceAndCancelChangesNothing() {
			FormDesk f=Start(true);
			object[] ok={"My Cal",true,today.ToString("dd-MM-yy"),true};
			SetUp(f,"17-08-00","My Cal",true,"OK");
			// OK applies the title, top-most setting and date format at once, and the form is
			// enabled again after the dialog closes.
			Assert.Equal(ok,new object[] {f.Text,f.TopMost,f.Controls["textBoxThis"].Text,f.Enabled});
			// Cancel leaves all three as OK set them.
			SetUp(f,"2000-08-17","Other",false,"Cancel");
			Assert.Equal(ok,new object[] {f.Text,f.TopMost,f.Controls["textBoxThis"].Text,f.Enabled});
			f.Close();
		}

		[Fact]
		public void SettingsFromSetUpAreThereAtTheNextStart() {
			FormDesk f=Start(true);
			SetUp(f,"17-08-00","My Cal",true,"OK");
			f.Close();
			// A new form, without being shown, already carries the settings saved through OK.
			f=new FormDesk();
			Assert.Equal("My Cal",f.Text);
			Assert.True(f.TopMost);
			Assert.Equal(today.ToString("dd-MM-yy"),f.Controls["textBoxThis"].Text);
			f.Close();
		}
	}
}
