/*
 * A form for choosing a serial port number and baud rate, stored under the registry key
 * "Drivers\BuiltIn\PMSer". Loading shows the stored values, and Set writes new ones back. If the
 * user then answers Yes, the registry is saved and reboot.exe is started.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;
using CReg;


namespace SendToCOM
{
	/// <summary>
	/// Summary description for frmSendToCOM.
	/// </summary>
	public class frmSendToCOM :  System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox cmbPort;
		private System.Windows.Forms.Label labPort;
		private System.Windows.Forms.Button btOpenCOM;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbBaudrate;
		


		public frmSendToCOM()
		{
			InitializeComponent();



		}
		private void frmSendToCOM_Load(object sender, System.EventArgs e)
		{
			int iPort= 0;
			UtilRegistry.GetValue("Drivers\\BuiltIn\\PMSer", "Port",ref iPort);
			// Items start at "2", so port 2 maps to index 0 and port 5 to index 3; a stored port
			// outside 2..5 leaves the list unselected.
			if (iPort >= 2 && iPort <= 5)
				cmbPort.SelectedIndex = iPort-2;

			int iBaudrate= 0;
			UtilRegistry.GetValue("Drivers\\BuiltIn\\PMSer", "Baudrate",ref iBaudrate);
			// The stored baud rate is shown as text even if it is not one of the listed rates.
			cmbBaudrate.Text=iBaudrate.ToString();
		}

		private void btOpenCOM_Click(object sender, System.EventArgs e)
		{
            DialogResult result;

			int iPort ;
			int iBaudrate;
			// The boxes accept typed text, so any integer passes here; for example, port 7 is
			// stored even though the list offers only 2 to 5.
			if (!int.TryParse(cmbPort.Text, out iPort) || !int.TryParse(cmbBaudrate.Text, out iBaudrate))
			{
				MessageBox.Show("Port and Baudrate must be numbers!", "Warning !");
				return;
			}
			// Values are written before the prompt, so answering No still leaves them set.
			UtilRegistry.SetValue("Drivers\\BuiltIn\\PMSer", "Port",iPort);
			UtilRegistry.SetValue("Drivers\\BuiltIn\\PMSer", "Baudrate",iBaudrate);

			result = MessageBox.Show("COM Port Changed!\n\r Press 'Yes' to take effect", "Warning !",MessageBoxButtons.YesNo,MessageBoxIcon.Information, MessageBoxDefaultButton.Button1 ); //displays the dialog box 

			if (result == DialogResult.Yes )
			{
	            // The registry is saved before rebooting so the new values persist.
	            UtilRegistry.RegSave();

				Process p=new Process(); 
				try
				{ 
					p.StartInfo.FileName="reboot.exe";//要执行的程序名称。
					p.Start();//可以在 Process 组件中启动进程。
				} 
				catch(Exception e2) 
				{ 
					// A failed start is only logged to the console, and the saved values stay.
					Console.WriteLine(e2.Message); 
				}
			} 
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.labPort = new System.Windows.Forms.Label();
            this.btOpenCOM = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBaudrate = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPort
            // 
            this.cmbPort.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.cmbPort.Items.Add("2");
            this.cmbPort.Items.Add("3");
            this.cmbPort.Items.Add("4");
            this.cmbPort.Items.Add("5");
            this.cmbPort.Location = new System.Drawing.Point(28, 50);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(102, 31);
            this.cmbPort.TabIndex = 28;
            // 
            // labPort
            // 
            this.labPort.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.labPort.Location = new System.Drawing.Point(21, 12);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(111, 37);
            this.labPort.Text = "COM Port";
            this.labPort.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btOpenCOM
            // 
            this.btOpenCOM.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btOpenCOM.Location = new System.Drawing.Point(28, 179);
            this.btOpenCOM.Name = "btOpenCOM";
            this.btOpenCOM.Size = new System.Drawing.Size(90, 40);
            this.btOpenCOM.TabIndex = 38;
            this.btOpenCOM.Text = "Set";
            this.btOpenCOM.Click += new System.EventHandler(this.btOpenCOM_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cmbBaudrate);
            this.panel1.Controls.Add(this.labPort);
            this.panel1.Controls.Add(this.btOpenCOM);
            this.panel1.Controls.Add(this.cmbPort);
            this.panel1.Location = new System.Drawing.Point(13, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(170, 246);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(28, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 37);
            this.label1.Text = "Baudrate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cmbBaudrate
            // 
            this.cmbBaudrate.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.cmbBaudrate.Items.Add("9600");
            this.cmbBaudrate.Items.Add("19200");
            this.cmbBaudrate.Items.Add("38400");
            this.cmbBaudrate.Items.Add("57600");
            this.cmbBaudrate.Items.Add("115200");
            this.cmbBaudrate.Location = new System.Drawing.Point(28, 128);
            this.cmbBaudrate.Name = "cmbBaudrate";
            this.cmbBaudrate.Size = new System.Drawing.Size(127, 31);
            this.cmbBaudrate.TabIndex = 40;
            // 
            // frmSendToCOM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(197, 283);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(20, 20);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSendToCOM";
            this.Text = "Set COM Port (RalreLia)";
            this.Load += new System.EventHandler(this.frmSendToCOM_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
