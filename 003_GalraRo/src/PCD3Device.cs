using System;
using System.Xml.Serialization;
using System.Collections;
namespace GalraRo
{
	/// <summary>
	/// Represents a Lanverex PCD device.
	/// </summary>
	public class PCD3Device
	{
		public int				nID;			/*!< Identifier of the device. */
		public bool				bError;         /*!< True if device is not configured. */
		private bool			bServer = true; /*!< True if device is server. */
		public string			sType = "";     /*!< The type of device. */
		public string			sShortcut = ""; /*!< The shortcut of the device. */
		public string			sName = "";     /*!< The name of the device. */
		/// <summary>
		/// The object list is not written to XML, so objects must be restored separately after
		/// loading.
		/// </summary>
		[XmlIgnore()]
		public ArrayList		ObjList = new ArrayList();  /*!< The list of objects in the device. */
		[XmlArrayItem( typeof(PCD3Property))]
		public ArrayList		GblObjPropList = new ArrayList();   /*!< The list of global object properties of the device. */
		[XmlArrayItem( typeof(PCD3Property))]
		public ArrayList		PropList = new ArrayList();         /*!< The lsit of properties of the device. */
		public string			sMessage = "";                      /*!< The communication message of the device. */

		public PCD3Device()
		{
		}
		
		/// <summary>
		/// Returns the property object corresponding to a given definition sting
		/// </summary>
		public PCD3Property GetProperty( string sDefinition )
		{
			// Returns the first property whose definition list holds the string; null when none
			// matches.
			foreach ( PCD3Property Property in PropList )			
				foreach( string def in Property.DefinitionList )
					if ( def == sDefinition )
						return Property;
			return null;
		}
		/// <summary>
		/// Returns the object if the given id and type
		/// </summary>
		public PCD3Object GetObject( int nIdent, string type )
		{
			foreach ( PCD3Object Obj in ObjList )
			{
				if ( Obj.nID == nIdent && Obj.sType == type )
					return Obj;
			}
			return null;
		}
		/// <summary>
		/// Returns true if device is server, call only the configuration!!!
		/// </summary>
		public bool IsServer()
		{
			return bServer;
		}
		/// <summary>
		/// Updates the ident (name and address) of the classes GUI control objets; called after reading parameters.
		/// </summary>
		public void UpdateIdent( int nID, string sName )
		{
			if ( sName != null )
				this.sName = sName;
			// A negative nID or null name keeps the current value, so callers can update one field
			// only.
			if ( nID >= 0 )
				this.nID = nID;
		}	
		/// <summary>
		/// Returns the address of the object in the form of a string.
		/// </summary>
		public string GetAddr()
		{
			return sShortcut + " " + nID;
		}
		
		/// <summary>
		/// Inserts a property at the end of the device property list.
		/// </summary>
		public void AddProperty( PCD3Property Property ) 
		{
			PropList.Add( Property );
		}
		/// <summary>
		/// Deletes a property from the device proeprty list.
		/// </summary>
		public void DelProperty( int nID ) 
		{
			// Out-of-range indexes are ignored rather than thrown.
			if ( nID >= PropList.Count || nID < 0 )
				return;
			PropList.RemoveAt( nID );
		}
		
		/// <summary>
		/// Builds node name that is shown in the device tree of the main form.
		/// </summary>
		public string BuildNodeName( bool byName ) 
		{
			// Client devices get a "Client:" prefix so they stand apart in the tree.
			if ( bServer )
				if ( byName )
					return sName + " [" + GetAddr() + "]";
				else
					return "[" + GetAddr() + "] " + sName;
			else
				if ( byName )
					return "Client:" + sName + " [" + GetAddr() + "]";
				else
					return "[" + GetAddr() + "] Client:" + sName;
		}
		/// <summary>
		/// Inserts a global object property, only the one in the configuration model is used.
		/// </summary>
		public void AddGblObjProp( PCD3Property Property ) 
		{
			GblObjPropList.Add( Property );
		}
		/// <summary>
		/// Deletes a global objects property, only the one in the configuration model is used.
		/// </summary>
		public void DelGblObjProp( int nID ) 
		{
			if ( nID >= GblObjPropList.Count || nID < 0 )
				return;
			GblObjPropList.RemoveAt( nID );
		}
		
		/// <summary>
		/// Initializes the device to be created from the given device of the model.
		/// </summary>
		public void Init( PCD3Device DefDev, int nID, bool bServer ) 
		{
			sType		= DefDev.sType;
			sShortcut	= DefDev.sShortcut;
			
			// Both lists are emptied first so repeated Init calls do not accumulate properties.
			PropList.Clear();
			GblObjPropList.Clear();
			this.bServer = bServer;
			// Level 3: Device Properties.
			for ( int i=0;i<DefDev.PropList.Count; i++ )
			{
				PCD3Property Prt = (PCD3Property)DefDev.PropList[i];
				// Each property is cloned so editing this device never changes the model device.
				PropList.Add( Prt.CloneProp() );
			}

			// Level 4: Global Device Properties.
			if ( bServer )
			{
				for ( int i=0;i<DefDev.GblObjPropList.Count; i++ )
				{
					PCD3Property Prt = (PCD3Property)DefDev.GblObjPropList[i];
					GblObjPropList.Add( Prt.CloneProp() );
				}
			}
			this.nID = nID;
		}
		/// <summary>
		/// Updates the property values of this device from the given device
		/// </summary>
		public bool UpdatePropValues( PCD3Device dev ) 
		{
			// Devices of another shortcut are refused, leaving properties untouched.
			if ( dev.sShortcut != sShortcut )
				return false;
			for ( int k=0;k<PropList.Count; k++ )
			{
				PCD3Property p1 = null;
				PCD3Property p2 = null;
				p1 = (PCD3Property)PropList[k];
				for ( int j=0;j<dev.PropList.Count; j++ )
				{
					p2 = (PCD3Property)dev.PropList[j];
					if ( p1.sName == p2.sName )
					{
						// Replaces the entry in place at the same index, so list order and count
						// stay unchanged; properties missing from dev keep their old values.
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
		/// Inserts the given object at the end of the object list of this device.
		/// </summary>
		public void AddObject( PCD3Object aObject ) 
		{
			if ( aObject != null )
			{
				// The back-reference is set before adding; BuildNodeName and UpdatePropValues
				// return early without it.
				aObject.Device = this;
				ObjList.Add( aObject );
			}
		}
		/// <summary>
		/// Deletes the object with the given Id from the object list.
		/// </summary>
		public void DelObject( int nID ) 
		{
			// Unlike DelProperty, an out-of-range index is not checked here and throws.
			ObjList.RemoveAt( nID );
		}
		/// <summary>
		/// Deletes the given object from the object list.
		/// </summary>
		public void DelObject( PCD3Object rObject ) 
		{
			if ( ObjList.Contains( rObject ) )
				ObjList.Remove( rObject );
		}
	}
}
