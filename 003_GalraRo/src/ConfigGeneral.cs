/*
 * Holds two general on/off settings, both defaulting to true.
 */
namespace GalraRo
{
    public class ConfigGeneral
    {
        public bool bHexPorts = true;
        public bool bSimpleMode = true;
    }
}
