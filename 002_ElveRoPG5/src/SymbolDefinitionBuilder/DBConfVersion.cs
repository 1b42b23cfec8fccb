namespace ElveRo.PG5.SymbolDefinitionBuilder
{
	/// <summary>
	/// Versions written in the configurator version part of the IO handling DBX: the version of
	/// the DBX structure and the version of the configurator that built it. The IO handling scripts
	/// receive it to write the format that these versions expect.
	/// </summary>
	public class DBConfVersion
	{
		private ushort usDBxStructureVersion;
		private ushort usConfiguratorVersion;

		public DBConfVersion(ushort usDBxStructureVersion, ushort usConfiguratorVersion)
		{
			this.usDBxStructureVersion = usDBxStructureVersion;
			this.usConfiguratorVersion = usConfiguratorVersion;
		}

		public ushort DBxStructureVersion { get { return usDBxStructureVersion; } }
		public ushort ConfiguratorVersion { get { return usConfiguratorVersion; } }
	}
}
