/*
 * Starts the application with frmSendToCOM as its main window.
 */
using System.Windows.Forms;

namespace SendToCOM
{
	static class Program
	{
		static void Main()
		{
			Application.Run(new frmSendToCOM());
		}
	}
}
