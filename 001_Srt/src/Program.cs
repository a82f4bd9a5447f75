using System;
using System.Windows.Forms;

namespace Srt
{
	static class Program
	{
		/// <summary>
		/// Srt.exe [file]: opens the file, or offers File → New to create a new database.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			using (MainForm Frm = new MainForm())
			{
				if (args.Length > 0)
					Frm.Shown += (s, e) => Frm.OpenFile(args[0]);
				else
					Frm.Shown += (s, e) => Frm.ShowNewMenu();
				Application.Run(Frm);
			}
		}
	}
}
