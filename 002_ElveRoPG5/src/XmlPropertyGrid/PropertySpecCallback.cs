/*
 * Describes string properties of the XML property grid whose values are edited through methods
 * looked up by name in a property editor assembly loaded at run time. RegisterProperty sets the
 * grid type, default value, editor, converter and attributes from its CallbackParameters.
 * CallbackEditor then calls the named Dialog method and maps its answer to fixed grid text, while
 * CallbackConverter calls the named Check method before accepting typed text. The editor and
 * converter read shared context from public static fields, so these must be set for the property
 * being edited before the grid calls them.
 */
namespace ElveRo.PG5.XmlPropertyGrid {
    using System;
    using System.ComponentModel;
	using System.Diagnostics;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing.Design;
    using System.Xml;

	#region Property specification
	public class PropertySpecCallback: PropertySpec {
        public CallbackParameters callbackParameters;  

        public PropertySpecCallback() {
            this.callbackParameters = new CallbackParameters();
        }

        /// <summary>
        /// The grid always sees the property as a string. With fixed text switched on, the real
        /// value is replaced by either the default or the custom fixed text, and the default fixed
        /// text becomes the property's default. As a result, the grid compares fixed texts rather
        /// than real values.
        /// </summary>
        public override void RegisterProperty() {
            this.sDotNetType = typeof(string).AssemblyQualifiedName;

            if (this.callbackParameters.ShowFixedTextInGrid) {
                // Get fixed text to show when property value must not been shown
                if (this.GetValue() == this.sDefaultValue)
                    this.SetValue(this.callbackParameters.DefaultFixedTextToShowInGrid);
                else
                    this.SetValue(this.callbackParameters.CustomFixedTextToShowInGrid);

                // This must run before the next two lines overwrite DefaultValue. It keeps the
                // value DefaultValue held before them, which EditValue later compares with the
                // dialog's answer to choose the fixed text.
                this.callbackParameters.DefaultPropertyValue = this.DefaultValue;
                this.defaultValue = this.callbackParameters.DefaultFixedTextToShowInGrid; // define the default value of the property
                this.DefaultValue = this.callbackParameters.DefaultFixedTextToShowInGrid; // define the fixed text to show in the grid
            }
            else {
                if (!string.IsNullOrEmpty(this.sDefaultValue)) // case default value defined in the properties xml prop. file
                    this.defaultValue = this.sDefaultValue;
                else {
                    // Read-only properties skip the warning, but every property without a default
                    // still gets its current value as its default.
                    if (!this.bReadOnly)
                        Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' default value not set => default value is set to the actual value.", this.Name));  
                    this.defaultValue = this.GetValue(); //  case default value is missing in the properties xml prop. file
                                                            // default value = current value
                }
            }
            
            this.EditorTypeName = typeof(CallbackEditor).AssemblyQualifiedName;
            this.ConverterTypeName = typeof(CallbackConverter).AssemblyQualifiedName;

            // The attribute array is rebuilt here, so any attributes set earlier are discarded.
            if (!this.bVisible)
                this.attributes = new Attribute[] { BrowsableAttribute.No };
            else
                this.attributes = new Attribute[] { BrowsableAttribute.Yes };
            // The read-only flag from the XML is reset here. Only a callback ReadOnly of
            // CategoryOrProperty makes the property read-only: it appends ReadOnlyAttribute.Yes
            // and clears the editor so no dialog can open. With General, the editor stays and the
            // read-only state is passed to the dialog instead.
            this.bReadOnly = false;
				if (this.callbackParameters.ReadOnly == CallBackReadOnlyType.CategoryOrProperty) {
					Array.Resize(ref this.attributes, this.attributes.Length + 1);
					this.attributes[this.attributes.Length - 1] = ReadOnlyAttribute.Yes;
					this.EditorTypeName = string.Empty;
					this.bReadOnly = true;
				}
        }
    }
	#endregion

    #region Callback attributes
    /// <summary>Callback parameter description</summary>
	public class CallbackParameters {
		/// <summary>
		/// A base name only. The Dialog and Check method names are built by appending suffixes, so
		/// a MethodName of "Port" gives "PortDialog" and "PortCheck".
		/// </summary>
		private string sMethodName;
        private readonly string sDIALOGEXTENSION = "Dialog";
		private readonly string sCHECKEXTENSION = "Check";
		
		// Modification
		private bool bAllowModificationWithoutDialog;

		// Read only
		private bool bShowFixedTextInGrid;
		private string sDefaultFixedText;
		private string sCustomFixedText;
		/// <summary>
		/// Holds the default the property had before fixed text replaced it; it starts as null.
		/// </summary>
		private object defaultPropertyValue;
		/// <summary>
		/// Holds the last value the dialog returned in fixed-text mode, so EditValue can tell
		/// whether a new answer changes it.
		/// </summary>
		private string sPropertyValue;		
		private CallBackReadOnlyType readOnly;
		
		/// <summary>Default Constructor</summary>
		public CallbackParameters() {
			this.sMethodName = string.Empty;
			this.sDefaultFixedText = string.Empty;
			this.sCustomFixedText = string.Empty;
			this.sPropertyValue = string.Empty;
			this.readOnly = CallBackReadOnlyType.No;
		}

        /// <summary>Method name</summary>
        public string MethodName {
            // Write-only; readers get the name through DialogMethodName or CheckMethodName.
            set { this.sMethodName = value; }
        }

		public string DialogMethodName {
			get { return this.sMethodName + this.sDIALOGEXTENSION; }
		}

		public string CheckMethodName {
			get { return this.sMethodName + this.sCHECKEXTENSION; }
		}

        #region Modification
        /// <summary>Set the Allow Modification Without Dialog Flag</summary>
        public bool AllowModificationWithoutDialog {
            get { return this.bAllowModificationWithoutDialog; }
			set { this.bAllowModificationWithoutDialog = value; }
        }
		/// <summary>
		/// Accepts only True, true or 1 and False, false or 0. Anything else, such as "TRUE", "yes"
		/// or null, is traced and treated as false.
		/// </summary>
		public void SetAllowModificationWithoutDialog(string sAllowModif) {
			if (sAllowModif == "True" || sAllowModif == "true" || sAllowModif == "1")
				this.bAllowModificationWithoutDialog = true;
			else {
				if (sAllowModif == "False" || sAllowModif == "false" || sAllowModif == "0")
					this.bAllowModificationWithoutDialog = false;
				else {
					Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, string.Format("Info: '{0}' allow Modification Without Dialog parameter is not valid => set to false.", this.sMethodName));
					this.bAllowModificationWithoutDialog = false;
				}
			}
		}
        #endregion
        
        #region Read Only
        /// <summary>Read Only</summary>
        public bool ShowFixedTextInGrid {
            get { return this.bShowFixedTextInGrid; }
			set { this.bShowFixedTextInGrid = value; }
        }
		public string CustomFixedTextToShowInGrid {
			get { return this.sCustomFixedText; }
			set { this.sCustomFixedText = value; }
		}
		public string DefaultFixedTextToShowInGrid {
			get { return this.sDefaultFixedText; }
			set { this.sDefaultFixedText = value; }
		}
		public object DefaultPropertyValue {
			get { return this.defaultPropertyValue; }
			set { this.defaultPropertyValue = value; }
		}
		public string PropertyValue {
			get { return this.sPropertyValue; }
			set { this.sPropertyValue = value; }
		}

		public CallBackReadOnlyType ReadOnly {
			get { return this.readOnly; }
			set { this.readOnly = value; }
		}
        #endregion
    }
	#endregion

	#region Custom TypeConverter
	/// <summary>Description for CallbackEditor.</summary>
	public class CallbackEditor: UITypeEditor {
		#region Public variables
		/// <summary>
		/// The context passed to the dialog methods. These fields are shared by every callback
		/// property, so the caller must set them for the property being edited before the grid
		/// opens the editor.
		/// </summary>
		public static IWin32Window parentForm = null;
		public static XmlNode xPropertyNode = null;
		public static object DefaultPropertyValue = null;
		public static object PropertyValue = null;
		public static string sDeviceFilePath = string.Empty;
		public static CallBackReadOnlyType ReadOnly = CallBackReadOnlyType.No; // to pass to the dialog method to modify the OK button as ReadOnly
		#endregion

		#region Methods
		/// <summary>
		/// Modal makes the grid show a button that calls EditValue.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { 
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) { return false; }

		// Displays a dialog to let the user edit the property value.
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			string sValue;
			string sAssemblyPath;
			Assembly assembly;
			Type t;
			object[] parameters;     

			// Only string values are edited; any other value is returned unchanged.
			if (value is string) {
				// The grid's instance must be a PropertyTable. The property is found by the
				// descriptor's display name, and a property that is not a callback property falls
				// through to return the value unchanged.
				PropertyTable propTable = (PropertyTable)context.Instance;
				int index = propTable.Properties.IndexOf(context.PropertyDescriptor.DisplayName);
				PropertySpecCallback property = propTable.Properties[index] as PropertySpecCallback;
				if (property != null) {
					// The editor assembly is loaded from the application directory on every edit.
					// Its PropertyEditor type supplies the static dialog method, which is called
					// by name.
					sAssemblyPath = System.IO.Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "SPropEditors52.dll");
					assembly = Assembly.LoadFile(sAssemblyPath);
					t = assembly.GetType("ElveRo.PG5.PropertyEditor.PropertyEditor");
					if (property.callbackParameters.ShowFixedTextInGrid) {
						// In fixed-text mode, the dialog receives the stored real value from the
						// static PropertyValue, not the fixed text the grid shows. The last
						// argument is true only when ReadOnly is General.
						parameters = new object[] { 
							CallbackEditor.parentForm, (string)CallbackEditor.PropertyValue, CallbackEditor.DefaultPropertyValue, 
							property.Name, CallbackEditor.xPropertyNode, CallbackEditor.sDeviceFilePath, 
							property.callbackParameters.ReadOnly == CallBackReadOnlyType.General};
						try {
							sValue = (string)t.InvokeMember(
									property.callbackParameters.DialogMethodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
									null, null, parameters);
                                                        
							// A null or empty answer falls through to the final return, leaving
							// the grid text as it was.
							if (!string.IsNullOrEmpty(sValue)) { // case value is modified
								// When the answer differs from the stored value, a space is
								// appended so the returned string differs from the displayed fixed
								// text, even if the same fixed text is chosen. For example, with
								// "Custom" shown and a new custom value, "Custom " is returned.
								if (property.callbackParameters.PropertyValue != sValue) {
									// case value has been modified
									property.callbackParameters.PropertyValue = sValue; // keep new defined value
									if ((string)property.callbackParameters.DefaultPropertyValue == sValue)
										return property.callbackParameters.DefaultFixedTextToShowInGrid + " ";
									else
										return property.callbackParameters.CustomFixedTextToShowInGrid + " ";
								}
								else {
									// case value has not been modified
									if ((string)property.callbackParameters.DefaultPropertyValue == sValue)
										return property.callbackParameters.DefaultFixedTextToShowInGrid;
									else
										return property.callbackParameters.CustomFixedTextToShowInGrid;
								}
							}
						}
						catch (Exception ex) {
							// Any failure loading or invoking the dialog is traced, and the value
							// is then returned unchanged.
							Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceError, string.Format("Error: '{0}' unable to show the type editor dialog ({1}).", property.Name, ex.Message));
						}
					}
					else {
						// Without fixed text, the grid value itself goes to the dialog, and the
						// dialog's answer is returned as it is.
						parameters = new object[] { 
							CallbackEditor.parentForm, value.ToString(), CallbackEditor.DefaultPropertyValue, 
							property.Name, CallbackEditor.xPropertyNode, CallbackEditor.sDeviceFilePath, 
							property.callbackParameters.ReadOnly == CallBackReadOnlyType.General};
						try {
							sValue = (string)t.InvokeMember(
										property.callbackParameters.DialogMethodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
										null, null, parameters);
							return sValue;
						}
						catch (Exception ex) {
							Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceError, string.Format("Error: '{0}' unable to show the type editor dialog ({1}).", property.Name, ex.Message));
						}
					}
				}
			}
			return value;
		}
		#endregion
	}

	/// <summary>Description for CallbackConverter.</summary>
	public class CallbackConverter : System.ComponentModel.StringConverter {
		#region Public variables
		/// <summary>
		/// Check settings shared by every callback property; they must be set for the property
		/// being edited.
		/// </summary>
		public static string sMethodCheckName = string.Empty;
		public static bool bAllowModificationWithoutDialog;
		public static bool bReadOnly;
		#endregion
		
		#region Methods
		public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return false; }

		// override, such that only items in the list are acceptable (that returns false)
		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
			// True when modification without the dialog is not allowed or the property is
			// read-only. For example, allowed and not read-only gives false.
			return (!CallbackConverter.bAllowModificationWithoutDialog || CallbackConverter.bReadOnly);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			// An empty check name skips validation, so any text is accepted.
			if (!string.IsNullOrEmpty(CallbackConverter.sMethodCheckName)) { // case method check to be executed
				object[] parameters = new object[] { value.ToString()};
				string sAssemblyPath = System.IO.Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "SPropEditors52.dll");
				Assembly assembly = Assembly.LoadFile(sAssemblyPath);
				Type classType = assembly.GetType("ElveRo.PG5.PropertyEditor.PropertyEditor");
				// A check method that cannot be found is only traced, and the value is then
				// accepted.
				if (classType.GetMethod(CallbackConverter.sMethodCheckName) != null) { // case method exists
					// Starts as true so that an exception thrown by the check leaves the value
					// accepted.
					bool bReturnedValue = true;
					try {
						// Execute method
						bReturnedValue = (bool)classType.InvokeMember(
                                                CallbackConverter.sMethodCheckName, 	
                                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                                null, null, parameters);
					}
					catch (System.Exception ex) {
						Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceError, string.Format("Error: check method error ({0}).", ex.Message));
					}
					// The exception carries only a generic message, whatever the check method
					// rejected.
					if (!bReturnedValue) // case value is not correct
						throw new System.Exception("Value not valid");
				}
				else
					Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceError, string.Format("Error: '{0}' check method not found.", CallbackConverter.sMethodCheckName));
			}

			// A value the check method refuses has thrown above; a failing check call lets it pass.
			return base.ConvertFrom(context, culture, value);
		}
		#endregion
	}
	#endregion
}
