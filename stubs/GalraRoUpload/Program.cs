// Stand-in for the controller upload tool and the disassembler that GalraRo.bnp names for
// Upload/Merge. No controller is at hand, so the controller's memory is taken to be the project
// that was last saved (built and downloaded) in the project folder.
//   upload "<prjdir>\temp\temp"                  copies that project to temp.upl
//   disassemble "<prjdir>\temp\temp" "<file>.bnt" turns temp.upl into the project file to merge
using System;
using System.IO;
using System.Linq;

namespace GalraRoUpload
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: GalraRoUpload upload <base> | disassemble <base> <project.bnt>");
				return 2;
			}
			string sBase = args[1].Replace('\\', Path.DirectorySeparatorChar);
			string sUpl = sBase + ".upl";
			try
			{
				if (args[0] == "upload")
				{
					// <prjdir>/temp/temp: the project folder lies two levels up.
					string sPrjDir = Path.GetDirectoryName(Path.GetDirectoryName(sBase));
					FileInfo last = new DirectoryInfo(sPrjDir).GetFiles("*.bnt")
						.OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
					if (last == null)
					{
						Console.Error.WriteLine("controller holds no project: no .bnt in " + sPrjDir);
						return 1;
					}
					File.Copy(last.FullName, sUpl, true);
					return 0;
				}
				if (args[0] == "disassemble" && args.Length > 2)
				{
					string sPrj = args[2].Replace('\\', Path.DirectorySeparatorChar);
					using (StreamWriter sw = new StreamWriter(sPrj))
					{
						sw.WriteLine("# disassembled from " + Path.GetFileName(sUpl));
						foreach (string line in File.ReadAllLines(sUpl))
							sw.WriteLine(line);
					}
					return 0;
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
				return 1;
			}
			Console.Error.WriteLine("unknown command: " + args[0]);
			return 2;
		}
	}
}
