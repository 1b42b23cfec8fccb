/*
 * Turns the serial S-Bus and modem settings read from the INI configuration into module, port and
 * timing entries in the device configuration. It does this by placing communication modules in the
 * onboard slots and writing string properties through DevTool and objectManager. The modem is
 * handled first and S-Bus second. The S-Bus branch checks which port the modem took, so it does
 * not replace a module the modem branch already placed in the same slot. Each step ANDs its
 * outcome into one flag, and the caller gets false if any step failed or a port number was not
 * recognised.
 */
using System.Diagnostics;
using System.Windows.Forms;
using ElveRo.PG5.IniHandler;
using static ElveRo.PG5.DeviceConfigurationConversion.DCC_Global;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
 //---------------------------------------------------------------------------------

 public static partial class IniToXmlTools
 {
  #region DSV3 IniToXmlTools part
  /// <summary>
  /// Returns true at once when neither S-Bus nor modem is in use. Returns false early when both ask
  /// for the same port number; any modem settings written before that check stay in place.
  /// Otherwise it returns the AND of every property and timing write.
  /// </summary>
  public static bool SetSBUSPGUAndModem_PCD3M5340()
  {
   SerialSBusParameters SBus= GetSerialSBUSParameters();
   ModemParameters Modem= GetModemParameters();

   // Nothing to configure, so this counts as success and no slot is touched.
   if (!SBus.bSerialUsed && !Modem.bModemUsed) return true;
   // Only the exact string "1" turns on gateway handling; any other value read from the INI counts
   // as no gateway.
   bool IsGateway=(iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1");
   // Compared below against the partner channel of an S-Bus port, to choose a module that also
   // carries the gateway channel.
   int GatewayPort=GetGatewayMasterPort();

   // Because &= on bool does not short-circuit, every later write still runs after one fails; only
   // the returned flag records the failure.
   bool Result= true;

   if (Modem.bModemUsed)
   {
    // Port codes 0 and 1 stand for the onboard RS232 and slot0. In the codes 100 to 131, the tens
    // digit gives the slot index and the units digit picks the first (0) or second (1) channel.
    // For example, 121 gives slot2, second channel, module pcd3f210f121 and the
    // SetModem22/SetSerialTiming2 setters.
    switch (Modem.iModemPort)                                                                            
    {
     case 0: //CPU RS232
      Result &= SetModem("onboardcomms","rs232",Modem);
      Result &= SetSerialTiming("onboardcomms","rs232",Modem.timing); 
      break; 
     case 1: //IO1
      // The slot object is set before any property on that slot is written, so the modem settings
      // go to the module placed here.
      objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f121"); 
      Result &= SetModem("onboardslots","slot0",Modem);
      Result &= SetSerialTiming("onboardslots","slot0",Modem.timing); 
      break; 
     case 100: //IO2 S-Bus
         // The two-channel module gets both port numbers of its pair, so a later S-Bus case on the
         // partner channel can leave the module as it is.
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f221f110");     
         Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "port","100"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","port2","101");
         // The third argument is the slot's index and matches the slot name, here 0 for slot0.
         UpdateLabelText("onboardslots","slot0",0);     
         Result &= SetModem("onboardslots","slot0",Modem); 
         Result &= SetSerialTiming("onboardslots","slot0",Modem.timing); 
         break; 
     case 101: //IO2 S-Bus Gateway
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f210f121"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "port","100");
         Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","port2","101");     
         UpdateLabelText("onboardslots","slot0",0);     
         // The second channel of the pair is configured through the "2" variants of the modem and
         // timing setters.
         Result &= SetModem22("onboardslots","slot0",Modem); 
         Result &= SetSerialTiming2("onboardslots","slot0",Modem.timing); 
         break; 
     
     //------ PCD2
     case 110: //IO3 S-Bus
         // Same pattern as cases 100 and 101, moved to slot1 with port pair 110/111 and label
         // index 1.
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f221f110");     
         Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus", "port","110"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus2","port2","111");
         UpdateLabelText("onboardslots","slot1",1);    
         Result &= SetModem("onboardslots","slot1",Modem); 
         Result &= SetSerialTiming("onboardslots","slot1",Modem.timing); 
         break; 
     case 111: //IO3 S-Bus Gateway
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f210f121"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus", "port","110");
         Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus2","port2","111");     
         UpdateLabelText("onboardslots","slot1",1);    
         Result &= SetModem22("onboardslots","slot1",Modem); 
         Result &= SetSerialTiming2("onboardslots","slot1",Modem.timing); 
         break; 
     case 120: //IO4 S-Bus
         // Slot2 with port pair 120/121 and label index 2.
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f221f110");     
         Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus", "port","120"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus2","port2","121");
         UpdateLabelText("onboardslots","slot2",2);    
         Result &= SetModem("onboardslots","slot2",Modem); 
         Result &= SetSerialTiming("onboardslots","slot2",Modem.timing); 
         break; 
     case 121: //IO4 S-Bus Gateway
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f210f121"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus", "port","120");
         Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus2","port2","121");      
         UpdateLabelText("onboardslots","slot2",2);    
         Result &= SetModem22("onboardslots","slot2",Modem); 
         Result &= SetSerialTiming2("onboardslots","slot2",Modem.timing); 
         break; 
     case 130: //IO5 S-Bus
         // Slot3 with port pair 130/131 and label index 3.
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f221f110");     
         Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus", "port","130"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus2","port2","131");
         UpdateLabelText("onboardslots","slot3",3);    
         Result &= SetModem("onboardslots","slot3",Modem); 
         Result &= SetSerialTiming("onboardslots","slot3",Modem.timing); 
         break; 
     case 131: //IO5 S-Bus Gateway
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f210f121"); 
         Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus", "port","130");
         Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus2","port2","131");     
         UpdateLabelText("onboardslots","slot3",3);    
         Result &= SetModem22("onboardslots","slot3",Modem); 
         Result &= SetSerialTiming2("onboardslots","slot3",Modem.timing); 
         break; 
     default:
      // Writes a trace line only when the TraceInfo switch is on. The S-Bus section below still
      // runs, and its result is ANDed onto this false.
      Trace.WriteLineIf(ConfConvSwitch.TraceInfo,string.Format("Info : Invalid Modem port number '{0}'",Modem.iModemPort.ToString()));
      Result=false; 
      break; 
    //------ PCD2 end
    }
   }


   if (SBus.bSerialUsed)
   {
    if (Modem.bModemUsed) 
    {
     // Both on one port: the method returns before S-Bus is configured, so serial S-Bus stays off
     // for this device.
     if (Modem.iModemPort == SBus.iPort)
     {
      Trace.WriteLineIf(ConfConvSwitch.TraceInfo,string.Format("Info : Modem defined on same S-Bus port (port : '{0}').",SBus.iPort.ToString()));
      return false;  //serialsbus disabled, modem ignored
     }
    }
    // Ports 0, 2 and 3 are onboard interfaces and need no module. Port 1 places a single-channel
    // module in slot0. Codes from 100 up follow the slot and channel scheme used for the modem.
    switch (SBus.iPort)  
    {   
     // Only the enable flag and the timing are written; the RS232 port keeps whatever the modem
     // branch did not set.
     case 0:                       //Portnr.0!!  (rs232)
      Result &= DevTool.SetStringProperty("onboardcomms","rs232","serialsbus","enabledserialsbus","1");
      Result &= SetSerialTiming("onboardcomms","rs232",SBus.timing);
	     break;
     case 1:                       //Portnr.1
      // Unlike the first channel of the higher codes, this case always replaces the slot0 module,
      // whatever the modem branch placed there.
      objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f110"); 
      Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus","enabledserialsbus","1");
      Result &= SetSerialTiming("onboardslots","slot0",SBus.timing); 
	     break;
     case 2:                       //Portnr.2!!  (rs485)
      Result &= DevTool.SetStringProperty("onboardcomms","rs485","serialsbus","enabledserialsbus","1");
      Result &= SetSerialTiming("onboardcomms","rs485",SBus.timing);
      break;
     case 3:                       //Portnr.3!!  (snet)
      Result &= DevTool.SetStringProperty("onboardcomms","snet","serialsbus","enabledserialsbus","1");
      Result &= SetSerialTiming("onboardcomms","snet",SBus.timing);
      break;
     
     case 100:                    //Portnr.0
      // If the modem already holds channel 101 of slot0, the modem branch has placed a two-channel
      // module with both ports set. Placing a module here would replace it, so only the enable
      // flag and timing are written. Example: S-Bus 100 with modem 101 skips this block.
      if (!Modem.bModemUsed || Modem.iModemPort != 101)
      {
        // A gateway on the partner channel needs a module with both channels, so both port numbers
        // are written. Otherwise a single-channel module gets only "port".
        if (IsGateway && GatewayPort == 101)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f210f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "port","100");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","port2","101");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f210");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus","port","100");
        }
        UpdateLabelText("onboardslots","slot0",0);    
      }
      // Runs even when module placement was skipped, so S-Bus is enabled on the module already in
      // the slot.
      Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "enabledserialsbus","1");
      Result &= SetSerialTiming("onboardslots","slot0",SBus.timing); 
      break;
     case 101:                    //Portnr.1
      // The second channel is enabled through serialsbus2/enabledserialsbus2 and timed through
      // SetSerialTiming2 below. Both gateway and non-gateway modules have two channels, so port
      // and port2 are always written.
      if (!Modem.bModemUsed || Modem.iModemPort != 100)
      {
        if (IsGateway && GatewayPort == 100)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f210f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "port","100");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","port2","101");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot0"),"pcd3.commsmodule.pcd3f221f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus", "port","100");
	        Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","port2","101");
        }
        UpdateLabelText("onboardslots","slot0",0);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot0","serialsbus2","enabledserialsbus2","1");
      Result &= SetSerialTiming2("onboardslots","slot0",SBus.timing); 
      break; 

     //------ PCD2
     case 110:                    //Portnr.0
      // Example: S-Bus 110 with no modem, gateway on and GatewayPort 111 gives slot1 module
      // pcd3f210f110 with ports 110 and 111. With the gateway off, it gives pcd3f210 with port 110
      // only.
      if (!Modem.bModemUsed || Modem.iModemPort != 111)
      {
        if (IsGateway && GatewayPort == 111)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f210f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus", "port","110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus2","port2","111");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f210");
	        Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus","port","110");
        }
        UpdateLabelText("onboardslots","slot1",1);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus", "enabledserialsbus","1");
      Result &= SetSerialTiming("onboardslots","slot1",SBus.timing); 
      break;
     case 111:                    //Portnr.1
      // The port writes sit after the if/else but give the same result as case 101, which writes
      // them in each branch.
      if (!Modem.bModemUsed || Modem.iModemPort != 110)
      {
        if (IsGateway && GatewayPort == 110)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f210f110");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot1"),"pcd3.commsmodule.pcd3f221f110");
        }
        // Both module choices for this second channel have two channels, so both port numbers are
        // written whichever module was placed.
        Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus", "port","110");
	       Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus2","port2","111");
        UpdateLabelText("onboardslots","slot1",1);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot1","serialsbus2","enabledserialsbus2","1");
      Result &= SetSerialTiming2("onboardslots","slot1",SBus.timing); 
      break; 
     case 120:                    //Portnr.0
      // Example: S-Bus 120 with modem 121. The modem case 121 already placed pcd3f210f121 in
      // slot2, so this block is skipped and only the first-channel enable and timing follow.
      if (!Modem.bModemUsed || Modem.iModemPort != 121)
      {
        if (IsGateway && GatewayPort == 121)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f210f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus", "port","120");
	        Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus2","port2","121");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f210");
	        Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus","port","120");
        }
        UpdateLabelText("onboardslots","slot2",2);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus", "enabledserialsbus","1");
      Result &= SetSerialTiming("onboardslots","slot2",SBus.timing); 
      break;
     case 121:                    //Portnr.1
      // The guard mirrors case 121 of the modem switch: the modem on channel 120 already put a
      // two-channel module in slot2.
      if (!Modem.bModemUsed || Modem.iModemPort != 120)
      {
        if (IsGateway && GatewayPort == 120)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f210f110");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot2"),"pcd3.commsmodule.pcd3f221f110");
        }
        Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus", "port","120");
	       Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus2","port2","121");
        UpdateLabelText("onboardslots","slot2",2);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot2","serialsbus2","enabledserialsbus2","1");
      Result &= SetSerialTiming2("onboardslots","slot2",SBus.timing); 
      break; 
     case 130:                    //Portnr.0
      // Slot3 repeats the slot2 logic with port pair 130/131 and label index 3.
      if (!Modem.bModemUsed || Modem.iModemPort != 131)
      {
        if (IsGateway && GatewayPort == 131)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f210f110");
	        Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus", "port","130");
	        Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus2","port2","131");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f210");
	        Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus","port","130");
        }
        UpdateLabelText("onboardslots","slot3",3);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus", "enabledserialsbus","1");
      Result &= SetSerialTiming("onboardslots","slot3",SBus.timing); 
      break;
     case 131:                    //Portnr.1
      // Skips placement when the modem owns channel 130, keeping the modem's module and its port
      // settings.
      if (!Modem.bModemUsed || Modem.iModemPort != 130)
      {
        if (IsGateway && GatewayPort == 130)
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f210f110");
        }
        else
        {
         objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots","slot3"),"pcd3.commsmodule.pcd3f221f110");
        }
        Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus", "port","130");
	       Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus2","port2","131");
        UpdateLabelText("onboardslots","slot3",3);    
      }
      Result &= DevTool.SetStringProperty("onboardslots","slot3","serialsbus2","enabledserialsbus2","1");
      Result &= SetSerialTiming2("onboardslots","slot3",SBus.timing); 
      break; 

     default:                      //unknown
	     // An unknown S-Bus code makes the whole call return false, even when the modem part
	     // succeeded.
	     Trace.WriteLineIf(ConfConvSwitch.TraceInfo,string.Format("Info : Invalid S-Bus port number '{0}'",SBus.iPort.ToString()));
      Result = false;
	     break;
    }
   }
 // True only if no step failed and both port codes, where used, were recognised.
 return Result;
}
  #endregion

   
 }
//---------------------------------------------------------------------------------
}
