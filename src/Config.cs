/*
 * Holds the calendar's settings and moves them to and from a per-user registry key. The
 * constructor fills in defaults, RegistryRead replaces them with stored values (or the same
 * defaults when a value is missing), and RegistryWrite stores them back. Both open the key with
 * CreateSubKey, so the key is created on first use.
 */
using System;
using Microsoft.Win32;

namespace DeskCalendar {
	public class Config {
		private DateFormat currentDateFormat;

		public Config() {
			RegistrySubKey="Software\\MeltaTo\\DeskCalander\\Init";
			CurrentDateFormat=new DateFormat("Thursday, August 17, 2000","D");
			AlwaysOnTop=true;
			Title="Desk Calendar";
		}
		public DateFormat CurrentDateFormat {
			get { return currentDateFormat; }
			set { currentDateFormat=value;    }
		}
		public void   RegistryRead() {
			RegistryKey r=Registry.CurrentUser.CreateSubKey(RegistrySubKey);
			CurrentDateFormat=new DateFormat( (string) r.GetValue("DateFormatExample","Thursday, August 17, 2000"),(string) r.GetValue("DateFormatString","D") );
			// SetValue writes a bool as the string "True" or "False", so comparing with "True"
			// restores it; any other stored text reads as false.
			AlwaysOnTop=Object.Equals(r.GetValue("AlwaysOnTop","True") , "True");
			KeepSpan=Object.Equals(r.GetValue("KeepSpan","True"),"True");
			Title=(string) r.GetValue("Title","Desk Calendar");
			r.Close();
		}
		public void   RegistryWrite() {
			RegistryKey r=Registry.CurrentUser.CreateSubKey(RegistrySubKey);
			r.SetValue("DateFormatExample",CurrentDateFormat.ForamtExample );
			r.SetValue("DateFormatString",CurrentDateFormat.ForamtString);
			r.SetValue("AlwaysOnTop",AlwaysOnTop);
			r.SetValue("KeepSpan",KeepSpan);
			r.SetValue("Title",Title);
			r.Close();
		}
		private string registrysubkey;
		private bool alwaysontop;
		public string RegistrySubKey {
			get { return registrysubkey;	}
			set { registrysubkey=value;	}
		}
		public bool AlwaysOnTop {
			get { return alwaysontop;	}
			set { alwaysontop=value;	}
		}
		private string title;

		public string Title {
			get { return title;	}
			set { title=value;	}

		}
		private bool keepspan;

		public bool KeepSpan {
			get { return keepspan;	}
			set { keepspan=value;	}
		}

	}
	/// <summary>
	/// Pairs the sample text shown to the user with the format string passed to DateTime.ToString.
	/// </summary>
	public class DateFormat {
		public string ForamtExample { get; set;}
		public string ForamtString { get; set;}
		public DateFormat(string formatExample,string formatString) {
			ForamtExample=formatExample;
			ForamtString=formatString;
		}
	}
}
