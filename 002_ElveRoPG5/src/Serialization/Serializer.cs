namespace ElveRo.PG5.Serialization
{
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Stores a [Serializable] object, such as print settings (.saiaprint) or an editor's settings,
    /// in a file and reads it back. Errors reach the caller.
    /// </summary>
    public static class Serializer
    {
        public static void Serialize(string sPath, object obj)
        {
            string sFolder = Path.GetDirectoryName(Path.GetFullPath(sPath));
            if (!Directory.Exists(sFolder))
                Directory.CreateDirectory(sFolder);
            using (FileStream stream = new FileStream(sPath, FileMode.Create, FileAccess.Write))
                new BinaryFormatter().Serialize(stream, obj);
            Trace.WriteLineIf(SR_Global.SerializerSwitch.TraceVerbose, "Verbose: serialized " + sPath);
        }

        public static object Deserialize(string sPath)
        {
            using (FileStream stream = new FileStream(sPath, FileMode.Open, FileAccess.Read))
                return new BinaryFormatter().Deserialize(stream);
        }
    }
}
