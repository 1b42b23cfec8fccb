using System.Xml.Serialization;
using System.Collections;

namespace GalraRo
{
	/// <summary>
	/// Summary description for PCD3Datalink.
	/// </summary>
	public class PCD3Datalink 
	{
		public IP			ip=new IP();//IP datalink
		public PTP			ptp=new PTP();//PTP datalink


		public class IP
		{
			public bool				bEnable=true;//IP datalink enable?
			public int				nNetworkNo=1;//BACnet network Number
			public int				nOPMode;//operation mode,0:BBMD,1:foreign Device
			public int				nUDPPort=0xBAC0;//UDP
			/// <summary>
			/// Same comma-separated service token format that frmAutoCon reads and writes.
			/// </summary>
			public string			strEnableAutoCon="C2,C12,C14,C15,C16,U3";//IP also can switch to PTP device AutoConnect

			public BBMD				bbmd=new BBMD();//BBMD operation
			public class BBMD
			{
				public bool					bTwoHop=true;//2-Hop or 4 Hop
				/// <summary>
				/// Element type is not declared for XML serialization, unlike the device property
				/// lists.
				/// </summary>
				public ArrayList			alAddr=new ArrayList();//list of HDL-Devices which want to check or author

			}
			public FD				fd=new FD();//FD operation
			public class FD
			{
				public string				sAddr="192.168.191.1";//simple IP-Address
				public int				nPort=0xBAC0;//Port No.
			}
		}
		public class PTP
		{
			public bool				bEnable=false;//PTP datalink enable?
			public int				nNetworkNo=2;//BACnet network number
			/// <summary>
			/// Default enables every service token the AutoConnect dialog offers.
			/// </summary>
			public string			sAutoCon="C2,C12,C14,C15,C16,U3";//IP also can switch to PTP device AutoConnect
			
			public int				nConTimeOut=60;//the longer one between two telegrams before ptp connection disabled(second)
			public int				nIdleTimeOut=60;//the longer one between two telegrams before ptp connection disabled(second)
			public PortParameter	port=new PortParameter();
			public class PortParameter
			{
				public int				nLanverexPort=0;
				public int				nBaudRate;
				public int				nDataBits=8;
				public int				nStopBits=1;
				public char				cParity='n';
				public char				cHandshake='n';
				/// <summary>
				/// The default 0x03 is what GetConType maps to index 2.
				/// </summary>
				public int				nConType=0x03;
				public string			sModemInit="";
			}
			
			public ArrayList		alPwd=new ArrayList();//list of password for authentificate the unknown devices
			public ArrayList		alRemote=new ArrayList();//list of HDL-Devices which want to build up connection with one
		}
		#region format convert
		//databits
		//0:5	1:6		2:7		3:8
		public int GetDataBits()
		{
			switch( ptp.port.nDataBits )
			{
				case 5: return 0;
				case 6: return 1;
				case 7: return 2;
				case 8: return 3;
				default: return -1;
			}
		}
		public void SetDataBits( int nIndex )
		{
			switch( nIndex )
			{
				case 0: ptp.port.nDataBits=5; break;
				case 1: ptp.port.nDataBits=6; break;
				case 2: ptp.port.nDataBits=7; break;
				case 3: ptp.port.nDataBits=8; break;
				// Out-of-range index falls back to 8 data bits, matching the field default.
				default: ptp.port.nDataBits=8; break;
			}
		}

		//contype
		//0:W3 slave	1:W3 master		2:LANVEREX proprietary
		public void SetConType( int nIndex )
		{
			switch( nIndex )
			{
				case 0: ptp.port.nConType=1; break;
				case 1: ptp.port.nConType=2; break;
				case 2: ptp.port.nConType=3; break;
				default: ptp.port.nConType=0x03; break;
			}
		}

		/// <summary>
		/// Maps stored types 1, 2, 3 to indexes 0, 1, 2; the field default 0x03 gives 2.
		/// </summary>
		public int GetConType()
		{
			switch( ptp.port.nConType )
			{				
				case 1: return 0;
				case 2: return 1;				
				case 3: return 2;
				default: return -1;
			}
		}

		//Stopbits
		//0: 1 StopBit		1: 2 StopBits
		public void SetStopBits( int nIndex )
		{
			switch( nIndex )
			{					
				case 0: ptp.port.nStopBits=1; break;
				case 1: ptp.port.nStopBits=2; break;
				default: ptp.port.nStopBits=1; break;
			}
		}
		public int GetStopBits()
		{
			switch( ptp.port.nStopBits )
			{
				case 1: return 0;
				case 2: return 1;
				default: return -1;
			}
		}
		
		//BaudRate
		//0: 300	1: 1200		2: 2400		3: 9600		4: 19200	5: 38400	6: 57600	7: 115200
		public int GetBaudRate()
		{
			switch ( ptp.port.nBaudRate )
			{
				case 115200: return 7;
				case 57600: return 6;
				case 38400: return 5;
				case 19200: return 4;
				case 9600: return 3;
				case 2400: return 2;
				case 1200: return 1;
				case 300: return 0;
				default: return -1;
			}
		}
		public void SetBaudRate( int nIndex )
		{
			switch( nIndex )
			{
				case 7: ptp.port.nBaudRate=115200; break;
				case 6: ptp.port.nBaudRate=57600; break;
				case 5: ptp.port.nBaudRate=38400; break;
				case 4: ptp.port.nBaudRate=19200; break;
				case 3: ptp.port.nBaudRate=9600; break;
				case 2: ptp.port.nBaudRate=2400; break;
				case 1: ptp.port.nBaudRate=1200; break;
				case 0: ptp.port.nBaudRate=300; break;
				// Unknown index falls back to 38400 baud; a never-set nBaudRate of 0 reads back as
				// -1.
				default: ptp.port.nBaudRate=38400; break;
			}
		}

		//Parity
		//0: none	1: even		2: odd
		public void SetParity( int nIndex )
		{
			switch( nIndex )
			{
				case 0: ptp.port.cParity='n'; break;
				case 1: ptp.port.cParity='e'; break;
				case 2: ptp.port.cParity='o'; break;
				default: ptp.port.cParity='n'; break;
			}
		}
		public int GetParity()
		{
			// Only lowercase codes are recognised; 'N' would give -1.
			switch( ptp.port.cParity )
			{
				case 'n': return 0;
				case 'e': return 1;
				case 'o': return 2;
				default: return -1;
			}
		}

		//Handshake
		//0: none	1: software	2: hardware (RS232)
		public void SetHandshake( int nIndex )
		{
			switch( nIndex )
			{
				case 0: ptp.port.cHandshake='n'; break;
				case 1: ptp.port.cHandshake='s'; break;
				case 2: ptp.port.cHandshake='h'; break;
				default: ptp.port.cHandshake='n'; break;
			}
		}
		public int GetHandshake()
		{
			switch( ptp.port.cHandshake )
			{
				case 'n': return 0;
				case 's': return 1;
				case 'h': return 2;
				default: return -1;
			}
		}
		#endregion
	}
}
