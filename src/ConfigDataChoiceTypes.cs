using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(IncludeInSchema = false)]
public enum ItemsChoiceType
{
    BIOSValue,
    BiosMapping,
    DefaultId,
    Dependencies,
    DisplayValue,
    Min,
    TokenID,
    Value,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(IncludeInSchema = false)]
public enum ItemsChoiceType1
{
    AliasName,
    BiosMapping,
    Dependencies,
    DisplayIndex,
    DisplayName,
    Help,
    Modifier,
    Name,
    UnsupportedPossibleValue,
    ValueStruct,
}
