/*
 * Tests the property window on a real PropertyGrid. A templated XML property list is shown, and
 * rows are edited the way the grid converts typed text. Each change must land in the same XML
 * Value elements, and range, length and list rules must refuse bad text. The tests also cover undo
 * and redo, Set Default, the notification and validation scripts embedded in the list, and the
 * bounded History behind undo. Find walks the grid from its root by row label, Edit converts and
 * sets a value as the grid does, and Value reads the XML back.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.Messages;
using ElveRo.PG5.XmlPropertyGrid;
using Xunit;

// The property window (XmlPropertyGrid) on a real PropertyGrid, fed with a property list in the
// templates' format (Category/Item with type, Desc, Info, Default, Value, Range, Length, StringList).
[Collection("WinForms")]
public class PropertyGridTests : IDisposable
{
	/// <summary>
	/// Each test gets a new class instance and therefore a new form, which Dispose releases.
	/// </summary>
	Form form = new Form();

	public void Dispose()
	{
		form.Dispose();
	}

	/// <summary>
	/// The notification script sets speed to 115200 when mode becomes "1" and to 9600 otherwise.
	/// The validation script reports ER_9001 when address is above 200. Hidden items, read-only
	/// items and a read-only category are included for the display tests.
	/// </summary>
	const string sPropertyList = @"<PropertyList>
<PropertyNotificationScript><![CDATA[
if (sModifiedPropertyName == ""mode"")
	bPropertyModified = PropTool.SetPropertyValueString(""speed"", PropTool.GetPropertyValueString(""mode"") == ""1"" ? ""115200"" : ""9600"");
]]></PropertyNotificationScript>
<PropertyValidationScript><![CDATA[
if (PropTool.GetPropertyValueInt(""address"") > 200)
	messageList.AddMessage(""ER_9001"", sItem, sItemLocation);
]]></PropertyValidationScript>
<Category name=""general""><Desc>General</Desc>
 <Item name=""name"" type=""string""><Desc>Station name</Desc><Info>Name shown on the network</Info><Default>PCD</Default><Value>PCD</Value><Length min=""2"" max=""8""/></Item>
 <Item name=""address"" type=""int""><Desc>Address</Desc><Info>S-Bus address</Info><Default>0</Default><Value>0</Value><Range min=""0"" max=""253""/></Item>
 <Item name=""timeout"" type=""float""><Desc>Timeout</Desc><Default>1.5</Default><Value>1.5</Value><Range min=""0"" max=""10""/></Item>
 <Item name=""mode"" type=""stringlist""><Desc>Mode</Desc><Default>0</Default><Value>0</Value><StringList><StringItem value=""0"">Slave</StringItem><StringItem value=""1"">Master</StringItem></StringList></Item>
 <Item name=""enabled"" type=""stringlist""><Desc>Enabled</Desc><Default>0</Default><Value>0</Value><StringList><StringItem value=""0"">No</StringItem><StringItem value=""1"">Yes</StringItem></StringList></Item>
 <Item name=""speed"" type=""uint"" ro=""true""><Desc>Speed</Desc><Default>9600</Default><Value>9600</Value></Item>
 <Item name=""pair"" type=""uintpair""><Desc>Pair</Desc><Default>1;2</Default><Value>1;2</Value><Range min=""0"" max=""99""/></Item>
 <Item name=""secret"" type=""string"" visible=""false""><Desc>Secret</Desc><Default>x</Default><Value>x</Value></Item>
</Category>
<Category name=""tcpip""><Desc>TCP/IP</Desc>
 <Item name=""ipaddress"" type=""ipaddress""><Desc>IP address</Desc><Default>192.168.10.100</Default><Value>192.168.10.100</Value></Item>
 <Item name=""color"" type=""color""><Desc>Colour</Desc><Default>Black</Default><Value>Black</Value></Item>
 <Item name=""font"" type=""font""><Desc>Font</Desc><Default>Tahoma, 8pt</Default><Value>Tahoma, 8pt</Value></Item>
</Category>
<Category name=""fixed"" ro=""true""><Desc>Fixed</Desc>
 <Item name=""serial"" type=""string""><Desc>Serial</Desc><Default>0</Default><Value>42</Value></Item>
</Category>
</PropertyList>";

	static XmlElement NewList()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(sPropertyList);
		return doc.DocumentElement;
	}

	XmlPropertyGrid Show(XmlElement xList)
	{
		XmlPropertyGrid grid = new XmlPropertyGrid();
		form.Controls.Add(grid);
		form.Show();
		// The location string given here is the Tag of any validation message, as the script test
		// checks.
		grid.SetProperties("PCD3.M5540", ".cpu.this", xList, null, string.Empty);
		return grid;
	}

	internal static GridItem Find(XmlPropertyGrid grid, string sLabel)
	{
		// Climbs from the selected row to the root so the search covers every category.
		GridItem root = grid.property_Grid.SelectedGridItem;
		while (root.Parent != null)
			root = root.Parent;
		return Find(root, sLabel);
	}

	static GridItem Find(GridItem parent, string sLabel)
	{
		foreach (GridItem item in parent.GridItems)
		{
			if (item.Label == sLabel)
				return item;
			// The search is depth-first through categories and rows and returns the first row with
			// that label.
			GridItem found = Find(item, sLabel);
			if (found != null)
				return found;
		}
		// Returns null when no row has the label; hidden items are detected this way.
		return null;
	}

	/// <summary>What the grid does with a typed text: select the row, convert the text, set the value.</summary>
	internal static void Edit(XmlPropertyGrid grid, string sLabel, string sText)
	{
		GridItem item = Find(grid, sLabel);
		grid.property_Grid.SelectedGridItem = item;
		PropertyDescriptor pd = item.PropertyDescriptor;
		// A converter refuses bad text by throwing. The exception then leaves the XML value
		// untouched.
		object value = pd.Converter.ConvertFrom(item as ITypeDescriptorContext, CultureInfo.CurrentCulture, sText);
		pd.SetValue(grid.property_Grid.SelectedObject, value);
	}

	static string Value(XmlElement xList, string sName)
	{
		// Reads the stored XML text, which can differ from what the grid shows (for example "0"
		// for the list entry shown as "Slave").
		return xList.SelectSingleNode(string.Format("Category/Item[@name='{0}']/Value", sName)).InnerText;
	}

	[Fact]
	public void ShowsPropertiesByCategoryWithDescriptionsReadOnlyAndHidden()
	{
		XmlPropertyGrid grid = Show(NewList());
		GridItem general = Find(grid, "General");
		Assert.Equal(GridItemType.Category, general.GridItemType);
		Assert.Equal(GridItemType.Category, Find(grid, "TCP/IP").GridItemType);
		GridItem name = Find(general, "Station name");
		Assert.Equal("Name shown on the network", name.PropertyDescriptor.Description);
		Assert.Equal("PCD", name.Value);
		// An int item yields an int value, and a string-list item shows the text of its entry
		// rather than the stored value.
		Assert.Equal(0, Find(grid, "Address").Value);
		Assert.Equal("Slave", Find(grid, "Mode").Value);
		Assert.True(Find(grid, "Speed").PropertyDescriptor.IsReadOnly);
		Assert.True(Find(grid, "Serial").PropertyDescriptor.IsReadOnly);
		Assert.False(name.PropertyDescriptor.IsReadOnly);
		// An item with visible="false" produces no row.
		Assert.Null(Find(grid, "Secret"));
	}

	[Fact]
	public void EditsLandInTheXmlAndOutOfRangeValuesAreRefused()
	{
		XmlElement xList = NewList();
		XmlPropertyGrid grid = Show(xList);
		XmlElement changed = null;
		// The event passes the same XmlElement that was given to the grid, not a copy.
		grid.PropertyValueChanged += delegate(object sender, XmlPropertyChangedEventArgs e) { changed = e.Properties; };

		Edit(grid, "Station name", "PCD3");
		Edit(grid, "Address", "12");
		Edit(grid, "Timeout", "2.5");
		Edit(grid, "Mode", "Master");
		Edit(grid, "Enabled", "Yes");
		Edit(grid, "IP address", "10.0.0.7");
		Edit(grid, "Colour", "Red");
		Edit(grid, "Font", "Arial, 10pt");

		Assert.Same(xList, changed);
		Assert.Equal("PCD3", Value(xList, "name"));
		Assert.Equal("12", Value(xList, "address"));
		// Floats are written using the current culture's formatting.
		Assert.Equal(2.5f.ToString(), Value(xList, "timeout"));
		Assert.Equal("1", Value(xList, "mode"));
		Assert.Equal("1", Value(xList, "enabled"));
		Assert.Equal("10.0.0.7", Value(xList, "ipaddress"));
		Assert.Equal("Red", Value(xList, "color"));
		// The font string is parsed back to check its size, because its exact text form is not
		// compared.
		Assert.Equal(10f, FontPropConverter.FontObjectFromString(Value(xList, "font")).SizeInPoints);

		// 254 is above the item's Range maximum of 253; the message states the bounds and the
		// stored value stays 12.
		Exception ex = Assert.ThrowsAny<Exception>(() => Edit(grid, "Address", "254"));
		Assert.Contains("0 <= value <= 253", ex.Message);
		Assert.Equal("12", Value(xList, "address"));
	}

	[Fact]
	public void RangeAndLengthRulesFollowTheSelectedItem()
	{
		XmlElement xList = NewList();
		XmlPropertyGrid grid = Show(xList);
		// The length rule allows 2 to 8 characters; a ten-character name is too long and an empty
		// one counts as missing.
		Assert.Contains("too long (max 8", Assert.ThrowsAny<Exception>(() => Edit(grid, "Station name", "PCD3.M5540")).Message);
		Assert.Contains("too short (min 2", Assert.ThrowsAny<Exception>(() => Edit(grid, "Station name", "P")).Message);
		Assert.Contains("Missing text", Assert.ThrowsAny<Exception>(() => Edit(grid, "Station name", "")).Message);
		Edit(grid, "Station name", "PC");
		// The Range maximum is inclusive: 10 is accepted and 10.5 is refused.
		Edit(grid, "Timeout", "10");
		Assert.ThrowsAny<Exception>(() => Edit(grid, "Timeout", "10.5"));
		Assert.ThrowsAny<Exception>(() => Edit(grid, "Address", "-1"));
		// Each half of the pair is checked against 0-99 separately.
		Edit(grid, "Pair", "3;99");
		Assert.ThrowsAny<Exception>(() => Edit(grid, "Pair", "3;100"));
		Assert.ThrowsAny<Exception>(() => Edit(grid, "IP address", "10.0.0.256"));
		Assert.ThrowsAny<Exception>(() => Edit(grid, "Mode", "Other"));
		Assert.Equal("PC", Value(xList, "name"));
		Assert.Equal("10", Value(xList, "timeout"));
		Assert.Equal("3;99", Value(xList, "pair"));
	}

	[Fact]
	public void UndoRedoAndSetDefault()
	{
		XmlElement xList = NewList();
		XmlPropertyGrid grid = Show(xList);
		// A freshly loaded list has no undo history.
		Assert.False(grid.CanUndo);
		Edit(grid, "Address", "5");
		Edit(grid, "Address", "6");
		grid.Undo();
		Assert.Equal("5", Value(xList, "address"));
		Assert.Equal(5, Find(grid, "Address").Value);
		// Two undos go back through 6 and 5 to the loaded value 0, which empties the undo history.
		grid.Undo();
		Assert.Equal("0", Value(xList, "address"));
		Assert.False(grid.CanUndo);
		grid.Redo();
		Assert.Equal("5", Value(xList, "address"));
		// The edit to 6 can still be redone.
		Assert.True(grid.CanRedo);

		// Set Default from the context menu, on a row and on a category.
		MenuItem setDefault = grid.property_Grid.ContextMenu.MenuItems[0];
		grid.property_Grid.SelectedGridItem = Find(grid, "Address");
		// Set Default on a row restores only that row's Default.
		setDefault.PerformClick();
		Assert.Equal("0", Value(xList, "address"));
		Edit(grid, "IP address", "10.0.0.7");
		Edit(grid, "Colour", "Red");
		grid.property_Grid.SelectedGridItem = Find(grid, "TCP/IP");
		// On a category, Set Default restores every row in it.
		setDefault.PerformClick();
		Assert.Equal("192.168.10.100", Value(xList, "ipaddress"));
		Assert.Equal("Black", Value(xList, "color"));
		// A read-only category keeps its values.
		grid.property_Grid.SelectedGridItem = Find(grid, "Fixed");
		// Items in a category marked ro keep their value (42), although the default is 0.
		setDefault.PerformClick();
		Assert.Equal("42", Value(xList, "serial"));
	}

	[Fact]
	public void NotificationScriptSetsDependentPropertyAndValidationScriptRefuses()
	{
		XmlElement xList = NewList();
		XmlPropertyGrid grid = Show(xList);
		// The notification script runs after the edit and also updates the grid's shown speed
		// value.
		Edit(grid, "Mode", "Master");
		Assert.Equal("115200", Value(xList, "speed"));
		Assert.Equal(115200u, Find(grid, "Speed").Value);

		MessageList messages = null;
		grid.ValidationErrorHandler += delegate(object sender, PropertyValidationErrorEventArgs e) { messages = e.Messages; };
		// OnValidating is protected, so it is invoked by reflection to run the validation script
		// as when focus leaves the grid.
		MethodInfo onValidating = typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance);
		onValidating.Invoke(grid, new object[] { new CancelEventArgs() });
		Assert.Equal(0, messages.ErrorCount);
		// 201 is within the Range of 0-253, so the edit is accepted; only the validation script
		// refuses it.
		Edit(grid, "Address", "201");
		onValidating.Invoke(grid, new object[] { new CancelEventArgs() });
		Assert.Equal("ER_9001", messages.Messages[0].MessageIDString);
		Assert.Equal(".cpu.this", messages.Messages[0].Tag);
	}

	[Fact]
	public void HistoryUndoesNewestFirstAndDropsOldestBeyondCapacity()
	{
		// History keeps at most two stored states, so storing a third drops the oldest.
		History history = new History(2);
		history.Store("a");
		history.Store("b");
		history.Store("c");
		Assert.Equal("c", history.Undo("d"));
		Assert.Equal("b", history.Undo("c"));
		// "a" was dropped, so there is nothing left to undo.
		Assert.Null(history.Undo("b"));
		// Redo gives back "c", the value passed to the last Undo that returned a state.
		Assert.Equal("c", history.Redo("a"));
		history.Store("x");
		// A new Store clears the redo states.
		Assert.False(history.CanRedo);
	}
}
