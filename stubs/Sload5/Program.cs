// Stand-in for Sload5.exe, the controller upload/download tool that the Device Configurator runs
// (UpDownloader), and for the controller it talks to (a device, not rebuilt). It takes the tool's
// switches: "device.5hw" /ONLINE=5HW, then /DNHW[=MEM,SBUS,PWRD] to download, or /UPHW and
// /UPLDBLK=DBXn,"file" to upload, and /SILENT, /PASSWORD=ASK. The controller is a folder, named by
// the SLOAD5_CONTROLLER environment setting (default: Sload5Controller in the temp folder):
// - a download stores the hardware settings it is sent there (hardware.5hw; the controller keeps
//   its password unless PWRD is sent), and the DBX 13 block that the controller holds once the CPU
//   source file _io<device>.src written beside the device file is in its program (DBX13.bin);
// - an upload writes that .5hw over the device file and the block into the file named; a block
//   the controller does not hold comes back empty.
// A controller with a password asks for it (/PASSWORD=ASK); without that switch it refuses.
// Exit codes: 0 done, 28 cancelled by the user, 1 any other error (told on the error output).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ElveRo.PG5.IniHandler;

namespace ElveRo.Stubs.Sload5
{
	public static class Program
	{
		const int iOK = 0, iERROR = 1, iCANCELLED = 28;
		const string sNO_PASSWORD = "00000000";

		[STAThread]
		public static int Main(string[] args)
		{
			string sDeviceFile = null, sParts = null, sBlock = null, sBlockFile = null;
			bool bDownload = false, bUpload = false, bAsk = false;
			foreach (string sArg in args)
			{
				// On Linux the device file's path starts with "/" too.
				if (!sArg.StartsWith("/") || File.Exists(sArg))
				{
					sDeviceFile = sArg;
					continue;
				}
				int iEqual = sArg.IndexOf('=');
				string sValue = iEqual < 0 ? null : sArg.Substring(iEqual + 1);
				switch ((iEqual < 0 ? sArg : sArg.Substring(0, iEqual)).ToUpperInvariant())
				{
					case "/ONLINE":
						if (sValue != "5HW")
							return Fail("online settings must come from the device file (/ONLINE=5HW)");
						break;
					case "/DNHW": bDownload = true; sParts = sValue; break;
					case "/UPHW": bUpload = true; break;
					case "/UPLDBLK":
						string[] asBlock = (sValue ?? string.Empty).Split(new char[] { ',' }, 2);
						if (asBlock.Length != 2 || !asBlock[0].StartsWith("DBX"))
							return Fail("unknown block: " + sValue);
						sBlock = asBlock[0];
						sBlockFile = asBlock[1].Trim('"');
						break;
					case "/SILENT": break;
					case "/PASSWORD": bAsk = sValue == "ASK"; break;
					default: return Fail("unknown switch: " + sArg);
				}
			}
			if (sDeviceFile == null || !File.Exists(sDeviceFile))
				return Fail("device file not found: " + sDeviceFile);
			if (bDownload == bUpload)
				return Fail("give either /DNHW or /UPHW");

			string sController = Environment.GetEnvironmentVariable("SLOAD5_CONTROLLER");
			if (string.IsNullOrEmpty(sController))
				sController = Path.Combine(Path.GetTempPath(), "Sload5Controller");
			string sHardwareFile = Path.Combine(sController, "hardware.5hw");
			IniStructure controllerSettings = IniStructure.ReadIni(sHardwareFile);
			if (bUpload && controllerSettings == null)
				return Fail("the controller does not answer (no settings downloaded to " + sController + ")");
			int iResult = CheckPassword(controllerSettings, bAsk);
			if (iResult != iOK)
				return iResult;

			if (bUpload)
			{
				File.Copy(sHardwareFile, sDeviceFile, true);
				if (sBlock != null)
				{
					string sHeldBlock = Path.Combine(sController, sBlock + ".bin");
					File.WriteAllBytes(sBlockFile, File.Exists(sHeldBlock) ? File.ReadAllBytes(sHeldBlock) : new byte[0]);
				}
				return iOK;
			}

			IniStructure sentSettings = IniStructure.ReadIni(sDeviceFile);
			if (sentSettings == null)
				return Fail("unreadable device file: " + sDeviceFile);
			if (controllerSettings != null && sParts != null && Array.IndexOf(sParts.Split(','), "PWRD") < 0)
			{
				sentSettings.ModifyValue("Pcd", "Password", controllerSettings.GetValue("Pcd", "Password"), true);
				sentSettings.ModifyValue("Pcd", "PasswordTimeout", controllerSettings.GetValue("Pcd", "PasswordTimeout"), true);
			}
			Directory.CreateDirectory(sController);
			IniStructure.WriteIni(sentSettings, sHardwareFile);

			string sSource = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(sDeviceFile)),
				"_io" + Path.GetFileNameWithoutExtension(sDeviceFile) + ".src");
			byte[] abyBlock = File.Exists(sSource) ? DBxBlock.Assemble(File.ReadAllText(sSource), 13) : null;
			string sBlockHeld = Path.Combine(sController, "DBX13.bin");
			if (abyBlock != null)
				File.WriteAllBytes(sBlockHeld, abyBlock);
			else
				File.Delete(sBlockHeld);
			return iOK;
		}

		/// <summary>
		/// A controller with a password lets the tool in once the user gives it.
		/// </summary>
		static int CheckPassword(IniStructure controllerSettings, bool bAsk)
		{
			string sPassword = controllerSettings == null ? string.Empty : controllerSettings.GetValue("Pcd", "Password");
			if (sPassword.Length == 0 || sPassword == sNO_PASSWORD)
				return iOK;
			if (!bAsk)
				return Fail("the controller is protected by a password");
			using (Form form = new Form())
			{
				TextBox textBox = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 36), Width = 260 };
				Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 70) };
				Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 70) };
				form.Text = "Sload5";
				form.ClientSize = new Size(284, 105);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterScreen;
				form.Controls.AddRange(new Control[] { new Label { Text = "Password of the controller:", Location = new Point(12, 12), AutoSize = true }, textBox, buttonOK, buttonCancel });
				form.AcceptButton = buttonOK;
				form.CancelButton = buttonCancel;
				if (form.ShowDialog() != DialogResult.OK)
					return iCANCELLED;
				if (textBox.Text != sPassword)
					return Fail("wrong password");
			}
			return iOK;
		}

		static int Fail(string sMessage)
		{
			Console.Error.WriteLine("Sload5: " + sMessage);
			return iERROR;
		}
	}
}
