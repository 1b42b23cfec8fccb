/*
 * Pulls a project from a device and merges it into the project that is open. Run calls two
 * external tools through ExecuteCall, one after the other: the first uploads into a temp folder
 * and the second disassembles the upload into a .bnt project file. Merge then imports that file
 * into fresh device and datalink containers on the shared PCD3Config. It walks the server and
 * client devices, their objects and their properties, and copies values and settings over from the
 * original project. Dialogs ask the user about conflicts and about items that exist only in the
 * original. If anything fails or the user cancels, the original containers are put back.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

namespace GalraRo
{
	internal class UploadMerge
	{
	/// <summary>
	/// ONCE answers are asked again the next time a case comes up, while ALL answers stick for the
	/// rest of this instance's merge and stop further dialogs.
	/// </summary>
	public enum KeepAnswer{YES_ONCE, NO_ONCE, YES_ALL, NO_ALL};

	private PCD3Config pcd3Conf;
	private frmPCD3Main main;

	private string sPathname = "";
	private string sMergePrj = "";
	private string sPrjExt = ".bnt";


	/// <summary>
	/// Starting at YES_ALL means symbol conflicts never prompt and the original symbol value is
	/// kept unless this is changed; the other two start at NO_ONCE, so the first case shows a
	/// dialog.
	/// </summary>
	private KeepAnswer kaSymbols = KeepAnswer.YES_ALL;
	private KeepAnswer kaClDev = KeepAnswer.NO_ONCE;
	private KeepAnswer kaObj = KeepAnswer.NO_ONCE;

		/// <summary>
		/// Builds the temp base path from the project location. For example, PrjPath "proj\" and
		/// PrjName "A" give "proj\A\temp\temp", and "proj\A\temp\temp.bnt" as the merge file.
		/// </summary>
		public UploadMerge(PCD3Config config)
		{
			pcd3Conf = config;
			sPathname = pcd3Conf.PrjPath.TrimEnd(new char[]{'\\'})+"\\"+pcd3Conf.PrjName+@"\temp\temp";
			sMergePrj = sPathname+sPrjExt;
		}

		/// <summary>
		/// The temp folder is created before the upload tool runs so it has a place to write.
		/// Disassemble runs only if Upload reports success, and Merge only if Disassemble does.
		/// </summary>
		public void Run(frmPCD3Main owner)
		{
		string sDir = pcd3Conf.PrjPath.TrimEnd(new char[]{'\\'})+"\\"+pcd3Conf.PrjName+@"\temp";
		Directory.CreateDirectory(sDir);

		main = owner;
			
			if(Upload())
			{
				if(Disassemble())
					Merge();
			}
		}

		/// <summary>
		/// The sUpload template gets the temp base path as {0}; sDisassembler below also gets the
		/// .bnt path as {1}.
		/// </summary>
		private bool Upload()
		{
			return ExecuteCall(String.Format(pcd3Conf.sUpload,sPathname));
		}

		private bool Disassemble()
		{
			return ExecuteCall(String.Format(pcd3Conf.sDisassembler,sPathname,sMergePrj));
		}


		/// <summary>
		/// The current device list and datalink are swapped out for empty ones, so the import fills
		/// new containers while the originals stay untouched for comparison or restoring.
		/// </summary>
		private void Merge()
		{
			if(File.Exists(sMergePrj))
			{
			ArrayList DeviceList_org = pcd3Conf.DeviceList;
			PCD3Datalink pcd3Dl_org = pcd3Conf.pcd3Datalink;
				pcd3Conf.DeviceList = new ArrayList();
				pcd3Conf.pcd3Datalink = new PCD3Datalink();
				
				BACNetFile file = new BACNetFile(pcd3Conf);

			bool bErr = false;
				if(file.Import(main,sMergePrj,true))
				{
					try
					{
						// The datalink is merged before the devices, and the device merge is
						// skipped if the datalink merge reports failure.
						bErr = !MergeDatalink(pcd3Conf.pcd3Datalink,pcd3Dl_org);
						if(!bErr)	bErr = !MergeDevices(pcd3Conf.DeviceList,DeviceList_org);

					}
					catch(Exception e)
					{
						// The originals are restored and the temp folder removed before
						// rethrowing, so the open project stays as it was.
						pcd3Conf.DeviceList = DeviceList_org;
						pcd3Conf.pcd3Datalink = pcd3Dl_org;
						DeleteTempFiles();
						throw e;
					}

					if(!bErr)
					{
						main.BuildTree();
						main.SetPrjModified(true);
						// Devices kept from the original have already been added to the new list,
						// so clearing the old list only drops the old list's own references.
						DeviceList_org.Clear();
					}
					else
					{
						// A false result means the user cancelled in a dialog, so the original
						// project is put back without an error.
						pcd3Conf.DeviceList = DeviceList_org;
						pcd3Conf.pcd3Datalink = pcd3Dl_org;
					}
					
					DeleteTempFiles();

					return;
				}
				else
				{
					pcd3Conf.DeviceList = DeviceList_org;
					pcd3Conf.pcd3Datalink = pcd3Dl_org;
					DeleteTempFiles();
					throw new Exception(String.Format(pcd3Conf.Texts[TextCtrl.TextId.ERR_MERGE_READ],sMergePrj));
				}
			}
			else
			{
				DeleteTempFiles();
				throw new Exception(String.Format(pcd3Conf.Texts[TextCtrl.TextId.ERR_MERGE_NOFILE],sMergePrj));
			}

		}

		private bool MergeDatalink(PCD3Datalink newDl,PCD3Datalink orgDl)
		{
			return true;
		}

		/// <summary>
		/// Returns false only when the user cancels one of the server-device dialogs, and the
		/// caller then restores the original project.
		/// </summary>
		private bool MergeDevices(ArrayList newDl,ArrayList orgDl )
		{
		PCD3Device newServerDev = GetServerDevice(newDl);
		PCD3Device orgServerDev = GetServerDevice(orgDl);



		// The server-device has to be merged first to determine if old client devices should be included or not
			if(newServerDev!=null)
			{
				if(orgServerDev != null)
				{
					// Different server instance numbers need a Yes from the user to go on; No
					// cancels the whole merge.
					if(newServerDev.nID != orgServerDev.nID)
					{
						if(MessageBox.Show(main,String.Format(pcd3Conf.Texts[TextCtrl.TextId.MERGE_SRVINST_DIFFER],newServerDev.nID,newServerDev.sName,orgServerDev.nID,orgServerDev.sName),pcd3Conf.Texts[TextCtrl.TextId.MERGE_HEAD],MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
							return false;
					}
						
						MergeDevice(newServerDev,orgServerDev);
				}
			}
			else if(orgServerDev != null)
			{
			// The upload has no server device but the original does: after the instance-name
			// dialog, the original server is added unless the user picks Ignore, which cancels.
			UploadMergeInstName mergeInst = new UploadMergeInstName(pcd3Conf,UploadMergeInstName.InfType.ServerInst,orgServerDev,newDl);
				if(mergeInst.ShowDialog(main) == DialogResult.Ignore)
					return false;

				newDl.Add(orgServerDev);
			}

			// Check device properties for conflicts
			foreach(PCD3Device nDev in newDl)
			{
				// Client devices are paired by nID alone, and GetClientDevice skips the server
				// even if it has the same ID.
				if(!nDev.IsServer())
				{
				PCD3Device oDev = GetClientDevice(nDev.nID,orgDl);
					if(oDev != null)
						MergeDevice(nDev,oDev);
				}
			}


			// A client device found only in the original is offered to the user, and kaClDev
			// decides whether it is copied into the new list.
			foreach(PCD3Device oDev in orgDl)
			{
				if(!oDev.IsServer())
				{
						PCD3Device nDev = GetClientDevice(oDev.nID,newDl);
						if(nDev == null)
						{
							if(kaClDev == KeepAnswer.NO_ONCE || kaClDev == KeepAnswer.YES_ONCE)
							{
							UploadMergeDecideProgress dec = new UploadMergeDecideProgress(oDev,null,UploadMergeDecideProgress.InfType.ClientDev);
								dec.ShowDialog(main);
								kaClDev = dec.Answer;
							}

							if(kaClDev == KeepAnswer.YES_ONCE || kaClDev == KeepAnswer.YES_ALL)
								newDl.Add(oDev);		// Take device from original project to new project.
						}
				}
			}

			return true;
		}

		/// <summary>
		/// Sorts a generic schedule into binary, analog or multistate by looking for a keyword in
		/// the text of its list-of-object-property-references value. It then sets the type name,
		/// the shortcut and the property formats or dialog types to match. The checks run in that
		/// order, so a text with both "binary" and "analog" is treated as binary. If no keyword
		/// matches, or the property or its value is null, the object is left unchanged.
		/// </summary>
		private void HandleSchedule(PCD3Object obj)
		{
		PCD3Property propListOfRef = obj.GetProperty("list-of-object-property-references");

			if(propListOfRef != null)
				if(propListOfRef.oValue != null)
				{
				PCD3Property propPV = obj.GetProperty("present-value");
				PCD3Property propSchedDefault = obj.GetProperty("schedule-default");
				PCD3Property propWeekly = obj.GetProperty("weekly-schedule");
				PCD3Property propException = obj.GetProperty("exception-schedule");
				bool bSched = true;

					if(propListOfRef.oValue.ToString().Contains("binary"))
					{
						obj.sType = "Schedule Binary";
						obj.sShortcut = "SC-B";
						propListOfRef.DialogType = DrataVan.DataType.BACnetDeviceObjectPropRefListBinary;

					//presentvalue und schedule-default einstellen
						if(propPV != null)
						{
							propPV.sFormat = EnumFormat.CHOICE_XML.ToString();
							propPV.sXmlList = "BinaryPV";
							propPV.nSymbolFilter = OpenSymbolDlg.ParseSymbolFlags("PCDTYPEFLAG_F|PCDTYPEFLAG_I|PCDTYPEFLAG_O");
						}
						
						if(propSchedDefault != null)
						{
							propSchedDefault.sFormat = EnumFormat.CHOICE_XML.ToString();
							propSchedDefault.sXmlList = "BinaryPV";
						}

						if(propWeekly != null)
							propWeekly.DialogType = DrataVan.DataType.BACnetWeeklyScheduleBinary;

						if(propException != null)
							propException.DialogType = DrataVan.DataType.BACnetExceptionScheduleBinary;

					}
					else if(propListOfRef.oValue.ToString().Contains("analog"))
					{
						obj.sType = "Schedule Analog";
						obj.sShortcut = "SC-A";
						propListOfRef.DialogType = DrataVan.DataType.BACnetDeviceObjectPropRefListAnalog;

					//presentvalue und schedule-default einstellen
						if(propPV != null)
						{
							propPV.sFormat = EnumFormat.REAL.ToString();
						}
						
						if(propSchedDefault != null)
						{
							propSchedDefault.sFormat = EnumFormat.REAL.ToString();
						}

						if(propWeekly != null)
							propWeekly.DialogType = DrataVan.DataType.BACnetWeeklyScheduleAnalog;

						if(propException != null)
							propException.DialogType = DrataVan.DataType.BACnetExceptionScheduleAnalog;
					}
					else if(propListOfRef.oValue.ToString().Contains("multistate"))
					{
						obj.sType = "Schedule Multistate";
						obj.sShortcut = "SC-M";
						propListOfRef.DialogType = DrataVan.DataType.BACnetDeviceObjectPropRefListUnsigned;

					//presentvalue und schedule-default einstellen
						if(propPV != null)
						{
							propPV.sFormat = EnumFormat.UINTNN.ToString();
						}
						
						if(propSchedDefault != null)
						{
							propSchedDefault.sFormat = EnumFormat.REAL.ToString();
						}

						if(propWeekly != null)
							propWeekly.DialogType = DrataVan.DataType.BACnetWeeklyScheduleUnsigned;

						if(propException != null)
							propException.DialogType = DrataVan.DataType.BACnetExceptionScheduleUnsigned;

					}
					else bSched = false;

					if(bSched)
					{
						// On a client device the shortcut gets a suffix, for example "SC-B"
						// becomes "SC-B_" followed by sClientObjShortcut.
						if(obj.Device != null)
						if(!obj.Device.IsServer())
							obj.sShortcut += "_"+pcd3Conf.sClientObjShortcut;
					}
				}
		}

		/// <summary>
		/// A schedule may be stored under any of four type names. The lookup tries plain "Schedule"
		/// first and returns the first match, or null.
		/// </summary>
		private PCD3Object GetScheduleObject(PCD3Device dev,int nID)
		{
		PCD3Object schedObj = dev.GetObject(nID, "Schedule");

			if(schedObj == null) schedObj = dev.GetObject(nID, "Schedule Analog");
			if(schedObj == null) schedObj = dev.GetObject(nID, "Schedule Binary");
			if(schedObj == null) schedObj = dev.GetObject(nID, "Schedule Multistate");

			return schedObj;
		}

		/// <summary>
		/// Merges device properties and then objects. A client device keeps its original name,
		/// while the server keeps the uploaded one.
		/// </summary>
		private void MergeDevice(PCD3Device newDev,PCD3Device orgDev)
		{
			// Iterate through device properties
			MergeProperties(newDev.PropList,orgDev.PropList);

			if(!newDev.IsServer())
				newDev.sName = orgDev.sName;

			foreach(PCD3Object nObj in newDev.ObjList)
			{
			PCD3Object oObj = null;
				
				// Handle schedule type object different, because it can appear an been uploaded
				// in three object-types 1) Schedule 2) Schedule Analog 3) Schedule Multistate
				if(nObj.sType == "Schedule")
				{
					HandleSchedule(nObj);
					oObj = GetScheduleObject(orgDev,nObj.nID);

					// This runs only when HandleSchedule could not classify the object, so it is
					// still "Schedule", and the original has a different type. The type, shortcut
					// and property display settings are then copied from the original object.
					if(oObj != null)
					if(nObj.sType == "Schedule")
					if(oObj.sType != nObj.sType)		// only do this, if upladed object is type "Schedule"
					{
						nObj.sType 		= oObj.sType;
						nObj.sShortcut 	= oObj.sShortcut;

					PCD3Property op,np;

						// Take settings for properties "present-value", "ScheduleDefault", "ListOfObjectPropertyReferences" and "weekly-schedule"
						// of the old object.
						op = oObj.GetProperty("present-value");
						if(op != null)
						{
							np = nObj.GetProperty("present-value");
							if(np != null)
							{
								np.sFormat 	= op.sFormat;
								np.sXmlList 	= op.sXmlList;
								np.nSymbolFilter = op.nSymbolFilter;
							}
						}
						
						op = oObj.GetProperty("schedule-default");
						if(op != null)
						{
							np = nObj.GetProperty("schedule-default");
							if(np != null)
							{
								np.sFormat 	= op.sFormat;
								np.sXmlList 	= op.sXmlList;
							}
						}
						
						op = oObj.GetProperty("list-of-object-property-references");
						if(op != null)
						{
							np = nObj.GetProperty("list-of-object-property-references");
							if(np != null)
							{
								np.DialogType 	= op.DialogType;
							}
						}
						
						op = oObj.GetProperty("weekly-schedule");
						if(op != null)
						{
							np = nObj.GetProperty("weekly-schedule");
							if(np != null)
							{
								np.DialogType 	= op.DialogType;
							}
						}
						
						op = oObj.GetProperty("exception-schedule");
						if(op != null)
						{
							np = nObj.GetProperty("exception-schedule");
							if(np != null)
							{
								np.DialogType 	= op.DialogType;
							}
						}
					}

				}
				else
					oObj = orgDev.GetObject(nObj.nID,nObj.sType);


				if(oObj != null)
					MergeObject(nObj,oObj);

			}

			// Now insert objects of old device on the new device, if they don't
			// exit in the new structure and the user wants them
			foreach(PCD3Object oObj in orgDev.ObjList)
			{
			PCD3Object nObj = null;
				
				// Any type that starts with "Schedule" is looked up through all four schedule
				// names, so a schedule whose type changed is not seen as missing.
				if(oObj.sType.StartsWith("Schedule"))
						nObj = GetScheduleObject(newDev,oObj.nID);
					else				
						nObj = newDev.GetObject(oObj.nID,oObj.sType);
				
				if(nObj == null)
				{
					if(kaObj == KeepAnswer.NO_ONCE || kaObj == KeepAnswer.YES_ONCE)
					{
					UploadMergeDecideProgress dec = new UploadMergeDecideProgress(oObj,null,UploadMergeDecideProgress.InfType.Object);
						dec.ShowDialog(main);
						kaObj = dec.Answer;
					}
					if(kaObj == KeepAnswer.YES_ALL || kaObj == KeepAnswer.YES_ONCE)
					{
					// Check for objects with same names
					PCD3Object ifObj = pcd3Conf.GetIfObjExist(newDev,oObj,oObj.GetAddr(),oObj.sName);

						if(ifObj != null)
						{
						// ifObj != null --> object with same name already exists
						UploadMergeInstName mergeInst = new UploadMergeInstName(pcd3Conf,UploadMergeInstName.InfType.ObjName,oObj,newDev.ObjList);
							// Ignore in the name-clash dialog skips only this object; the loop
							// goes on with the rest.
							if(mergeInst.ShowDialog(main) == DialogResult.Ignore)
								continue;
						}

						newDev.ObjList.Add(oObj);
					}
				}
			}
		}

		private void MergeObject(PCD3Object newObj,PCD3Object orgObj)
		{
			// Global properties are merged before the object's own properties, each list on its
			// own.
			MergeProperties(newObj.GblPropList,orgObj.GblPropList);
			MergeProperties(newObj.PropList,orgObj.PropList);
		}

		/// <summary>
		/// Each new property is paired with an original one whose definitions include the new
		/// property's first definition. If the original has a value and the new one is empty, the
		/// original property object replaces it in the list. If the original holds a symbol and the
		/// new one does not, kaSymbols decides whether the original value is copied.
		/// </summary>
		private void MergeProperties(ArrayList newProps, ArrayList orgProps)
		{
			for(int i=0;i<newProps.Count;i++)
			{
			PCD3Property nProp = newProps[i] as PCD3Property;

				if(nProp.DefinitionList.Count>0)
				{
				PCD3Property oProp = GetProperty(nProp.DefinitionList[0].ToString(),orgProps);

					if(oProp!=null)
					{
						if(!isPropEmpty(oProp))
						{
							if(isPropEmpty(nProp))
								takeProp(oProp,newProps,i);
							else if(oProp.ValueType(true)==EnumFormat.SYMBOL)
								if(nProp.ValueType(true) != EnumFormat.SYMBOL)
								{
									if(kaSymbols == KeepAnswer.NO_ONCE || kaSymbols == KeepAnswer.YES_ONCE)
									{
									UploadMergeDecideProgress conflict = new UploadMergeDecideProgress(oProp,nProp,UploadMergeDecideProgress.InfType.Symbol);
										conflict.ShowDialog(main);
										kaSymbols = conflict.Answer;
									}

									if(kaSymbols == KeepAnswer.YES_ALL || kaSymbols == KeepAnswer.YES_ONCE)
										nProp.oValue = oProp.oValue;
								}
						}
					}
				}
			}
		}



		private PCD3Property GetProperty(string sDefinition,ArrayList props)
		{
			foreach(PCD3Property prop in props)
				foreach(string definition in prop.DefinitionList)
					if(definition==sDefinition)
						return prop;

			return null;
		}

		/// <summary>
		/// The list entry is replaced by the original property object itself at the same index, so
		/// the order of properties is kept.
		/// </summary>
		private void takeProp(PCD3Property prop,ArrayList propList,int index)
		{
			propList.RemoveAt(index);
			propList.Insert(index,prop);

		}

		// Check if prop is "empty", e.g. even the XML-file doesn't specify a default value
		private bool isPropEmpty(PCD3Property prop)
		{
			// A null value, an empty string or "---" all count as empty.
			return (prop.oValue == null || prop.oValue.ToString()=="" || prop.oValue.ToString()=="---");
		}

		private PCD3Device GetServerDevice(ArrayList deviceList)
		{
			foreach(PCD3Device dev in deviceList)
				if(dev.IsServer())
					return dev;

			return null;
		}

		private PCD3Device GetClientDevice(int nID,ArrayList deviceList)
		{
			foreach(PCD3Device dev in deviceList)
				if(dev.nID == nID)
					if(!dev.IsServer())
						return dev;

			return null;
		}

		private bool CheckIfDevExist(PCD3Device devSelf,int nID,ArrayList deviceList)
		{
			foreach(PCD3Device dev in deviceList)
				if(dev.nID == nID)
					if(devSelf!=dev)
						return true;

			return false;
		}

		/// <summary>
		/// Deletes the whole temp folder and its contents. Errors are ignored so that cleanup never
		/// hides the exception being thrown.
		/// </summary>
		private void DeleteTempFiles()
		{
			try
			{
				string sDir = pcd3Conf.PrjPath.TrimEnd(new char[]{'\\'})+"\\"+pcd3Conf.PrjName+@"\temp";
				if(Directory.Exists(sDir))
					Directory.Delete(sDir,true);
			}
			catch{}

		}



		private Process ParseCommand(string call)
		{
		int c1=-1,c2=-1;

			c1 = call.IndexOf('"');
			c2 = call.IndexOf('"',c1+1);

			string file = call.Substring(c1+1,c2-c1-1);
			if(file.StartsWith(".")) file = Application.StartupPath+"\\"+ file;

		Process proc = new Process();

			proc.StartInfo.FileName = file;

			if(c2+1 < call.Length)
			{
			proc.StartInfo.Arguments = call.Substring(c2+1);
			proc.StartInfo.UseShellExecute = false;
			}
			
			return proc;
		
		}

		private bool ExecuteCall(string call)
		{
			
			Process proc = ParseCommand(call);
			
			try
			{
				// Blocks until the tool exits. A failure to start is rethrown with the call text
				// and the original message added.
				proc.Start();
				proc.WaitForExit();
			}
			catch(Exception ex)
			{
				throw new Exception(String.Format(pcd3Conf.Texts[TextCtrl.TextId.MERGE_ERR_CALL],call)+ex.Message);
			}

			return true;
		}

	}
}
