/*
 * Turns a configuration XML section into flat rows for a property display: each Item under each
 * Category becomes one CProperties with its category text, type, name, description and a display
 * value. List is a lazy iterator, so the XML is read only while the caller enumerates, and each
 * row is fully built before it is yielded.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurator
{
	public sealed class CProperties
	{
		public string Category;
		public string Type;
		public string Desc;
		public string Value;
		public string Name;

		public bool IsNewCategory;
		public bool IsDefaultValue;
		public bool IsEnabled;
		public bool IsCatEnabled;

		public CProperties()
		{
			this.Category = string.Empty; 
			this.Type = string.Empty; 
			this.Desc = string.Empty;
			this.Value = string.Empty;
			this.Name = string.Empty;

			this.IsNewCategory = false;
			this.IsDefaultValue = false; 
			this.IsEnabled = true;
			this.IsCatEnabled = true;
		}

		// Enumerate all category/item nodes in root
		public static IEnumerable<CProperties> List(XmlNode root)
		{
			foreach (XmlNode catgnode in root.SelectNodes("Category"))
			{					// for each <category item>
				// Only the first item of each category gets IsNewCategory true, so a consumer can
				// draw one header per group.
				bool isNewCategory = true;		// is new category
				bool isCatEnabled = true;
				string sdesc = catgnode.SelectSingleNode("Desc").InnerText.Trim();

				try
				{
					// When the ro attribute is absent the indexer returns null and the dereference
					// throws; the empty catch then leaves the category enabled.
					isCatEnabled = !(catgnode.Attributes["ro"].Value == "true");
				}				
				#pragma warning disable
				catch {}
				#pragma warning restore

				foreach (XmlNode itemnode in catgnode.SelectNodes("Item"))
				{				// for each Item in Category
					CProperties item = new CProperties();
					item.IsCatEnabled = true;
					item.Category = sdesc;

                    item.IsNewCategory = isNewCategory;
                    isNewCategory = false;
					item.Type = itemnode.Attributes["type"].Value;
					item.Name = itemnode.Attributes["name"].Value;
					item.Value = itemnode.SelectSingleNode("Value").InnerText.Trim();
					item.Desc = itemnode.SelectSingleNode("Desc").InnerText.Trim();
					// A read-only category overrides its items: with ro="true" on the Category,
					// every item is disabled whatever its own ro says.
					if (isCatEnabled)
					{
						try
						{
							item.IsEnabled = !(itemnode.Attributes["ro"].Value == "true");
						}
						catch
						{
							item.IsEnabled = true;
						}	
					}
					else
					{
						item.IsEnabled = false;
						item.IsCatEnabled = false;
					}

					// No Local value - check for default value
					if (item.Value.Length == 0)
					{
						item.Value = itemnode.SelectSingleNode("Default").InnerText.Trim();
						item.IsDefaultValue = true;
					}

					if (item.Type == "stringlist")
					{
						XmlNode strlstnode = itemnode.SelectSingleNode("StringList");
						// The stored key is replaced by its display text; CStringItem.Find returns
						// the key itself when no StringItem matches.
						item.Value = CStringItem.Find(item.Value, strlstnode);
					}

					// Password items are always masked, editable or read-only.
					if (item.Type == "saiapassword")
					{
						item.Value = "*****";
					}

					yield return item;
				}
			}
		}
	}
}
