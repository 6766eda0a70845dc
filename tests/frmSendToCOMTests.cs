/*
 * Exercises frmSendToCOM through the registry: each test seeds Port and Baudrate under one key,
 * opens the form, and checks what it shows or stores. The Set helper fills the combo boxes, clicks
 * the button, answers the warning box from a timer and captures console output. Tests run one at a
 * time because they share that registry key and the process-wide Console.Out.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CReg;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SendToCOM.Tests
{
	public class frmSendToCOMTests
	{
		const string Key = "Drivers\\BuiltIn\\PMSer";

		static int Stored(string name)
		{
			// Stays 0 if the key or name is absent.
			int iValue = 0;
			UtilRegistry.GetValue(Key, name, ref iValue);
			return iValue;
		}

		static frmSendToCOM Open(int iPort, int iBaudrate)
		{
			UtilRegistry.SetValue(Key, "Port", iPort);
			UtilRegistry.SetValue(Key, "Baudrate", iBaudrate);
			frmSendToCOM form = new frmSendToCOM();
			form.Show();
			return form;
		}

		static Control Find(Form form, string name)
		{
			// Searches nested controls too, and throws if no control has that name.
			return form.Controls.Find(name, true)[0];
		}

		// Sets port and baud rate, clicks Set, answers the Yes/No box and returns what went to the console.
		static string Set(frmSendToCOM form, string port, string baudrate, DialogResult answer)
		{
			Find(form, "cmbPort").Text = port;
			Find(form, "cmbBaudrate").Text = baudrate;
			Timer timer = new Timer();
			timer.Interval = 50;
			// The click blocks inside a modal box, so these ticks, pumped by that box's message
			// loop, are what answer it.
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Text == "Warning !")
					{
						timer.Stop();
						// Setting DialogResult closes the modal form with that answer.
						open.DialogResult = answer;
						return;
					}
				}
			};
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				timer.Start();
				((Button)Find(form, "btOpenCOM")).PerformClick();
			}
			finally
			{
				timer.Dispose();
				// Restored in finally so that a throwing click cannot leave later tests writing to
				// the captured writer.
				Console.SetOut(console);
			}
			return output.ToString();
		}

		[Fact]
		public void OpenShowsStoredPortAndBaudrate()
		{
			using (frmSendToCOM form = Open(3, 38400))
			{
				Assert.Equal("3", Find(form, "cmbPort").Text);
				Assert.Equal("38400", Find(form, "cmbBaudrate").Text);
			}
			using (frmSendToCOM form = Open(7, 9600))
			{
				// A stored port of 7 is expected to leave the port box empty while the baud rate
				// still shows.
				Assert.Equal("", Find(form, "cmbPort").Text);
				Assert.Equal("9600", Find(form, "cmbBaudrate").Text);
			}
		}

		[Fact]
		public void SetAndYesWritesValuesAndLogsFailedReboot()
		{
			using (frmSendToCOM form = Open(2, 9600))
			{
				string output = Set(form, "5", "115200", DialogResult.Yes);
				Assert.Equal(5, Stored("Port"));
				Assert.Equal(115200, Stored("Baudrate"));
				Assert.NotEqual("", output.Trim());
			}
		}

		[Fact]
		public void SetAndNoWritesValuesOnly()
		{
			using (frmSendToCOM form = Open(2, 9600))
			{
				string output = Set(form, "4", "57600", DialogResult.No);
				Assert.Equal(4, Stored("Port"));
				Assert.Equal(57600, Stored("Baudrate"));
				Assert.Equal("", output);
			}
		}

		[Fact]
		public void SetWithBadBaudrateWarnsAndChangesNothing()
		{
			using (frmSendToCOM form = Open(3, 19200))
			{
				// A non-numeric baud rate must produce no console output and leave both stored
				// values as seeded.
				Assert.Equal("", Set(form, "4", "abc", DialogResult.OK));
				Assert.Equal(3, Stored("Port"));
				Assert.Equal(19200, Stored("Baudrate"));
			}
		}
	}
}
