/*
 * Dispatches pre-edit and post-edit command strings on their first '|'-separated segment; every
 * path in both methods returns true, so callers always see success.
 */
using System;
using System.Collections;

namespace GalraRo.PrePostEdit
{
	public class PrePostEditService
	{
		#region Constructor

		public PrePostEditService()
		{
		}

		#endregion

		#region Other functions

		public static bool DoPostEdit(string sPost, PCD3Config pConfig, string newValue, PCD3Property prop, ArrayList combineProps)
		{
			char[] seperators = { '|' };
			// For "BuildAnyType|x" the first segment is "BuildAnyType"; Split always yields at
			// least one element, so firstCommand[0] exists.
			string[] firstCommand = sPost.Split(seperators);

			if (firstCommand != null && firstCommand.Length > 0)
			{
				switch (firstCommand[0])
				{
					case "BuildAnyType":
					{
						return true;
					}
					default:
					{
						return true;
					}
				}
			}

			return true;
		}

		public static bool DoPreEdit(string sPre, PCD3Config pConfig, PCD3Property prop, ArrayList combineProps)
		{

			char[] seperators = { '|' };
			string[] firstCommand = sPre.Split(seperators);

			if (firstCommand != null && firstCommand.Length > 0)
			{
				switch (firstCommand[0])
				{
					// Command names match case-sensitively; an unmatched name leaves the switch
					// and reaches the final return true.
					case "SetScheduleToAnalog":
					{
						return true;

					}
					case "SetScheduleToBinaryPV":
					{
						return true;

					}
					case "SetScheduleToUnsigned":
					{
						return true;

					}
				}
			}

			return true;

		}

		#endregion
	}
}
