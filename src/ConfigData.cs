using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Torritix.Smbios.PowerShell.Dsmb
{
    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public partial class ConfigData
    {
        [XmlElement("ConfigDataEntry")]
        public ConfigDataConfigDataEntry ConfigDataEntry { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntry
    {
        [XmlElement("FormSet")]
        public ConfigDataConfigDataEntryFormSet FormSet { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSet
    {
        [XmlElement("Form")]
        public ConfigDataConfigDataEntryFormSetForm[] Form { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetForm
    {
        [XmlElement("DisplayTitle")]
        public ConfigDataConfigDataEntryFormSetFormDisplayTitle DisplayTitle { get; set; }

        [XmlElement("ConfigItem")]
        public ConfigDataConfigDataEntryFormSetFormConfigItem[] ConfigItem { get; set; }

        [XmlAttribute]
        public string Title { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormDisplayTitle
    {
        [XmlAttribute]
        public string Lang { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItem
    {
        [XmlElement("AliasName", typeof(string))]
        [XmlElement("BiosMapping", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping))]
        [XmlElement("Dependencies", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemDependencies))]
        [XmlElement("DisplayName", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName))]
        [XmlElement("Help", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemHelp))]
        [XmlElement("Name", typeof(string))]
        [XmlElement("ValueStruct", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public bool ReadOnly { get; set; }

        [XmlAttribute]
        public int Min { get; set; }

        [XmlAttribute]
        public int Max { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName
    {
        [XmlAttribute]
        public string Lang { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemHelp
    {
        [XmlAttribute]
        public string Lang { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping
    {
        [XmlElement("CI")]
        public ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingCI[] CI { get; set; }

        [XmlAttribute]
        public string Type { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingCI
    {
        [XmlAttribute]
        public ushort cbClass { get; set; }

        [XmlAttribute]
        public ushort cbSelect { get; set; }

        [XmlAttribute]
        public string op { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDependencies
    {
        [XmlElement("ReadOnlyIf")]
        public ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIf[] ReadOnlyIf { get; set; }

        [XmlElement("ReadOnlyIfNot")]
        public ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIfNot ReadOnlyIfNot { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIf
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIfNot
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct
    {
        [XmlElement("BiosMapping", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemValueStructBiosMapping))]
        [XmlElement("DisplayValue", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue))]
        [XmlElement("Min", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemValueStructBiosMapping
    {
        [XmlAttribute]
        public string TokenID { get; set; }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.6.81.0")]
    [XmlType(AnonymousType = true)]
    public partial class ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue
    {
        [XmlAttribute]
        public string Lang { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
