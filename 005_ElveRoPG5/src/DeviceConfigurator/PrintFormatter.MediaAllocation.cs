/*
 * Renders the encoded media allocation for printing. The string is parsed into a MediasAllocation,
 * and each range is written as a "Name: media first to media last" line through AppendRange. The
 * volatile flag lines depend on HasVolatileFlags.
 */
using System.Text;
using ElveRo.PG5.DynamicMediaAllocation;

namespace ElveRo.PG5.DeviceConfigurator
{
    internal partial class PrintFormatter
    {
        /// <summary>
        /// Turns the encoded media allocation of the "dynamicspace" property into one readable line
        /// per setting, for example "Registers: R 3000 to R 3999". A value that does not parse is
        /// printed as it is.
        /// </summary>
        private string ReformatString(string sDynamicSpace)
        {
            // Parse gives null when the string does not parse, and the input is then returned
            // unchanged, so the printout still shows something.
            MediasAllocation medias = MediasAllocation.Parse(sDynamicSpace);
            if (medias == null)
            {
                return sDynamicSpace;
            }

            StringBuilder text = new StringBuilder();
            text.AppendFormat("Timer timebase: {0} ms\n", medias.TimerTimebase.Value);
            text.AppendFormat("Last timer: T {0}\n", medias.LastTimer.Value);
            // When volatile flags are off, neither the volatile flag area nor the dynamic volatile
            // flags are printed, only the "none" line.
            if (medias.HasVolatileFlags.Value)
            {
                // The volatile flag area always starts at F 0. For example, LastVolatileFlag 999
                // prints "Volatile flags: F 0 to F 999".
                text.AppendFormat("Volatile flags: F 0 to F {0}\n", medias.LastVolatileFlag.Value);
                AppendRange(text, "Dynamic volatile flags", "F", medias.VolatileFlags.Values.FirstValue, medias.VolatileFlags.Values.LastValue);
            }
            else
            {
                text.Append("Volatile flags: none\n");
            }
            AppendRange(text, "Counters", "C", medias.Counters.Values.FirstValue, medias.Counters.Values.LastValue);
            AppendRange(text, "Timers", "T", medias.Timers.Values.FirstValue, medias.Timers.Values.LastValue);
            AppendRange(text, "Registers", "R", medias.Registers.Values.FirstValue, medias.Registers.Values.LastValue);
            AppendRange(text, "Flags", "F", medias.Flags.Values.FirstValue, medias.Flags.Values.LastValue);
            AppendRange(text, "Texts", "TEXT", medias.Texts.Values.FirstValue, medias.Texts.Values.LastValue);
            AppendRange(text, "Data blocks", "DB", medias.DataBlocks.Values.FirstValue, medias.DataBlocks.Values.LastValue);
            AppendRange(text, "RAM texts", "TEXT", medias.RAMTexts.Values.FirstValue, medias.RAMTexts.Values.LastValue);
            AppendRange(text, "RAM data blocks", "DB", medias.RAMDataBlocks.Values.FirstValue, medias.RAMDataBlocks.Values.LastValue);
            // Every line is written with a trailing '\n', so trimming drops the newline after the
            // last line and nothing else.
            return text.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// Placeholder {1} appears twice so the media prefix stands before both ends. For example,
        /// ("Registers", "R", 3000, 3999) gives "Registers: R 3000 to R 3999\n". first and last are
        /// formatted with their own ToString.
        /// </summary>
        private static void AppendRange(StringBuilder text, string sName, string sMedia, object first, object last)
        {
            text.AppendFormat("{0}: {1} {2} to {1} {3}\n", sName, sMedia, first, last);
        }
    }
}
