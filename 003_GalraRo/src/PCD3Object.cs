using System;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
namespace GalraRo
{
	/// <summary>
	/// Represents a Lanverex PCD object.
	/// </summary>
	public class PCD3Object
	{
		public int				nID;			/*!< Identifier of the object. */
		public string			sType;          /*!< The type of the object. */
		public string			sName;          /*!< The name of the object. */
		public string			sShortcut;      /*!< The shortcut of the object. */
		[XmlIgnore()]
		public PCD3Device		Device;         /*!< The device where the object is defined. */
		public bool				bError;         /*!< True if object is not configured. */
		[XmlArrayItem( typeof(PCD3Property))]
		public ArrayList		PropList = new ArrayList(); /*!< The list of properties in the device. */
		[XmlArrayItem( typeof(PCD3Property))]
		public ArrayList		GblPropList = new ArrayList();  /*!< The list of global properties in the device. */
		private ArrayList		ShowGroups = new ArrayList();   /*!< The list of groups of all properties of the object.  */
		public string			sMessage = "";  /*!< The communication message from the device. */

		public PCD3Object()
		{
		}
		
		/// <summary>
		/// Inserts a property at the end of the device property list.
		/// </summary>
		public void AddProperty( PCD3Property property ) 
		{
			// Same instance is never added twice; equal-valued copies still can be.
			if ( !PropList.Contains( property ) )
				PropList.Add( property );
		}
		/// <summary>
		/// Deletes a property from the device proeprty list.
		/// </summary>
		public void DelProperty( int nID ) 
		{
			if ( nID >= PropList.Count || nID < 0 )
				return;
			PropList.RemoveAt( nID );
		}
		
		/// <summary>
		/// Inserts a global object property, only the one in the configuration model is used.
		/// </summary>
		public void AddGblProperty( PCD3Property Property ) 
		{
			GblPropList.Add( Property );
		}
		/// <summary>
		/// Deletes a global objects property, only the one in the configuration model is used.
		/// </summary>
		public void DelGblProperty( int nID ) 
		{
			if ( nID >= GblPropList.Count || nID < 0 )
				return;
			GblPropList.RemoveAt( nID );
		}
		
		/// <summary>
		/// Returns the property object corresponding to a given definition sting
		/// </summary>
		public PCD3Property GetProperty( string sDefinition )
		{
			// Global properties are searched before ordinary ones, so a definition in both
			// resolves to the global one; errors are traced and give null.
			try
			{
				for ( int i=0; i<GblPropList.Count; i++ )
				{		
					PCD3Property Property = (PCD3Property)GblPropList[i];	
					for ( int j=0 ; j<Property.DefinitionList.Count; j++  ) 
						if ( Property.DefinitionList[j].ToString() == sDefinition )
							return Property;
				}
				for ( int i=0; i<PropList.Count; i++ )
				{		
					PCD3Property Property = (PCD3Property)PropList[i];	
					for ( int j=0 ; j<Property.DefinitionList.Count; j++  ) 
						if ( Property.DefinitionList[j].ToString() == sDefinition )
							return Property;
				}
			}
			catch ( Exception e )
			{
				Trace.WriteLine( "GetProperty(...)", e.Message );
			}
			return null;
		}		
		/// <summary>
		/// Updates the model properties of this device/object from the given states of all properties of the given device or point
		/// </summary>
		public bool UpdatePropValues( PCD3Object obj ) 
		{
			if (Device == null)
				return false;
			// A differing shortcut is allowed only when the owning device is a client.
			if ( obj.sShortcut != sShortcut && Device.IsServer() )
				return false;
			for ( int k=0;k<GblPropList.Count; k++ )
			{
				PCD3Property p1 = null;
				PCD3Property p2 = null;
				p1 = (PCD3Property)GblPropList[k];
				for ( int j=0;j<obj.GblPropList.Count; j++ )
				{
					p2 = (PCD3Property)obj.GblPropList[j];
					if ( p1.sName == p2.sName )
					{
						// Same in-place swap as in PCD3Device, keeping index positions; only the
						// first name match is used.
						GblPropList.RemoveAt( k );
						p1 = p2.CloneProp();
						GblPropList.Insert( k,p1 ); 
						break;
					}
				}
			}			
			for ( int k=0;k<PropList.Count; k++ )
			{
				PCD3Property p1 = null;
				PCD3Property p2 = null;
				p1 = (PCD3Property)PropList[k];
				for ( int j=0;j<obj.PropList.Count; j++ )
				{
					p2 = (PCD3Property)obj.PropList[j];
					if ( p1.sName == p2.sName )
					{
						PropList.RemoveAt( k );
						p1 = p2.CloneProp();
						PropList.Insert( k,p1 ); 
						break;
					}
				}
			}			
			return true;
		}
		/// <summary>
		/// Updates the property model values of the device/object that are in the given group from the state of the given device/object
		/// </summary>
		public bool UpdatePropValuesOfGroup( PCD3Object obj, string grp ) 
		{
			if (Device == null)
				return false;
			if ( obj.sShortcut != sShortcut && Device.IsServer() )
				return false;
			for ( int k=0;k<GblPropList.Count; k++ )
			{
				PCD3Property p1 = null;
				PCD3Property p2 = null;
				p1 = (PCD3Property)GblPropList[k];
				// Only properties whose group list holds grp are refreshed; others keep their
				// values.
				if ( p1.GroupList.Contains( grp ) )
					for ( int j=0;j<obj.GblPropList.Count; j++ )
					{
						p2 = (PCD3Property)obj.GblPropList[j];
						if ( p1.sName == p2.sName )
						{
							GblPropList.RemoveAt( k );
							p1 = p2.CloneProp();
							GblPropList.Insert( k,p1 ); 
							break;
						}
					}
			}			
			for ( int k=0;k<PropList.Count; k++ )
			{
				PCD3Property p1 = null;
				PCD3Property p2 = null;
				p1 = (PCD3Property)PropList[k];
				if ( p1.GroupList.Contains( grp ) )
					for ( int j=0;j<obj.PropList.Count; j++ )
					{
						p2 = (PCD3Property)obj.PropList[j];
						if ( p1.sName == p2.sName )
						{
							PropList.RemoveAt( k );
							p1 = p2.CloneProp();
							PropList.Insert( k,p1 ); 
							break;
						}
					}
			}			
			return true;
		}
		/// <summary>
		/// Updates the ident (name and address) of the classes GUI control objets; called after reading parameters.
		/// </summary>
		public void UpdateIdent( int nID, string sName )
		{
			if ( sName != null )
				this.sName = sName;
			if ( nID >= 0 )
				this.nID = nID;
		}
		/// <summary>
		/// Builds the name of the device/object for the node in the treeview
		/// </summary>
		public string BuildNodeName( bool byName ) 
		{
			// Objects not yet attached to a device show "error" in the tree.
			if (Device == null)
				return "error";

			if ( byName )
				return sName + " [" + GetAddr() + "]";
			else
				return "[" + GetAddr() + "] " + sName;
		}
		/// <summary>
		/// Initializes this device object from another device object of the model
		/// </summary>
		public void Init( ArrayList PropList, ArrayList GblPropList, string sShortcut, string sType, string sName, int nID ) 
		{
			// The arguments shadow the fields, so this. is needed to clear and fill the object's
			// own lists.
			this.PropList.Clear();
			for ( int i=0;i<PropList.Count; i++ )
			{
				PCD3Property Prt = (PCD3Property)PropList[i];
				this.PropList.Add( Prt.CloneProp() );
			}
			this.GblPropList.Clear();
			for ( int i=0;i<GblPropList.Count; i++ )
			{
				PCD3Property Prt = (PCD3Property)GblPropList[i];
				this.GblPropList.Add( Prt.CloneProp() );
			}
			this.nID			= nID;
			this.sType			= sType;
			this.sName			= sName;
			this.sShortcut		= sShortcut;
		}
		/// <summary>
		/// Returns the address of the object in the form of a string.
		/// </summary>
		public string GetAddr()
		{
			return ObjTypeShortCut + " " + nID;
		}
		/// <summary>
		/// The type of this device/object
		/// </summary>
		public override string ToString()
		{
			return sType;
		}
		/// <summary>
		/// Gets list of all groups of the device/object
		/// </summary>
		public ArrayList GetGroups()
		{
			ArrayList grps = new ArrayList();
			
			// Groups keep first-seen order, ordinary properties before global ones, with
			// duplicates dropped.
			foreach ( PCD3Property prop in PropList )			
				foreach ( string grp in prop.GroupList )
					if ( !grps.Contains( grp ) )
						grps.Add( grp );
			foreach ( PCD3Property prop in GblPropList )			
				foreach ( string grp in prop.GroupList )
					if ( !grps.Contains( grp ) )
						grps.Add( grp );
			return grps;
		}
		/// <summary>
		/// Returns whether the device/object has this group of properties
		/// </summary>
		public bool IsOfGroup( string grp ) 
		{
			foreach ( PCD3Property prop in PropList )
				if ( prop.IsGroupPresent( grp ) )
					return true;
			foreach ( PCD3Property prop in GblPropList )
				if ( prop.IsGroupPresent( grp ) )
					return true;
			return false;
		}
		/// <summary>
		/// Adds this to the list of groups to be shown in the object view if the device/object contains the group
		/// </summary>
		public void ShowGroup( string grp )
		{
			// A group is shown only if some property holds it, and is added at most once.
			if ( GetGroups().Contains( grp ) && !ShowGroups.Contains( grp ) )
				ShowGroups.Add( grp );
		}
		/// <summary>
		/// Removes thsi group from the list of groups to be shown in the object view
		/// </summary>
		public void HideGroup( string grp )
		{
			ShowGroups.Remove( grp );
		}
		/// <summary>
		/// Shows the groups of the device/object prenent
		/// </summary>
		public void ShowPresentGroups()
		{
			// Every group from GetGroups passes IsOfGroup, so this shows all present groups.
			foreach ( string grp in GetGroups() )
				if ( IsOfGroup( grp ) )
					ShowGroup( grp );
		}
		/// <summary>
		/// Returns whether the given group is to be shown in the object view
		/// </summary>
		public bool IsShowGroup( string grp )
		{
			return ShowGroups.Contains( grp );
		}
		/// <summary>
		/// Deletes all properties with given group
		/// </summary>
		public void DeleteGroup( string grp )
		{
			// Properties are not removed; their values are set to "---" so the group stays listed.
			foreach ( PCD3Property prop in PropList )
				if ( prop.IsGroupPresent( grp ) )
					prop.oValue = "---";
			foreach ( PCD3Property prop in GblPropList )
				if ( prop.IsGroupPresent( grp ) )
					prop.oValue = "---";
		}

		/// <summary>
		/// The short cut of the type of the device/object
		/// </summary>
		public string ObjTypeShortCut
		{
			get
			{
				// Keeps the text before the first underscore, e.g. "AI_x" gives "AI"; without an
				// underscore the whole shortcut is returned; a null sShortcut throws.
				string ret = sShortcut;
				int nIndex = ret.IndexOf( "_" );
				if ( nIndex > -1 )
					ret = ret.Substring( 0, nIndex );
				return ret;
			}
		}
	}
}
