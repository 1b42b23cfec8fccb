/*
 * Enumerates the two module label kinds, with PCD2 as 0 and PCD3 as 1.
 */
using ElveRo.PG5.PropertyHandling;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.Messages;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ElveRo.PG5.ModuleLabelEditor
{
    public enum Label_Type
    {
        pcd2label = 0,
        pcd3label = 1,
    };
}
