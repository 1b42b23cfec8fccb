namespace ElveRo.PG5.StatusBarControl
{
    using System.ComponentModel;

    /// <summary>The status bar at the bottom of the PG5 windows.</summary>
    public class StatusBar : System.Windows.Forms.StatusBar
    {
        public StatusBar()
        {
        }

        public StatusBar(IContainer container)
        {
            container.Add(this);
        }
    }
}
