/*
 * Starts the app with MainForm, loading the first argument if it ends in .sav or .json.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Fenvato.Forms;

namespace Fenvato
{
	////////////////////////////////////////////////////////////
	internal static class Program
	{
		////////////////////////////////////////////////////////////
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// With no arguments, args is empty rather than null, so args[0] throws and the catch
			// opens the default form, as it does for any error from the first form.
			try
			{
				if (args != null)
				{
					var ext = Path.GetExtension(args[0]).ToLowerInvariant();

					// The extension check ignores case, so ".SAV" opens the save too.
					if (ext == ".sav" || ext == ".json")
						Application.Run(new MainForm(args[0]));
					else
						RunDefault();
				}
				else
					RunDefault();
			}
			catch
			{
				RunDefault();
			}
		}

		////////////////////////////////////////////////////////////
		static void RunDefault()
		{
			Application.Run(new MainForm());
		}
	}
}
