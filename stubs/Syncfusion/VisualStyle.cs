// Stand-in for Syncfusion.Windows.Forms.VisualStyle (paid Syncfusion WinForms controls): the look
// asked of the bars and docking windows. Plain WinForms draws them all the same way.
namespace Syncfusion.Windows.Forms
{
    public enum VisualStyle
    {
        Default,
        OfficeXP,
        Office2003,
        Office2007
    }
}
