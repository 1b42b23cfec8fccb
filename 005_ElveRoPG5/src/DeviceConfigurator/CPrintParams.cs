using System.Xml;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurator
{
    /// <summary>
    /// Bundles the slot, object and column data passed together while printing one slot, plus its
    /// indent depth.
    /// </summary>
    sealed class CPrintParams
    {
        public XmlNode slotNode;	// <slot> node
        public string objectName;// name attribute or found from </name> node
        public string slotName;	// name attribute found in <slot> node or from </name> node
									// <Column> node attributes
        public ElveRo.PG5.XmlTemplateManager.SlotColumnData slotColumnData;
        public ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotData;
        public XmlNode objectNode;	// <object> node
        public ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotCategoryData;
        public int identlevel;	// indent level
        public CPrintParams(XmlNode slotNode, string objectName, string slotName,
            SlotColumnData slotColumnData, LanverexObjectData slotData, XmlNode objectNode,
            LanverexObjectData slotCategoryData, int identlevel)
        {
            this.slotNode = slotNode;
            this.objectName = objectName;
            this.slotName = slotName;
            this.slotColumnData = slotColumnData;
            this.slotData = slotData;
            this.objectNode = objectNode;
            this.slotCategoryData = slotCategoryData;
            this.identlevel = identlevel;
        }
    }
}
