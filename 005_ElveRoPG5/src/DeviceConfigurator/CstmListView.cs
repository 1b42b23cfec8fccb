using System.ComponentModel;
using System.Windows.Forms;

namespace ElveRo.PG5.DeviceConfigurator
{
    /// <summary>
    /// List view that treats the Tab key as an input key.
    /// </summary>
    public class CstmListView : ListView
    {
        private IContainer components;

        public CstmListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tab is normally used to move focus; declaring it an input key delivers it to the list
        /// view's key events.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            bool bInputKey = base.IsInputKey(keyData);

            // the Tab key is handled by the list view
            if (keyData == Keys.Tab)
            {
                bInputKey = true;
            }

            return bInputKey;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
