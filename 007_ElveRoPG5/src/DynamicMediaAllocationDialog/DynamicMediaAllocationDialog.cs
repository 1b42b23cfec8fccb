namespace ElveRo.PG5.DynamicMediaAllocationDialog
{
    using System;
    using ElveRo.PG5.DynamicMediaAllocation;
    /// <summary>
    /// The delegate used in order to make the coloring of the LabelText whenever the command value is changed
    /// </summary>
    public delegate void BoolChangeEventDelegate(object sender, System.EventArgs e);

    /// <summary>
    /// The interface to allow the user to use one MediaControl independently of the fields inside
    /// </summary>
    interface IMediaControl
    {
        /// <summary>
        /// Default button value set
        /// </summary>
        void SetDefault();

        /// <summary>
        /// Validate and get the value
        /// </summary>
        ValidationResult GetValue(out string sMessage);

        /// <summary>
        /// The text of the media type displayed in the label
        /// </summary>
        string LabelText
        {
            // Changing the label text lets the control re-color its label when its value changes.
            get;
            set;
        }

        /// <summary>
        /// Disable editing
        /// </summary>
        void SetReadOnly();
    }
}
