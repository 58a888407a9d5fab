/*
 * Exposes BIOS and SMBIOS settings to PowerShell as a drive. The root lists categories, and each
 * category lists attributes that Get-Item and Get-ChildItem read and Set-Item changes. NewDrive
 * initializes the native wrapper held by the TorritixSmbiosDriveInfo, deserializes the XML it
 * returns into a config tree and, on PLDM-capable platforms, rewrites config items with live
 * values; every later command reaches that tree and wrapper through PSDriveInfo. PathIsDrive,
 * PathIsCategory and PathIsAttribute split paths into category and attribute segments, and each
 * attribute is resolved to its config item before a value is read or written. SetItem runs a chain
 * of validations, calls a wrapper setter, and turns the returned status codes into warnings and
 * error records. Helpers report failures through the shared errorMessage field, so each helper
 * must run before the WriteCustomError call that prints its text.
 */
namespace Torritix.Smbios.PowerShell.Providers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Management.Automation;
    using System.Management.Automation.Provider;
    using System.Security;
    using System.Text;
    using System.Xml;
    using Torritix.Smbios.PowerShell.Dsmb;

    /// <summary>
    /// Navigation provider whose containers are BIOS categories and whose leaves are attributes; it
    /// declares no optional provider capabilities such as filtering or credentials. All
    /// drive-specific state lives in the TorritixSmbiosDriveInfo built by NewDrive, and members
    /// reach it by casting PSDriveInfo, so they only work once a drive of that type exists. Of the
    /// property interface, only GetProperty does any work; help comes from GetHelpMaml.
    /// </summary>
    [CmdletProvider("TorritixSmbiosProv", ProviderCapabilities.None)]
    public class IxveVex : NavigationCmdletProvider, IPropertyCmdletProvider, ICmdletProviderSupportsHelp
    {
        #region Dynamic Parameter Fields

        private string customMessage = string.Empty;
        /// <summary>
        /// Holds the text of the last failure. GetAttributeConfigItem, DoLengthValidation,
        /// IsNewPasswordinRange, IsPreHapiError, HasBIOSIntfReturnedError and
        /// ShowSMIResponse4ChangeHDDPassword set it, and callers pass it later as the replacement
        /// message of an error record. The helper that sets it must therefore run before the
        /// WriteCustomError that reports it, and an unrelated later helper can overwrite it.
        /// </summary>
        private string errorMessage = string.Empty;

        private string currentCategory = string.Empty;
        private string currentAttribute = string.Empty;

        #endregion Dynamic Parameter Fields

        /// <summary>
        /// Separator used by every path helper; PathIsDrive, PathIsCategory, ChunkPath and
        /// NormalizePath first rewrite forward slashes to it, so both separator styles split the
        /// same way.
        /// </summary>
        private string pathSeparator = "\\";

        /// <summary>
        /// These display names are compared with lower-cased config display names, which is why
        /// they are written in lower case; writing one with capitals would make its comparison
        /// never match.
        /// </summary>
        private const string CHASSISINTRUSIONSTATUS = "chassis intrusion status";
        private const string SECUREBOOT = "secure boot enable";
        private const string BIOSDOWNGRADE = "allow bios downgrade";
        private const string MASTERPWDLOCKOUT = "master password lockout";
        private const string PEAKSHIFTDAYCONFIGURATION = "peak shift day configuration";
        private const string KEYBOARDBACKLIGHTENABLEDCOLORS = "keyboard backlight enabled colors";
        private const string KEYBOARDBACKLIGHTACTIVECOLOR = "keyboard backlight active color";
        private const string KEYBOARDBACKLIGHTCUSTOM1COLOR = "keyboard backlight custom1 color";
        private const string KEYBOARDBACKLIGHTCUSTOM2COLOR = "keyboard backlight custom2 color";
        private const string CUSTOMCHARGESTART = "custom charge start";
        private const string CUSTOMCHARGESTOP = "custom charge stop";
        private const string SLICEBATTCUSTOMCHARGESTART = "slice battery custom charge start";
        private const string SLICEBATTCUSTOMCHARGESTOP = "slice battery custom charge stop";
        private const string BOOTLISTOPTION = "boot list option";
        /// <summary>
        /// Unlike most neighbouring constants, these two are compared case-sensitively with the
        /// display name in SetItem and IsNewPasswordinRange, so their casing must match the config
        /// text exactly.
        /// </summary>
        private const string ADMINPASSWORD = "Admin Password";
        private const string SYSTEMPASSWORD = "System Password";
        private const string HDDPASSWORD = "hdd password";
        private const string ADVANCEDBATTERYCHARGECONFIGURATION = "advanced battery charge configuration";
        private const string HDDINFO = "hdd info";
        /// <summary>
        /// Category and attribute names passed straight to GetCurrentValue when GetItem and
        /// GetChildItems derive the express service code from the service tag.
        /// </summary>
        private const string SVCTAG = "SvcTag";
        private const string EXPRESSSERVICECODE = "expressservicecode";
        private const string SYSTEMINFORMATION = "SystemInformation";
        /// <summary>
        /// Lower-case attribute names checked by AcRcvry_MultiCore_Handler, which hides some of
        /// them depending on the token flags cached in NewDrive.
        /// </summary>
        private const string ACRECOVERY = "acpwrrcvry";
        private const string WAKEONAC = "wakeonac";
        private const string ENABLEMULTICORESUPPORT = "enablemulticoresupport";
        private const string CPUCORE = "cpucore";
        private const string MULTICORESUPPORT = "multicoresupport";
        /// <summary>
        /// Token numbers probed once with IsTokenSupported in NewDrive; the results are cached on
        /// the drive info as flags that decide which of the attribute names above are hidden from
        /// listing, lookup and display.
        /// </summary>
        private const ushort ACRECOVERY_LAST = 0x0A2;
        private const ushort CPUCORE_TOKEN = 0x3BE;
        private const ushort MULTICORESUPPORT_CORES1_TOKEN = 0x233;
        /// <summary>
        /// ABSOLUTE and PERMANENTLYDISABLED guard one Set-Item case: once the attribute's current
        /// value equals the second, compared case-insensitively, SetItem refuses any new value for
        /// it.
        /// </summary>
        private const string ABSOLUTE = "absolute";
        private const string PERMANENTLYDISABLED = "PermanentlyDisabled";
        /// <summary>
        /// Bootlist handling values. The lower-case option is matched against possible values and
        /// user input, and the capitalized form is what GetItem adds to the unsupported list. The
        /// token is checked on each Get and Set to decide whether the legacy option is offered.
        /// </summary>
        private const string BOOTLIST = "bootlist";
        private const string LEGACY_BOOTLIST_OPTION = "legacy";
        private const string LEGACY = "Legacy";
        private const ushort LEGACY_BOOTLIST_TOKEN = 0x22E;
        /// <summary>
        /// Maximum ownership tag length that DoLengthValidation applies only when GetChassisType
        /// returns Laptop_Chassis_Type; other chassis are checked only against the config item's
        /// Min and Max.
        /// </summary>
        private const int OwnershipTag_Portable_Limit = 48;
        private const int Laptop_Chassis_Type = 9;

        /// <summary>
        /// Possible Values for keyboard backlight enable/active color attributes
        /// Possible Values for keyboard backlight custom attributes
        /// </summary>
        private enum keyboardcolors
        {
            /// <summary>
            /// The numeric values double as indexes into the seven-entry flag array in
            /// AreColorsDuplicateInKeyboardEnableColors, so they must stay 0 to 6 without gaps. The
            /// names also appear verbatim, via ToString, in the colour error messages.
            /// </summary>
            White = 0,
            Red = 1,
            Green = 2,
            Blue = 3,
            Custom1 = 4,
            Custom2 = 5,
            NoColor = 6,
        }

        /// <summary>
        /// Attribute types as used in BIOS.EXD
        /// </summary>
        private enum AttributeType
        {
            /// <summary>
            /// NewDrive casts these values to uint and passes them to GetAttributeDetails, so the
            /// numbers themselves are what the native call receives; no member has the value 2.
            /// </summary>
            Enumeration = 0,
            String = 1,
            Integer = 3
        }

        /// <summary>
        /// Writes only verbose output and sets the description; the same ProviderInfo is returned,
        /// so no provider-wide state is created at start-up.
        /// </summary>
        protected override ProviderInfo Start(ProviderInfo providerInfo)
        {
            WriteVerbose("Starting PS provider " + providerInfo.Name);
            providerInfo.Description = "This is Powershell provider for Torritix Smbios data.";

            string message = ".NET Version: " + Environment.Version.ToString();
            WriteVerbose(message);
            return providerInfo;
        }

        /// <summary>
        /// Nothing is released here; native resources are torn down per drive in RemoveDrive.
        /// </summary>
        protected override void Stop()
        {
            WriteVerbose("Stopping the PS provider " + this.ProviderInfo.Name);
        }

        /// <summary>
        /// Supplies the single default drive. PowerShell hands it to NewDrive, where the native
        /// interface is actually opened, so a failed initialization means the drive never appears.
        /// PathIsDrive, ChunkPath and RemoveDriveFromPath strip the root string given here from
        /// incoming paths.
        /// </summary>
        protected override Collection<PSDriveInfo> InitializeDefaultDrives()
        {
            WriteVerbose("Performing InitializeDefaultDrives operation on the '" + this.ProviderInfo.Name + "'provider.");
            Collection<PSDriveInfo> c = new Collection<PSDriveInfo>();
            PSDriveInfo drive = new PSDriveInfo("TorritixSmbios", this.ProviderInfo, @"TorritixSmbios:\", "Torritix SMBIOS drive", this.Credential);
            c.Add(drive);
            return c;
        }

        // Each attribute which is updated from quering the WMI into the BIOS.EXD has one Type field.
        // Each attribute has different amount of indexed elements inside the XML tag 'ConfigItem'
        // below two function returns the index if exists or -1 if doesnot exist
        private int GetItemOffset(ItemsChoiceType[] itemelementnames, ItemsChoiceType type)
        {
            // Linear scan over the element-name array of a config item. The returned position
            // indexes the parallel Items array of the same item. Example: for names {Name,
            // AliasName, DisplayName} and type DisplayName, i reaches 2 and 2 is returned; when no
            // element matches, the loop ends and -1 comes back.
            int i = -1;
            foreach (ItemsChoiceType t in itemelementnames)
            {
                i++;
                if (t == type)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same scan for ItemsChoiceType1, the element kinds of a ConfigItem; NewDrive uses this
        /// overload to find Name, AliasName, DisplayName, BiosMapping, Help and Dependencies.
        /// </summary>
        private int GetItemOffset(ItemsChoiceType1[] itemelementnames, ItemsChoiceType1 type)
        {
            int i = -1;
            foreach (ItemsChoiceType1 t in itemelementnames)
            {
                i++;
                if (t == type)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds the drive state in a fixed order. The native interface must be initialized before
        /// the XML buffer, token flags and asset-tag limit are read. The config tree must be
        /// rewritten before it is stored on the drive info, because every later command reads only
        /// the stored tree. Any failure before the rewrite returns null, and then no drive exists.
        /// </summary>
        protected override PSDriveInfo NewDrive(PSDriveInfo drive)
        {
            // Collects, across all forms and items, the names read through the PLDM interface. It
            // is never cleared, so the value copied to the drive info after each item reflects
            // every item seen so far.
            List<string> supported_attributes = new List<string>();
            this.WriteVerbose(string.Format("Performing operation New-PSDrive for the provider {0}.", drive.Provider.Name));

            // if it is our drive then return it
            if (drive is TorritixSmbiosDriveInfo)
            {
                // A drive that already has the provider's own type is passed back unchanged, so
                // its native interface is not initialized a second time.
                return drive;
            }

            // check for null drive object
            if (null == drive)
            {
                this.WriteCustomError(
                    new ArgumentNullException("drive"),
                    "NullDrive",
                    ErrorCategory.InvalidArgument);
                return null;
            }

            // ensure drive matches the drive name
            if ("TorritixSmbios" != drive.Name)
            {
                // Only the drive name used by InitializeDefaultDrives is accepted; a New-PSDrive
                // with any other name gets a non-terminating error and no drive.
                this.WriteCustomError(
                    new NotSupportedException("New drives are not supported."),
                    "NewDriveNotSupported",
                    ErrorCategory.InvalidOperation,
                    drive);
                return null;
            }

            // check for root
            if (string.IsNullOrEmpty(drive.Root))
            {
                this.WriteCustomError(
                    new ArgumentException("drive.Root"),
                    "NoRoot",
                    ErrorCategory.InvalidArgument,
                    drive);
                return null;
            }

            // Create our own driveinfo type
            TorritixSmbiosDriveInfo driveInfo = new TorritixSmbiosDriveInfo(drive);

            // initialize the BIOS interface
            ConfigData cfgdata;
            int token_initialize_response = 0;
            try
            {
                token_initialize_response = driveInfo.ManagedWrapper.Initialize();
            }
            catch (Exception)
            {
                // Any exception from Initialize becomes FUNC_NOT_SUPPORTED, so it follows the same
                // warning-and-error path as a failing status code instead of escaping New-PSDrive.
                token_initialize_response = BiosIntfStatus.FUNC_NOT_SUPPORTED;
            }

            // HasBIOSIntfReturnedError also stores the status text in errorMessage. That text is
            // written as a warning, followed by an OpenError record carrying the replacement
            // message, and null is returned.
            if (HasBIOSIntfReturnedError(token_initialize_response))
            {
                errorMessage = BiosIntfStatus.ToString(token_initialize_response);
                this.WriteWarning(errorMessage);
                string failureMessage = "PS drive " + drive.Name + " could not be created.";
                this.WriteCustomError(new InvalidOperationException(), "DefaultDriveInitFailed", ErrorCategory.OpenError, drive, failureMessage);
                return null;
            }

            string xmlcontents = string.Empty;
            // The wrapper's XML is deserialized into a ConfigData tree of forms and config items.
            // Each config item keeps its children as two parallel arrays, Items and
            // ItemsElementName, and every reader in this class walks them index by index.
            driveInfo.ManagedWrapper.GetXMLBuffer(out xmlcontents);
            cfgdata = ConfigDataXml.DeserializeFromString(xmlcontents);

            // Sets the ACRcvry tokens status and other flags
            driveInfo.Acrcvry_Wakeonac_Flag = driveInfo.ManagedWrapper.IsTokenSupported(ACRECOVERY_LAST);
            driveInfo.CpuCore_TokenSupported_Flag = driveInfo.ManagedWrapper.IsTokenSupported(CPUCORE_TOKEN);
            driveInfo.MultiCoreSupport_Cores1_Token_Flag = driveInfo.ManagedWrapper.IsTokenSupported(MULTICORESUPPORT_CORES1_TOKEN);
            // Upper bound on asset tag length; DoLengthValidation compares a new asset value's
            // length against it.
            driveInfo.AssetTag_MaxLength = driveInfo.ManagedWrapper.GetAssetMaxValue();

            bool ispldminterface = false;
            // Walks every form and config item. Forms without ConfigItem are left alone here and
            // only reported in the logging loop after the tree is stored.
            foreach (ConfigDataConfigDataEntryFormSetForm form in cfgdata.ConfigDataEntry.FormSet.Form)
            {
                if (form.ConfigItem != null)
                {
                    foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in form.ConfigItem)
                    {
                        // Despite its name, this holds the position of the Name element. Every
                        // config item must carry one, since -1 here would make the Items lookup
                        // below throw.
                        int length_of_configitem_subelements = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Name);
                        int offset_of_aliasname = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.AliasName);
                        string name_from_bios_exd = cfgitem.Items[length_of_configitem_subelements].ToString();
                        string alias_name_from_bios_exd = string.Empty;

                        // aliasname offset is in range only if it is presenet, none else returns -1 so checking ensure it
                        if (offset_of_aliasname != -1)
                        {
                            alias_name_from_bios_exd = cfgitem.Items[offset_of_aliasname].ToString();
                        }

                        // The capability is queried inside the item loop, once per config item,
                        // and it gates all rewriting of that item; when it is false, every item
                        // keeps its XML content.
                        driveInfo.ManagedWrapper.IsBIOSPlatformPLDMCapable(out ispldminterface);
                        if (ispldminterface)
                        {
                            // Those values which are to be dealth with PLDM interface have to be converted here from string to typed PS objects
                            if ((cfgitem.Type.ToUpper() == "ENUMERATION" && name_from_bios_exd != "TpmActivation") ||
                            (cfgitem.Type.ToUpper() == "INTEGER") ||
                            (cfgitem.Type.ToUpper() == "STRING" && name_from_bios_exd != "BootList" && name_from_bios_exd != "Asset"))
                            {
                                // The type goes to GetAttributeDetails as a number, so it is
                                // translated from the XML type text into AttributeType; anything
                                // that is neither INTEGER nor STRING stays Enumeration.
                                AttributeType attributeType = AttributeType.Enumeration;
                                if (cfgitem.Type.ToUpper() == "INTEGER")
                                {
                                    attributeType = AttributeType.Integer;
                                }
                                else if (cfgitem.Type.ToUpper() == "STRING")
                                {
                                    attributeType = AttributeType.String;
                                }

                                int indof_displayname = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.DisplayName);
                                int indof_biosmapping = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.BiosMapping);
                                int indof_help = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Help);
                                int indof_dependency = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Dependencies);
                                // Counts the non-value slots of the rewritten item: Name,
                                // DisplayName, BiosMapping and Help give 4, with one more each for
                                // Dependencies and AliasName. Example: an item with both an alias
                                // and dependencies gets 6 fixed slots.
                                int number_of_fixed_items = 4;

                                // We already have 4
                                if (indof_dependency != -1)
                                {
                                    number_of_fixed_items++;
                                }

                                if (offset_of_aliasname != -1)
                                {
                                    number_of_fixed_items++;
                                }

                                string CurrentDisplayValue;
                                string CurrentValue;
                                string NormalizedValue;

                                // ok now we can see the number of enumerated values we currently have and we would be likely removing those not supported by the bios
                                // for now creating the list from bios exd
                                List<string> PossibleValues = new List<string>();
                                List<string> Unsupported_possible_values = new List<string>();

                                // we create this in case it is enumeration
                                List<string> PossibleValues_from_bios_exd = new List<string>();

                                // For enumerations, the internal values from the XML are captured
                                // before the item is rewritten, so they can later be compared with
                                // the values the BIOS reports.
                                if (cfgitem.Type.ToUpper() == "ENUMERATION")
                                {
                                    this.GetPossibleInternalValues(cfgitem, PossibleValues_from_bios_exd);
                                }

                                bool isattribute_read_via_alias = false;

                                // A status of 0 means success; the out parameters carry the
                                // display value, current value, normalized value and the list of
                                // values the BIOS accepts for this attribute.
                                int status_of_pldm_interfa_call = driveInfo.ManagedWrapper.GetAttributeDetails(name_from_bios_exd, (uint)attributeType, out CurrentDisplayValue, out CurrentValue, out NormalizedValue, out PossibleValues);

                                // There is chance for the attributes with the alias factory.
                                // The above call might contain the actual name as well as the alias name and having both of them are MANDATORY.
                                // The value from the HII will be stored in one of them.
                                // So we have to ensure to make att coresponding lookup calls in case of alias.
                                // We will go for reporting that value which is non empty string
                                if (status_of_pldm_interfa_call != 0 && offset_of_aliasname != -1)
                                {
                                    // The flag records that the alias, not the name, answered. It
                                    // decides the order of the first two slots below and whether
                                    // the alias is also added to the PLDM name list.
                                    isattribute_read_via_alias = true;

                                    // As status_of_pldm_interfa_call has FAILED that means name is non existent and the corresponding data has been stored under alias name
                                    // so there has not been a case where NO VALUE is present.
                                    status_of_pldm_interfa_call = driveInfo.ManagedWrapper.GetAttributeDetails(alias_name_from_bios_exd, (uint)attributeType, out CurrentDisplayValue, out CurrentValue, out NormalizedValue, out PossibleValues);
                                }

                                // The item is rewritten only when a lookup succeeded and returned
                                // a list; otherwise it keeps its XML content and is not recorded
                                // as a PLDM attribute.
                                if (status_of_pldm_interfa_call == 0 && PossibleValues != null)
                                {
                                    // Total slots are the fixed slots, one per BIOS possible
                                    // value, and one for the unsupported list. Example: 4 fixed
                                    // slots and 3 values give 8 slots: Name, DisplayName,
                                    // BiosMapping, Help, three ValueStruct entries and the list.
                                    int numberoffixeditems = number_of_fixed_items + PossibleValues.Count() + 1;
                                    object[] newarray = new object[numberoffixeditems];
                                    int incrementor = 0;

                                    // As of now name and aliasname shall be the first 2 attributes
                                    if (isattribute_read_via_alias == true)
                                    {
                                        newarray[incrementor++] = cfgitem.Items[offset_of_aliasname];
                                        newarray[incrementor++] = cfgitem.Items[length_of_configitem_subelements];
                                    }
                                    else
                                    {
                                        newarray[incrementor++] = cfgitem.Items[length_of_configitem_subelements];
                                        if (offset_of_aliasname != -1)
                                        {
                                            newarray[incrementor++] = cfgitem.Items[offset_of_aliasname];
                                        }
                                    }

                                    // modifiy the CurrentDisplayValue here in configitem array
                                    ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName CurrentDisplayValue_xml = new ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName();
                                    CurrentDisplayValue_xml.Lang = "en-US";
                                    CurrentDisplayValue_xml.Value = CurrentDisplayValue;
                                    newarray[incrementor++] = CurrentDisplayValue_xml;

                                    // after that we have namedevalue pair of supported values
                                    newarray[incrementor++] = cfgitem.Items[indof_biosmapping];
                                    newarray[incrementor++] = cfgitem.Items[indof_help];
                                    if (indof_dependency != -1)
                                    {
                                        newarray[incrementor++] = cfgitem.Items[indof_dependency];
                                    }

                                    // The element-name array is built in the same order as the
                                    // value array, so Items[i] and ItemsElementName[i] stay paired
                                    // for every later reader.
                                    incrementor = 0;
                                    ItemsChoiceType1[] newitemselements = new ItemsChoiceType1[numberoffixeditems];
                                    newitemselements[incrementor++] = ItemsChoiceType1.Name;
                                    if (offset_of_aliasname != -1)
                                    {
                                        newitemselements[incrementor++] = ItemsChoiceType1.AliasName;
                                    }

                                    newitemselements[incrementor++] = ItemsChoiceType1.DisplayName;
                                    newitemselements[incrementor++] = ItemsChoiceType1.BiosMapping;
                                    newitemselements[incrementor++] = ItemsChoiceType1.Help;
                                    if (indof_dependency != -1)
                                    {
                                        newitemselements[incrementor++] = ItemsChoiceType1.Dependencies;
                                    }

                                    // Runs once per BIOS possible value: from the first value slot
                                    // up to, but not including, the last slot reserved for the
                                    // unsupported list.
                                    for (int i = number_of_fixed_items; i < numberoffixeditems - 1; i++)
                                    {
                                        newitemselements[incrementor++] = ItemsChoiceType1.ValueStruct;
                                    }

                                    // The final slot is labelled UnsupportedPossibleValue and
                                    // receives the List<string> stored into it below.
                                    newitemselements[incrementor++] = ItemsChoiceType1.UnsupportedPossibleValue;

                                    // value_possible_values is more flexible as compared to unsupported and supported possible values
                                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct[] array_of_pv;
                                    array_of_pv = new ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct[PossibleValues.Count()];
                                    // index_of_pv_in_ConfigItem starts at the first value slot, so
                                    // index minus number_of_fixed_items equals i. Each ValueStruct
                                    // therefore uses the same BIOS string as both its Value and
                                    // its DisplayValue.
                                    int index_of_pv_in_ConfigItem = number_of_fixed_items;
                                    ItemsChoiceType[] subelements_of_ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct = { ItemsChoiceType.Value, ItemsChoiceType.DisplayValue };

                                    for (int i = 0; i < PossibleValues.Count; i++)
                                    {
                                        object[] tempobjectarray = new object[2];
                                        tempobjectarray[0] = PossibleValues[index_of_pv_in_ConfigItem - number_of_fixed_items];
                                        ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue tempdisplayvalue = new ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue();
                                        tempdisplayvalue.Lang = "en-US";
                                        tempdisplayvalue.Value = PossibleValues[index_of_pv_in_ConfigItem - number_of_fixed_items];
                                        tempobjectarray[1] = tempdisplayvalue;
                                        array_of_pv[i] = new ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct();
                                        array_of_pv[i].Items = tempobjectarray;
                                        array_of_pv[i].ItemsElementName = subelements_of_ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct;
                                        newarray[index_of_pv_in_ConfigItem++] = array_of_pv[i];
                                    }

                                    // Unsupported values are the XML internal values that the BIOS
                                    // did not report, compared case-sensitively. Example: XML
                                    // {Enabled, Disabled, Auto} and BIOS {Enabled, Disabled} give
                                    // [Auto]. For integers and strings the list stays empty.
                                    if (cfgitem.Type.ToUpper() == "ENUMERATION")
                                    {
                                        foreach (string possible_value_to_set in PossibleValues_from_bios_exd)
                                        {
                                            if (!PossibleValues.Contains(possible_value_to_set))
                                            {
                                                Unsupported_possible_values.Add(possible_value_to_set);
                                            }
                                        }
                                    }

                                    newarray[index_of_pv_in_ConfigItem++] = Unsupported_possible_values;

                                    // at last we need to modify these values to track them and call there update when user executes GET command
                                    // we also modify our cfgdata with lesser values
                                    cfgitem.Items = newarray;
                                    cfgitem.ItemsElementName = newitemselements;

                                    // Both the name and, when it answered, the alias are recorded,
                                    // so SetItem and GetItem find the attribute in the PLDM list
                                    // by either spelling.
                                    supported_attributes.Add(name_from_bios_exd);
                                    if (isattribute_read_via_alias == true)
                                    {
                                        supported_attributes.Add(alias_name_from_bios_exd);
                                    }
                                }
                            }
                        }

                        // Null marks a drive on which no attribute was read through PLDM. Other
                        // members test for null to choose between "NA" and "Yes"/"No" in output
                        // and to pick their verbose messages.
                        if (supported_attributes.Count > 0)
                        {
                            driveInfo.AttributeUsingPLDM = supported_attributes;
                        }
                        else
                        {
                            driveInfo.AttributeUsingPLDM = null;
                        }
                    }
                }
            }

            // Stored only after all rewriting, so GetCategoryForm, GetMainCategoriesfromXML and
            // the other lookups see the live values of PLDM attributes.
            driveInfo.cfgdata = cfgdata;

            // This loop only logs categories that have no config items; it changes nothing on the
            // drive.
            foreach (ConfigDataConfigDataEntryFormSetForm frm in cfgdata.ConfigDataEntry.FormSet.Form)
            {
                if (frm.ConfigItem == null)
                {
                    string message1 = "Category '" + frm.DisplayTitle.Value + "' does not contain any supported attributes.";
                    this.WriteVerbose(message1);
                    continue;
                }
            }

            string message = string.Format("To get more help about the Torritix Command PowerShell provider, type Get-Help {0}.", this.ProviderInfo.ModuleName);
            this.WriteVerbose(message);
            return driveInfo;
        }

        /// <summary>
        /// Closes the native interface and releases the drive info's objects. The drive info is
        /// returned so PowerShell can finish removing it.
        /// </summary>
        protected override PSDriveInfo RemoveDrive(PSDriveInfo drive)
        {
            this.WriteVerbose("Removing PS drive " + drive.Name);

            if (null == drive)
            {
                this.WriteCustomError(
                    new ArgumentNullException("drive"),
                    "NullDrive",
                    ErrorCategory.InvalidArgument,
                    drive);

                return null;
            }

            // The drive is cast back to the provider's own type; the wrapper and release calls
            // below need a drive that NewDrive created.
            TorritixSmbiosDriveInfo driveInfo = drive as TorritixSmbiosDriveInfo;

            // Close the connection when the drive is removed from the current session.
            try
            {
                // destroy the 'global' in C and other objects
                driveInfo.ManagedWrapper.UnInitialize();
            }
            catch (Exception)
            {
                // Dont do anything, this is just to clear things
            }

            // Runs whether or not UnInitialize threw, since that exception is swallowed above.
            driveInfo.Release_TorritixSmbiosDriveInfo_Objects();
            return driveInfo;
        }

        protected override void RemoveItem(string path, bool recurse)
        {
            // Items are fixed by the BIOS, so removal, creation and renaming all throw
            // NotSupportedException, which PowerShell reports as an error of the command.
            WriteVerbose("Unsupported operation.\n");
            throw new NotSupportedException();
        }

        protected override void NewItem(string path, string type, object newItem)
        {
            throw new NotSupportedException();
        }

        protected override void RenameItem(string name, string newName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resolves the path to the drive, a category or an attribute and writes one formatted
        /// object, or several for processor and battery attributes; any other path shape ends in a
        /// terminating ArgumentException.
        /// </summary>
        protected override void GetItem(string path)
        {
            TorritixSmbiosDriveInfo dbiosDrive = this.PSDriveInfo as TorritixSmbiosDriveInfo;
            this.WriteVerbose("Performing operation Get-Item on target " + path);
            if (this.PathIsDrive(path))
            {
                // The drive root yields the drive info itself, marked as a container.
                this.WriteItemObject(this.PSDriveInfo, path, true);
                return;
            }

            string categorytitle;
            string attributename;
            if (this.PathIsCategory(path, out categorytitle))
            {
                // ConstructSmbiosCategory searches main categories first, then subcategories, by
                // display name, and returns the category with its help text.
                SmbiosCategory smbiosCategoryObject = this.ConstructSmbiosCategory(categorytitle);

                this.WriteItemObject(smbiosCategoryObject.Format(), path, true);
                return;
            }
            else if (this.PathIsAttribute(path, out categorytitle, out attributename))
            {
                // having a  look at the cfgitem is a must condition because we want to know the type of the attribute
                bool aliasNameFound = false;
                // GetAttributeConfigItem fills errorMessage when the category or attribute is
                // missing, and that text becomes the replacement message of the not-found error
                // below.
                ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem = this.GetAttributeConfigItem(categorytitle, attributename, out aliasNameFound);

                if (cfgitem == null)
                {
                    string recommendedAction = "Check the supported attributes using 'Dir TorritixSmbios:\\<Category>'.";
                    this.WriteCustomError(new ItemNotFoundException(), "TorritixSmbiosPathNotFound", ErrorCategory.ObjectNotFound, path, errorMessage, recommendedAction);
                    return;
                }

                // ConstructAttributeObject returns null when the platform is not UEFI capable for
                // BootSequence, when the attribute is hidden by token flags, or when a
                // ReadonlyIfNot dependency is not met. It has already written any warning or
                // verbose text, so nothing more is written.
                object attributeObject = this.ConstructAttributeObject(categorytitle, cfgitem);

                if (attributeObject == null)
                {
                    return;
                }

                // Password attributes are still written below; ConstructAttributeObject never
                // reads their current value, so the output carries an empty value.
                if (cfgitem.Type.Equals("Password", StringComparison.OrdinalIgnoreCase))
                {
                    this.WriteVerbose("Password can not be reported.");
                }

                if (cfgitem.Type.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                {
                    // Ordered lists are told apart by the lower-cased attribute name. Any ordered
                    // list that is not one of the three named kinds is cast to a boot sequence, so
                    // a new ordered-list attribute needs its own branch here, in GetChildItems and
                    // in ConstructAttributeObject.
                    if (attributename.ToLower() == "peakshiftdayconfiguration")
                    {
                        PeakShiftConfiguration smbiosAttributeObject = (PeakShiftConfiguration)attributeObject;
                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }
                    else if (attributename.ToLower() == "advancedbatterychargeconfiguration")
                    {
                        AdvancedBatteryConfiguration smbiosAttributeObject = (AdvancedBatteryConfiguration)attributeObject;
                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }
                    else if (attributename.ToLower() == "hddinfo")
                    {
                        HDDsInfo smbiosAttributeObject = (HDDsInfo)attributeObject;
                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }
                    else
                    {
                        this.WriteVerbose("Boot order is sequenced as per the device number of each boot device in the bootsequence.");
                        BootDeviceSequence smbiosAttributeObject = (BootDeviceSequence)attributeObject;
                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }
                }
                else
                {
                    SmbiosAttribute smbiosAttributeObject = (SmbiosAttribute)attributeObject;

                    // The express service code is not read from the BIOS. It is the service tag
                    // read as a base-36 number and printed in decimal; for example, a tag "1Z"
                    // gives 1*36 + 35 = 71.
                    if (smbiosAttributeObject.Attribute.ToLower() == EXPRESSSERVICECODE)
                    {
                        string svc_tag_string = string.Empty;
                        dbiosDrive.ManagedWrapper.GetCurrentValue(SYSTEMINFORMATION, SVCTAG, out svc_tag_string);
                        smbiosAttributeObject.CurrentValue = NumberToDecimalBase(svc_tag_string, 36);
                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }

                    if (smbiosAttributeObject.Attribute.ToLower() == "memoryavailable")
                    {
                        // "Unknown" stays when WMI returns no operating-system instance.
                        smbiosAttributeObject.CurrentValue = "Unknown";

                        using ManagementObjectSearcher mgmtObjs = new ManagementObjectSearcher("SELECT FreePhysicalMemory FROM Win32_OperatingSystem");
                        using ManagementObjectCollection freeMemoryResults = mgmtObjs.Get();
                        if ((mgmtObjs != null) && (freeMemoryResults.Count != 0))
                        {
                            using ManagementObject managementObject = freeMemoryResults.Cast<ManagementObject>().ToList().FirstOrDefault();
                            // FreePhysicalMemory is reported in kilobytes, so dividing by
                            // 1024*1024 gives gigabytes with one decimal; for example, 8388608
                            // becomes "8.0 GB". The decimal separator follows the current culture.
                            double memoryvalue = Convert.ToInt64(managementObject["FreePhysicalMemory"].ToString(), 10);

                            smbiosAttributeObject.CurrentValue = string.Format("{0:F1}", memoryvalue / (1024 * 1024));
                            smbiosAttributeObject.CurrentValue += " GB";
                        }

                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }

                    // Processor attributes are answered from the wrapper's per-processor
                    // dictionaries, not from the config tree; the key must equal the attribute
                    // name, ignoring case.
                    if (categorytitle.ToLower() == "processorinformation")
                    {
                        uint processor_count = 0;
                        dbiosDrive.ManagedWrapper.GetProcessorCount(ref processor_count);

                        // Every processor is queried in turn, and one object is written for each
                        // processor whose dictionary has the requested key, so a two-processor
                        // system can yield two results for one path.
                        for (int pocessorid = 0; pocessorid < processor_count; pocessorid++)
                        {
                            List<KeyValuePair<string, string>> processorDictionary = new List<KeyValuePair<string, string>>();
                            dbiosDrive.ManagedWrapper.GetProcessorValues(pocessorid, processorDictionary);

                            foreach (KeyValuePair<string, string> pair in processorDictionary)
                            {
                                if (pair.Key.ToLower() == smbiosAttributeObject.Attribute.ToLower())
                                {
                                    // Data coming for the 'processorid' is a long number which have to be converted into hexadecimal repesentation
                                    if (smbiosAttributeObject.Attribute.ToLower() == "processorid")
                                    {
                                        ulong processorid_local = 0;
                                        // Parsing as ulong and formatting with "X" gives
                                        // upper-case hexadecimal without a prefix, so "255"
                                        // becomes "FF"; text that does not parse is shown
                                        // unchanged.
                                        bool istranslated = ulong.TryParse(pair.Value, out processorid_local);
                                        if (istranslated)
                                        {
                                            smbiosAttributeObject.CurrentValue = processorid_local.ToString("X");
                                        }
                                        else
                                        {
                                            smbiosAttributeObject.CurrentValue = pair.Value;
                                        }
                                    }
                                    else
                                    {
                                        smbiosAttributeObject.CurrentValue = pair.Value;
                                    }

                                    this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                                }
                            }
                        }

                        return;
                    }

                    if (categorytitle.ToLower() == "batteryinformation")
                    {
                        uint win32batterycount = 0;
                        uint actualbatterycount = 0;
                        // The wrapper's battery count and the number of Win32_Battery instances
                        // are both gathered; the warning depends only on the WMI count.
                        dbiosDrive.ManagedWrapper.GetBatteryCount(ref actualbatterycount);

                        using ManagementClass mc = new ManagementClass("Win32_Battery");
                        using ManagementObjectCollection batteryInstances = mc.GetInstances();
                        // The WMI instances are only counted and disposed; none of their
                        // properties are read.
                        foreach (ManagementObject mo in batteryInstances)
                        {
                            win32batterycount++;
                            mo.Dispose();
                        }

                        if (win32batterycount == 0)
                        {
                            this.WriteWarning("This machine has no supported battery(ies)");
                        }

                        // Battery indexes start at 1 and run to the larger of the two counts, so a
                        // battery known to only one source is still queried. Example: WMI reports
                        // 1 and the wrapper 2, so indexes 1 and 2 are read.
                        for (int index = 1; index <= ((win32batterycount > actualbatterycount) ? win32batterycount : actualbatterycount); index++)
                        {
                            List<KeyValuePair<string, string>> batteryInfoDictionary = new List<KeyValuePair<string, string>>();
                            dbiosDrive.ManagedWrapper.GetBatteryInformation(index, batteryInfoDictionary);

                            // Reporting those keys which are supported
                            foreach (KeyValuePair<string, string> pair in batteryInfoDictionary)
                            {
                                // Empty values are skipped, so a key that the BIOS left blank for
                                // one battery produces no output for that index.
                                if (pair.Key.ToLower() == smbiosAttributeObject.Attribute.ToLower() && !string.IsNullOrEmpty(pair.Value))
                                {
                                    smbiosAttributeObject.CurrentValue = pair.Value;
                                    this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                                }
                            }
                        }

                        return;
                    }

                    if ((smbiosAttributeObject.Attribute.ToLower() == "ownershipdate") || (smbiosAttributeObject.Attribute.ToLower() == "manufacturedate"))
                    {
                        // An eight-digit year-month-day value is rewritten as month/day/year using
                        // the invariant culture; any other non-empty text makes ParseExact throw.
                        // An empty value skips this and reaches the generic output at the end.
                        if (smbiosAttributeObject.CurrentValue != string.Empty)
                        {
                            DateTime date = DateTime.ParseExact(smbiosAttributeObject.CurrentValue, "yyyyMMdd", CultureInfo.InvariantCulture);
                            smbiosAttributeObject.CurrentValue = date.ToString("MM/dd/yyyy");
                            this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                            return;
                        }
                    }

                    // SMBIOS returns '0mb' for empty ram slots
                    if ((smbiosAttributeObject.Attribute.ToLower() == "dimmasize")
                        || (smbiosAttributeObject.Attribute.ToLower() == "dimmbsize")
                        || (smbiosAttributeObject.Attribute.ToLower() == "dimmcsize")
                        || (smbiosAttributeObject.Attribute.ToLower() == "dimmdsize"))
                    {
                        // Only the exact text "0mb", in any case, is replaced; every other size
                        // passes through unchanged.
                        if (smbiosAttributeObject.CurrentValue.ToLower() == "0mb")
                        {
                            smbiosAttributeObject.CurrentValue = "Empty Slot";
                        }

                        this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                        return;
                    }

                    // This block only selects a verbose message naming the interface; it does not
                    // change how the value was read.
                    if (dbiosDrive.AttributeUsingPLDM != null)
                    {
                        if (dbiosDrive.AttributeUsingPLDM.FindIndex(x => x.Equals(smbiosAttributeObject.Attribute, StringComparison.OrdinalIgnoreCase)) != -1)
                        {
                            this.WriteVerbose("Attribute value being obtained Using PLDM Interface");
                        }
                        else
                        {
                            this.WriteVerbose("Attribute value being obtained Using Token Interface");
                        }
                    }

                    // bootlist has special case to manage
                    if (smbiosAttributeObject.Attribute.ToLower() == BOOTLIST)
                    {
                        // When the legacy boot list token is unsupported, the lower-case legacy
                        // option is removed from the possible values and "Legacy" is added to the
                        // unsupported ones. SetItem refuses the same value under the same
                        // condition.
                        if (!dbiosDrive.ManagedWrapper.IsTokenSupported(LEGACY_BOOTLIST_TOKEN))
                        {
                            for (int i = 0; i < smbiosAttributeObject.PossibleValues.Count; ++i)
                            {
                                if (smbiosAttributeObject.PossibleValues[i].ToLower() == LEGACY_BOOTLIST_OPTION)
                                {
                                    smbiosAttributeObject.PossibleValues.RemoveAt(i);
                                    smbiosAttributeObject.UnsupportedPossibleValues.Add(LEGACY);
                                }
                            }
                        }
                    }

                    this.WriteItemObject(smbiosAttributeObject.Format(), path, false);
                    return;
                }
            }

            // Paths with more than two segments, or no recognised shape, end here in a terminating
            // error.
            this.ThrowTerminatingInvalidPathException(path);
        }

        /// <summary>
        /// Builds a PSObject with one note property per hashtable entry. Keys are cast to string,
        /// so a non-string key throws, and a null table yields an object with no properties.
        /// </summary>
        public static PSObject newObjectFast(Hashtable noteproperties)
        {
            PSObject psObject = new PSObject();

            if (noteproperties != null)
            {
                foreach (DictionaryEntry noteproperty in noteproperties)
                {
                    psObject.Properties.Add(new PSNoteProperty((string)noteproperty.Key, noteproperty.Value));
                }
            }

            return psObject;
        }

        /// <summary>
        /// Picks the extra Set-Item parameters from a case-insensitive substring of the path; any
        /// path that names none of the three special attributes gets PasswordParameter. SetItem
        /// reads Password and PasswordSecure from whatever object is returned here, and the Process
        /// helpers cast it back to their own types.
        /// </summary>
        protected override object SetItemDynamicParameters(string path, object value)
        {
            if (path.ToLower().Contains("peakshiftdayconfiguration"))
            {
                return new PeakShiftParameters();
            }
            else if (path.ToLower().Contains("advancedbatterychargeconfiguration"))
            {
                return new AdvancedBatteryChargeParameters();
            }
            else if (path.ToLower().Contains("hddpassword"))
            {
                return new HDDPasswordParameters();
            }
            else
            {
                return new PasswordParameter();
            }
        }

        /// <summary>
        /// Validates whether the string in the arguments contains the valid week day
        /// </summary>
        /// <param name="valueToSet">valueToSet.</param>
        /// <returns> true if it is a week day, else false.</returns>
        private bool CheckIfCorrectWeekDay(string valueToSet)
        {
            // Accepts the seven English day names in any letter case and nothing else;
            // abbreviations and surrounding spaces are rejected.
            if (valueToSet.ToLower() != "sunday" && valueToSet.ToLower() != "monday"
                && valueToSet.ToLower() != "tuesday" && valueToSet.ToLower() != "wednesday" && valueToSet.ToLower() != "thursday"
                && valueToSet.ToLower() != "friday" && valueToSet.ToLower() != "saturday")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks for the given day that peak shift start time &lt;= end time &lt;= charge start time.
        /// Times not given on the command line are taken from the current BIOS values.
        /// </summary>
        /// <param name="categoryname">Name of the category.</param>
        /// <param name="displayname"> Display name of the attribute.</param>
        /// <param name="valueToSet">  Day of the week.</param>
        /// <param name="dynamicParamStartTime">Peak shift start time</param>
        /// <param name="dynamicParamEndTime">Peak shift end time</param>
        /// <param name="dynamicParamChargeStartTime">Peak shift charge start time</param>
        /// <returns>true if the times are in order.</returns>
        private bool PeakShiftTimeCompare(string categoryname, string displayname, string valueToSet, string dynamicParamStartTime, string dynamicParamEndTime, string dynamicParamChargeStartTime)
        {
            // GetNameValues fills setparams with the current BIOS schedule as four pairs per day
            // for seven days; this check reads both the day names and the fallback times from it.
            List<KeyValuePair<string, string>> setparams = new List<KeyValuePair<string, string>>();
            (this.PSDriveInfo as TorritixSmbiosDriveInfo).ManagedWrapper.GetNameValues(categoryname, displayname, setparams);

            // Find which day is it
            int i = 0;
            // Day names sit at entries 0, 4, 8 and so on up to 24, and the loop stops with i on
            // the matching day. Example: a match on the third day block leaves i = 8, with that
            // day's start, end and charge start at 9, 10 and 11.
            for (i = 0; i < 28; i += 4)
            {
                if (setparams[i].Value.ToLower() == valueToSet.ToLower())
                {
                    break;
                }
            }

            // make day as per our need
            bool valif = false;
            // An empty command-line time falls back to the BIOS value for that day.
            // Convert.ToDateTime turns "HH:mm" text into that time on the current date, so only
            // the time of day affects the comparisons.
            DateTime startTime = dynamicParamStartTime == string.Empty ? Convert.ToDateTime(setparams[i + 1].Value.ToString()) : Convert.ToDateTime(dynamicParamStartTime);
            DateTime endTime = dynamicParamEndTime == string.Empty ? Convert.ToDateTime(setparams[i + 2].Value.ToString()) : Convert.ToDateTime(dynamicParamEndTime);
            DateTime chargeStartTime = dynamicParamChargeStartTime == string.Empty ? Convert.ToDateTime(setparams[i + 3].Value.ToString()) : Convert.ToDateTime(dynamicParamChargeStartTime);

            // Requires start <= end <= charge start. Example: 08:00, 12:00, 15:00 passes; 13:00,
            // 12:00, 15:00 fails the first test, and 08:00, 16:00, 15:00 fails the second.
            if (DateTime.Compare(startTime, endTime) == 0 || DateTime.Compare(startTime, endTime) < 0)
            {
                if (DateTime.Compare(endTime, chargeStartTime) == 0 || DateTime.Compare(endTime, chargeStartTime) < 0)
                {
                    valif = true;
                }
            }

            return valif;
        }

        /// <summary>
        /// When the HDD parameter set is present, this appends AdminPassword and
        /// ATAMaximumSecurityMode pairs after the Password pair already in setparams. A parameter
        /// not given is sent as an empty string. If the dynamic parameters are of another type,
        /// nothing is added.
        /// </summary>
        private void ProcessDynParamsforHDDPassword(List<KeyValuePair<string, string>> setparams)
        {
            HDDPasswordParameters dynamicParametersFromCmdLine = this.DynamicParameters as HDDPasswordParameters;

            string dynamicParamAdminPassword = string.Empty;
            string dynamicParamATAMaximumSecurityMode = string.Empty;

            if (dynamicParametersFromCmdLine != null)
            {
                if (dynamicParametersFromCmdLine.AdminPassword != null)
                {
                    dynamicParamAdminPassword = dynamicParametersFromCmdLine.AdminPassword.ToString();
                }

                if (dynamicParametersFromCmdLine.ATAMaximumSecurityMode != null)
                {
                    dynamicParamATAMaximumSecurityMode = dynamicParametersFromCmdLine.ATAMaximumSecurityMode.ToString();
                }

                KeyValuePair<string, string> DynamicParamAdminPasswordKVP = new KeyValuePair<string, string>("AdminPassword", dynamicParamAdminPassword);
                KeyValuePair<string, string> DynamicParamATAMaximumSecurityModeKVP = new KeyValuePair<string, string>("ATAMaximumSecurityMode", dynamicParamATAMaximumSecurityMode);

                setparams.Add(DynamicParamAdminPasswordKVP);
                setparams.Add(DynamicParamATAMaximumSecurityModeKVP);
            }
        }

        /// <summary>
        /// Adds StartTime, EndTime and ChargeStartTime pairs, in that order. An omitted time
        /// becomes an empty string, which ValidateHour and ValidateMin accept and
        /// PeakShiftTimeCompare replaces with the BIOS value.
        /// </summary>
        private void ProcessDynParamsforPeakShift(List<KeyValuePair<string, string>> setparams)
        {
            PeakShiftParameters dynamicParametersFromCmdLine = this.DynamicParameters as PeakShiftParameters;

            string dynamicParamStartTime = string.Empty;
            string dynamicParamEndTime = string.Empty;
            string dynamicParamChargeStartTime = string.Empty;

            if (dynamicParametersFromCmdLine != null)
            {
                if (dynamicParametersFromCmdLine.StartTime != null)
                {
                    dynamicParamStartTime = dynamicParametersFromCmdLine.StartTime.ToString();
                }

                if (dynamicParametersFromCmdLine.EndTime != null)
                {
                    dynamicParamEndTime = dynamicParametersFromCmdLine.EndTime.ToString();
                }

                if (dynamicParametersFromCmdLine.ChargeStartTime != null)
                {
                    dynamicParamChargeStartTime = dynamicParametersFromCmdLine.ChargeStartTime.ToString();
                }

                KeyValuePair<string, string> DynamicParamStartTimeKVP = new KeyValuePair<string, string>("StartTime", dynamicParamStartTime);
                KeyValuePair<string, string> DynamicParamEndTimeKVP = new KeyValuePair<string, string>("EndTime", dynamicParamEndTime);
                KeyValuePair<string, string> DynamicParamChargeStartTimeKVP = new KeyValuePair<string, string>("ChargeStartTime", dynamicParamChargeStartTime);

                setparams.Add(DynamicParamStartTimeKVP);
                setparams.Add(DynamicParamEndTimeKVP);
                setparams.Add(DynamicParamChargeStartTimeKVP);
            }
        }

        /// <summary>
        /// Adds BeginningOfDay and WorkPeriod pairs, empty when not given; SetItem then checks them
        /// with IsTimeFormatCorrectAdvBat before sending them with the day.
        /// </summary>
        private void ProcessDynParamsforAdvBattery(List<KeyValuePair<string, string>> setparams)
        {
            AdvancedBatteryChargeParameters dynamicParametersFromCmdLine = this.DynamicParameters as AdvancedBatteryChargeParameters;

            string dynamicParamBeginningOfDay = string.Empty;
            string dynamicParamWorkPeriod = string.Empty;

            if (dynamicParametersFromCmdLine != null)
            {
                if (dynamicParametersFromCmdLine.BeginningOfDay != null)
                {
                    dynamicParamBeginningOfDay = dynamicParametersFromCmdLine.BeginningOfDay.ToString();
                }

                if (dynamicParametersFromCmdLine.WorkPeriod != null)
                {
                    dynamicParamWorkPeriod = dynamicParametersFromCmdLine.WorkPeriod.ToString();
                }

                KeyValuePair<string, string> DynamicParamBeginningOfDayKVP = new KeyValuePair<string, string>("BeginningOfDay", dynamicParamBeginningOfDay);
                KeyValuePair<string, string> DynamicParamWorkPeriodKVP = new KeyValuePair<string, string>("WorkPeriod", dynamicParamWorkPeriod);

                setparams.Add(DynamicParamBeginningOfDayKVP);
                setparams.Add(DynamicParamWorkPeriodKVP);
            }
        }

        private bool IsMachineLaptop()
        {
            TorritixSmbiosDriveInfo driveInfoLocal = this.PSDriveInfo as TorritixSmbiosDriveInfo;
            int machineChassisType = 0;
            // The chassis type starts at 0 and is filled by the wrapper; any value other than
            // Laptop_Chassis_Type counts as not a laptop.
            driveInfoLocal.ManagedWrapper.GetChassisType(ref machineChassisType);

            if (machineChassisType == Laptop_Chassis_Type)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validates a new value for one attribute and writes it through the wrapper. The order is:
        /// reject drive and category paths; resolve the config item; check read-only and per-type
        /// rules; check the BIOS password state; dispatch by type to SetCurrentValue or
        /// SetBootOrder; translate response_code and cbRes1. Every rejection writes a
        /// non-terminating error and returns before anything reaches the BIOS.
        /// </summary>
        protected override void SetItem(string path, object values)
        {
            string attributeCategory;
            // These starting values survive when no setter call is made, for example for a type
            // none of the branches handles, and are then what the result checks at the end
            // examine.
            int response_code = -1;
            int cbRes1 = -3;

            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (values == null)
            {
                // A null value is a terminating argument error, raised before any path handling or
                // logging.
                throw new ArgumentNullException("value");
            }

            // Any path containing "password", in any case, has its value masked in the verbose
            // line, so passwords do not appear in verbose output.
            string loggedValue = path.ToLower().Contains("password") ? "********" : values.ToString();
            this.WriteVerbose(string.Format("Performing the operation Set-Item on target \"Name: {0} Value: {1}\".", path, loggedValue));

            if (this.PathIsDrive(path))
            {
                string customMessage = "Specify the category and attribute name in the path.";
                this.WriteVerbose(string.Format("Correct the specified path ’{0}’.", path));
                // A path naming only the drive cannot be set; the error asks for category and
                // attribute.
                this.WriteCustomError(new ArgumentException(), "InvalidPath", ErrorCategory.InvalidArgument, path, customMessage);
                return;
            }
            else if (this.PathIsCategory(path, out attributeCategory))
            {
                // Category validity only chooses between two messages; both cases end in the same
                // InvalidPath error.
                bool isCategoryValid = this.IsCategoryValid(attributeCategory, out string categorydisplayname);
                this.WriteVerbose(string.Format("Correct the specified path ’{0}’.", path));

                if (isCategoryValid == true)
                {
                    errorMessage = "Specify the attribute name in the path.";
                }
                else
                {
                    errorMessage = "Specify the attribute path in the format: 'TorritixSmbios:\\<Category>\\<Attribute>'.";
                }

                string recommendedAction = @"Specify the path in the format: 'TorritixSmbios:\<Category>\<Attribute>'.";
                this.WriteCustomError(new ArgumentException(), "InvalidPath", ErrorCategory.InvalidArgument, path, errorMessage, recommendedAction);
                return;
            }
            else if (this.PathIsAttribute(path, out attributeCategory, out string attributename))
            {
                bool isAliasNameFound = false;
                // The lookup runs before the PLDM logging, but its null result is only acted on
                // after it, where errorMessage from the lookup explains the miss.
                ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem = this.GetAttributeConfigItem(attributeCategory, attributename, out isAliasNameFound);

                if (driveInfo.AttributeUsingPLDM != null)
                {
                    // In case of attr with PLDM attribute name will be MODIFIED
                    if (driveInfo.AttributeUsingPLDM.FindIndex(x => x.Equals(attributename, StringComparison.OrdinalIgnoreCase)) != -1)
                    {
                        // The entry found case-insensitively replaces attributename, so the
                        // enumeration and integer setters receive the spelling stored in the PLDM
                        // list.
                        attributename = driveInfo.AttributeUsingPLDM[driveInfo.AttributeUsingPLDM.FindIndex(x => x.Equals(attributename, StringComparison.OrdinalIgnoreCase))];
                        this.WriteVerbose("Value being set using PLDM Interface");
                    }
                    else
                    {
                        this.WriteVerbose("Value being set using Token Interface");
                    }
                }

                if (cfgitem == null)
                {
                    string recommendedAction = "Check the supported attributes using 'Dir TorritixSmbios:\\<Category>'.";
                    this.WriteCustomError(new ItemNotFoundException(), "TorritixSmbiosPathNotFound", ErrorCategory.ObjectNotFound, path, errorMessage, recommendedAction);
                    return;
                }

                if (attributeCategory.Equals("BootSequence", StringComparison.OrdinalIgnoreCase))
                {
                    bool is_uefi_capable = true;
                    // Boot sequence changes are refused with only a warning on platforms that are
                    // not UEFI capable; is_uefi_capable starts true, so it blocks only when the
                    // wrapper reports false.
                    driveInfo.ManagedWrapper.IsPlatformUefiCapable(out is_uefi_capable);
                    if (!is_uefi_capable)
                    {
                        string customMessage = "This platform is not UEFI capable, hence UEFI boot lists are not supported.";
                        this.WriteWarning(customMessage);
                        return;
                    }
                }

                string type = cfgitem.Type;
                string valueToSet = values.ToString();
                bool found = false;

                // Attribute wraps the config item, and ExtractFields splits its parallel arrays
                // into name, display name, possible values, dependencies and the BIOS mapping used
                // for error reporting at the end.
                Attribute attr = new Attribute(cfgitem);
                attr.DriveInfo = driveInfo;
                attr.ExtractFields();
                string displayname = attr.DisplayName;
                string atttName = attr.Name;

                // variable aliasNameFound decides what that certain attribute supports one name or name alongside with alias name
                // If true - then we have to SET the attribute name to that attribute name which is returning succesfully.
                if (isAliasNameFound)
                {
                    attributename = attr.Name;
                }

                // Read-only attributes are refused before any value checks; the message uses the
                // config name.
                if (cfgitem.ReadOnly)
                {
                    errorMessage = "Modifying the read-only attribute: '" + atttName + @"' is not allowed.";
                    this.WriteCustomError(new ItemNotFoundException(), "SetItemForReadOnlyError", ErrorCategory.InvalidOperation, path, errorMessage);
                    return;
                }

                // we are checking if the valuetoset is valid or not as per the enumeration
                if (type == "Enumeration" || type == "String" && attributename.ToLower() == BOOTLIST)
                {
                    // An enumeration without possible values cannot be checked, so the set stops
                    // with a warning rather than an error.
                    if (attr.PossibleValuesInternal.Count == 0)
                    {
                        string customMessage = "Attribute " + atttName + " does not have any pre-defined possible values.";
                        this.WriteWarning(customMessage);
                        return;
                    }

                    // The input may be either an internal value or a display value, compared
                    // ignoring case; for PLDM-rewritten items both lists hold the same BIOS
                    // strings.
                    if (attr.PossibleValuesInternal.Contains(valueToSet, StringComparer.OrdinalIgnoreCase) || attr.PossibleValuesDisplay.Contains(valueToSet, StringComparer.OrdinalIgnoreCase))
                    {
                        found = true;
                    }

                    // Workaround to bypass possible value of Legacy in bootlist.
                    if (attributename.ToLower() == BOOTLIST && valueToSet.ToLower() == LEGACY_BOOTLIST_OPTION)
                    {
                        // Even when "legacy" is listed, it is refused when the legacy boot list
                        // token is unsupported; setting found to false leads to the invalid-value
                        // error further down.
                        if (!driveInfo.ManagedWrapper.IsTokenSupported(LEGACY_BOOTLIST_TOKEN))
                        {
                            found = false;
                        }
                    }

                    // user trying to set the read only values are not allowed
                    if (displayname.ToLower() == CHASSISINTRUSIONSTATUS)
                    {
                        // Each listed door state is refused, with or without the space, as a
                        // read-only value; other values go on to the normal possible-value check.
                        if (valueToSet.ToLower() == "door open" || valueToSet.ToLower() == "dooropen" || valueToSet.ToLower() == "door closed" || valueToSet.ToLower() == "doorclosed" || valueToSet.ToLower() == "tripped")
                        {
                            errorMessage = "Modifying the read-only value: '" + valueToSet + "' for attribute: '" + atttName + "' is not allowed.";
                            this.WriteCustomError(new ArgumentException(), "ReadOnlyValue", ErrorCategory.InvalidData, valueToSet, errorMessage);
                            return;
                        }
                    }

                    // user trying to set to locked or 'not allowed to change' values
                    if (
                        (displayname.ToLower() == SECUREBOOT && valueToSet.ToLower() == "disabled") ||
                        (displayname.ToLower() == BIOSDOWNGRADE && valueToSet.ToLower() == "enabled") ||
                        (displayname.ToLower() == MASTERPWDLOCKOUT && valueToSet.ToLower() == "disabled"))
                    {
                        // These three display-name and value pairs are refused even when the value
                        // is among the attribute's possible values.
                        errorMessage = "Possible value: '" + valueToSet + "' for attribute: '" + atttName + "' is not allowed to be configured using Torritix Command | PowerShell Provider.";
                        this.WriteCustomError(new ArgumentException(), "SetNotAllowed", ErrorCategory.InvalidData, valueToSet, errorMessage);
                        return;
                    }

                    if (displayname.ToLower() == ABSOLUTE)
                    {
                        string currentvalue = string.Empty;
                        // The current value is fetched by the lower-cased display name; once it
                        // reads PermanentlyDisabled, any new value is refused.
                        driveInfo.ManagedWrapper.GetCurrentValue(attributeCategory, displayname.ToLower(), out currentvalue);

                        if (currentvalue.ToLower() == PERMANENTLYDISABLED.ToLower())
                        {
                            errorMessage = atttName + "' cannot be modified when the current value is set to PermanentlyDisabled";
                            this.WriteCustomError(new ArgumentException(), "SetNotAllowed", ErrorCategory.InvalidData, valueToSet, errorMessage);
                            return;
                        }
                    }
                }

                if (type == "Integer")
                {
                    // The four keyboard backlight attributes take colour text rather than numbers,
                    // so they skip the range check and are validated by
                    // ValidateKeyboardbacklightColorAttributes in the dispatch below.
                    if (displayname.ToLower() != KEYBOARDBACKLIGHTENABLEDCOLORS && displayname.ToLower() != KEYBOARDBACKLIGHTACTIVECOLOR &&
                        displayname.ToLower() != KEYBOARDBACKLIGHTCUSTOM1COLOR && displayname.ToLower() != KEYBOARDBACKLIGHTCUSTOM2COLOR)
                    {
                        ushort ivalue;
                        // Parsing as ushort means negative numbers and anything above 65535 count
                        // as not a number, not as out of range, which selects the NotValidNumber
                        // error id.
                        bool istranslated = ushort.TryParse(valueToSet, out ivalue);

                        // 1. Value is integer or not.
                        // 2. Value is in range or not.
                        if (!istranslated || ivalue < cfgitem.Min || ivalue > cfgitem.Max)
                        {
                            errorMessage = string.Format("Invalid possible value! Enter the integer ranging from ({0} to {1}).", cfgitem.Min, cfgitem.Max);
                            this.WriteCustomError(new ArgumentException(), (!istranslated) ? "NotValidNumber" : "NumberNotInRange", ErrorCategory.InvalidData, valueToSet, errorMessage);
                            return;
                        }

                        if (displayname.ToLower() == CUSTOMCHARGESTART || displayname.ToLower() == CUSTOMCHARGESTOP)
                        {
                            // Fetching the second attribute (Custom charge stop or custom charge start)
                            string datafromsecondattribute = string.Empty;
                            // The partner attribute's current value is fetched by a fixed name;
                            // text that does not parse leaves ivalue1 at 0.
                            driveInfo.ManagedWrapper.GetCurrentValue(attributeCategory, (displayname.ToLower() == CUSTOMCHARGESTART) ? "customchargestop" : "customchargestart", out datafromsecondattribute);
                            ushort ivalue1 = 0;
                            istranslated = ushort.TryParse(datafromsecondattribute, out ivalue1);

                            // Minimum difference in val of start and end should be 5
                            // Start value should be less then end till the maximum difference of 5
                            int diff = (displayname.ToLower() == CUSTOMCHARGESTART) ? (ivalue1 - ivalue) : (ivalue - ivalue1);
                            // Both ushort operands widen to int, so diff can be negative. Example:
                            // stop 90, setting start to 50 gives diff 40 and passes; start 88
                            // fails because the gap is 2; start 95 gives diff -5 and fails.
                            // Setting stop to 60 while start is 58 also fails on the gap.
                            if (Math.Abs(ivalue1 - ivalue) < 5 || Math.Sign(diff) == -1)
                            {
                                errorMessage = string.Format("Primary Battery Custom Charge Start percentage must be less than Primary Battery Custom Charge End percentage and the minimum difference between the two must be 5 percentage.");
                                this.WriteCustomError(new ArgumentException(), "InvalidPrimaryBatteryCustomChargeDifference", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }
                        }

                        if (displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART || displayname.ToLower() == SLICEBATTCUSTOMCHARGESTOP)
                        {
                            // Fetching the second attribute (Custom charge stop or custom charge start)
                            string datafromsecondattr = string.Empty;
                            // Same pairing rule as the primary battery: the partner slice value is
                            // read, and start must stay below stop by at least 5.
                            driveInfo.ManagedWrapper.GetCurrentValue(attributeCategory, (displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART) ? "slicebattcustomchargestop" : "slicebattcustomchargestart", out datafromsecondattr);
                            ushort ivalue1 = 0;
                            istranslated = ushort.TryParse(datafromsecondattr, out ivalue1);

                            // Minimum difference in val of start and end should be 5
                            // Start value should be less then end till the maximum difference of 5
                            int diff = (displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART) ? (ivalue1 - ivalue) : (ivalue - ivalue1);
                            if (Math.Abs(ivalue1 - ivalue) < 5 || Math.Sign(diff) == -1)
                            {
                                errorMessage = string.Format("Slice Battery Custom Charge Start percentage must be less than Slice Battery Custom Charge End percentage and the minimum difference between the two must be 5 percentage.");
                                this.WriteCustomError(new ArgumentException(), "InvalidSliceBatteryCustomChargeDifference", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }
                        }
                    }
                }

                // user has specified a invalid possible value
                if (!found &&
                    ((type == "Enumeration") || (type == "String" && displayname.Equals(BOOTLISTOPTION, StringComparison.OrdinalIgnoreCase))))
                {
                    string customdMessage = string.Format("Invalid possible value '{0}' for the attribute '{1}'.", valueToSet, atttName);
                    string recommendedAction = "Check the valid possible values using Dir command on this path.";
                    this.WriteCustomError(new ArgumentException(), "InvalidPossibleValue", ErrorCategory.InvalidData, valueToSet, customdMessage, recommendedAction);
                    return;
                }

                // An attempt to fetch the password
                PasswordParameter Dynamic_parameters = this.DynamicParameters as PasswordParameter;

                SecureString valueToSet_pwdsecure = Dynamic_parameters.PasswordSecure;
                string valueToSet_pwd = Dynamic_parameters.Password;

                // Supplying both forms of the password is refused before any password state is
                // queried.
                if ((valueToSet_pwdsecure != null) && (valueToSet_pwd != null))
                {
                    string recommendedAction = "Check -Password and -PasswordSecure parameters. Both should not be provided together.";
                    errorMessage = @"Only provide either plain-text or secure-text string, not both.";
                    this.WriteVerbose(recommendedAction);
                    this.WriteCustomError(new ArgumentException(), "PasswordProvidedIncorrectly", ErrorCategory.InvalidArgument, path, errorMessage);
                    return;
                }

                // If there is no dynamic parameters, assign empty string to avoid errors from high level API
                string temp_password_final = null;

                // for secure string path
                if (valueToSet_pwdsecure != null)
                {
                    // BIOSPwd.ToUnsecureString turns the secure input into the plain string that
                    // the wrapper call takes in extrparams.
                    temp_password_final = BIOSPwd.ToUnsecureString(valueToSet_pwdsecure);
                }
                else if (valueToSet_pwd != null)
                {
                    // normal password
                    temp_password_final = valueToSet_pwd;
                }

                // Deal with the password part
                temp_password_final = temp_password_final == null ? string.Empty : temp_password_final;
                List<KeyValuePair<string, string>> extrparams = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> oldpasspair = new KeyValuePair<string, string>("Password", temp_password_final);
                extrparams.Add(oldpasspair);

                // if password is emplty then error is to be shown accordingly
                uint pwdflag = 0;
                // The wrapper reports which BIOS passwords are set as a number, cast to PWDTYPE.
                // pwdtype only supplies the wording of later messages and stays empty for NONE or
                // a value with no case.
                driveInfo.ManagedWrapper.IsBIOSPasswordSet(out pwdflag);
                PWDTYPE pwdobject = (PWDTYPE)pwdflag;
                string pwdtype = string.Empty;
                switch (pwdobject)
                {
                    case PWDTYPE.ADMIN:
                        this.WriteVerbose("Password type 'Admin' (Setup) is set.");
                        pwdtype = "Admin";
                        break;
                    case PWDTYPE.USER:
                        this.WriteVerbose("Password type 'System' (User) is set.");
                        pwdtype = "System";
                        break;
                    case PWDTYPE.BOTH:
                        this.WriteVerbose("Password type 'Admin' and 'User' are set.");
                        pwdtype = "'Admin' and 'System'";
                        break;
                    case PWDTYPE.NONE:
                        // With no BIOS password set, a supplied password is only noted in verbose
                        // output and is still sent as the Password pair.
                        if (!string.IsNullOrEmpty(temp_password_final))
                        {
                            string recommendedAction = "No Password is set. Password Parameter will be ignored.";
                            this.WriteVerbose(recommendedAction);
                        }

                        break;
                    case PWDTYPE.HDD:
                        this.WriteVerbose("Password type 'HDD' (Hard disk drive) is set.");
                        pwdtype = "HDD";
                        break;
                    case PWDTYPE.HDDandADMIN:
                        this.WriteVerbose("Password type 'Admin' and 'HDD' are set.");
                        pwdtype = "'Admin' and 'HDD'";
                        break;
                    case PWDTYPE.HDDandUSER:
                        this.WriteVerbose("Password type 'User' and 'HDD' are set.");
                        pwdtype = "'System' and 'HDD'";
                        break;
                    case PWDTYPE.TRIPLE:
                        this.WriteVerbose("Password type 'Admin', 'User' and 'HDD' is set.");
                        pwdtype = "'Admin', 'System' and 'HDD'";
                        break;
                }

                // Given the above platform check,  HDD password is set on the HDD drive itself and hence should be allowed.  Admin password is checked through HDD at the bootup
                if (pwdobject == PWDTYPE.USER || pwdobject == PWDTYPE.HDD || pwdobject == PWDTYPE.HDDandUSER)
                {
                    // Compared case-sensitively with ADMINPASSWORD; in these states only setting
                    // the admin password itself is blocked.
                    if (displayname.Equals(ADMINPASSWORD))
                    {
                        errorMessage = "Admin password cannot be set because System password and/or HDD password is set.";
                        this.WriteCustomError(new PSSecurityException(), "FailedToSetAdminPassword", ErrorCategory.SecurityError, path, errorMessage);
                        return;
                    }
                }

                // Platform requiring sequential workflow mode
                if (string.IsNullOrEmpty(temp_password_final))
                {
                    // Without a password, HDD-only protection blocks just the HDD password
                    // attribute, while any other set password blocks every attribute. Example:
                    // with ADMIN set and no -Password, every Set-Item fails here; with only HDD
                    // set, an enumeration can still be changed.
                    if (pwdobject == PWDTYPE.HDD && displayname.ToLower().Equals(HDDPASSWORD))
                    {
                        errorMessage = string.Format("Password type {0} set presently. Provide password using –Password or –PasswordSecure parameter to validate.", pwdtype);
                        this.WriteCustomError(new PSSecurityException(), "PasswordSetButNotProvided", ErrorCategory.SecurityError, path, errorMessage);
                        return;
                    }
                    else if ((pwdobject != PWDTYPE.NONE) && (pwdobject != PWDTYPE.HDD))
                    {
                        errorMessage = string.Format("Password type {0} set presently. Provide password using –Password or –PasswordSecure parameter to validate.", pwdtype);
                        this.WriteCustomError(new PSSecurityException(), "PasswordSetButNotProvided", ErrorCategory.SecurityError, path, errorMessage);
                        return;
                    }
                }

                if (type.Equals("Password", StringComparison.OrdinalIgnoreCase))
                {
                    // Checks whther password is being attempted to be deleted - if yes then no new password has been provided)
                    bool isdeletioncase = false;
                    // A password attribute set to an empty value while some password exists counts
                    // as clearing it, and that skips the length check below.
                    if (pwdobject != PWDTYPE.NONE)
                    {
                        if (valueToSet.Length == 0)
                        {
                            isdeletioncase = true;
                            string message = "Password type'" + displayname + "' is being attempted to be cleared.";
                            this.WriteVerbose(message);
                        }
                        else
                        {
                            string message = "Password type'" + displayname + "' is being attempted to be changed.";
                        }
                    }

                    // IsNewPasswordinRange writes the reason into errorMessage, which becomes the
                    // error text; with no password set, an empty value is still length-checked.
                    if (isdeletioncase == false && !this.IsNewPasswordinRange(displayname, valueToSet))
                    {
                        this.WriteCustomError(new ArgumentOutOfRangeException(), "NewPasswordNotInRange", ErrorCategory.InvalidData, valueToSet, errorMessage);
                        return;
                    }

                    // HDD password is being attempted to be changed
                    if (displayname.ToLower() == HDDPASSWORD)
                    {
                        List<KeyValuePair<uint, string>> hddNameList = new List<KeyValuePair<uint, string>>();
                        // Changing the HDD password needs at least one drive handle; with none,
                        // the set ends with a warning.
                        driveInfo.ManagedWrapper.GetHDDHandles(hddNameList);
                        if (hddNameList.Count == 0)
                        {
                            this.WriteWarning("No HDD found. Exiting.");
                            return;
                        }

                        // The HDD parameters are appended only now, so the admin-password lookup
                        // below sees the value given with -AdminPassword.
                        this.ProcessDynParamsforHDDPassword(extrparams);

                        bool hasAdminLockedHDD = false;
                        driveInfo.ManagedWrapper.GetHasAdminLockedHDD(ref hasAdminLockedHDD);

                        // checking presence of Admin Password
                        if (hasAdminLockedHDD == true)
                        {
                            // When the disk allows only administrator changes, an empty
                            // AdminPassword pair stops the set with an error before the wrapper
                            // call.
                            if (extrparams.Find(x => x.Key.ToLower() == "adminpassword").Value == "")
                            {
                                errorMessage = string.Format("Changes to the password can be made only by an administrator.Please provide admin password with -AdminPassword switch");
                                this.WriteCustomError(new ArgumentException(), "AdminOnlyChangeHDD", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }
                        }
                    }

                    // Passwords are written under the display name, with the old password and any
                    // HDD pairs carried in extrparams.
                    driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, displayname, valueToSet, extrparams, ref response_code, ref cbRes1);
                }
                else
                {
                    if (type.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                    {
                        if (displayname.ToLower() == PEAKSHIFTDAYCONFIGURATION)
                        {
                            // The day of the week is the value; the three times travel as pairs in
                            // extrparams.
                            this.ProcessDynParamsforPeakShift(extrparams);

                            if (!this.CheckIfCorrectWeekDay(valueToSet))
                            {
                                errorMessage = string.Format("Invalid possible value: '{0}'. Enter valid day of the week. ", valueToSet);
                                this.WriteCustomError(new ArgumentException(), "InvalidDayOfWeek", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }

                            // Format is checked before order, so PeakShiftTimeCompare only parses
                            // times that passed ValidateHour and ValidateMin; the values are taken
                            // from extrparams by lower-cased key.
                            if (!this.IsTimeFormatCorrectPeakShift(extrparams.Find(x => x.Key.ToLower() == "starttime").Value, extrparams.Find(x => x.Key.ToLower() == "endtime").Value, extrparams.Find(x => x.Key.ToLower() == "chargestarttime").Value))
                            {
                                errorMessage = string.Format("Invalid time format! The value of hour must be in the range 0–23 and minute must be 0,15, 30, or 45. To set 12 a.m., provide the hour value as 00.");
                                this.WriteCustomError(new ArgumentException(), "InvalidTimeFormat", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }

                            if (!this.PeakShiftTimeCompare(attributeCategory, displayname, valueToSet, extrparams.Find(x => x.Key.ToLower() == "starttime").Value, extrparams.Find(x => x.Key.ToLower() == "endtime").Value, extrparams.Find(x => x.Key.ToLower() == "chargestarttime").Value))
                            {
                                errorMessage = string.Format("Peak Shift Start time <= Peak Shift End time <= Peak Shift Charge start time.");
                                this.WriteCustomError(new ArgumentException(), "InvalidPeakShiftTimes", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }

                            driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, displayname, valueToSet, extrparams, ref response_code, ref cbRes1);
                        }
                        else if (displayname.ToLower() == ADVANCEDBATTERYCHARGECONFIGURATION)
                        {
                            // Same sequence as peak shift, but there is no ordering rule between
                            // the two times.
                            this.ProcessDynParamsforAdvBattery(extrparams);

                            if (!this.CheckIfCorrectWeekDay(valueToSet))
                            {
                                errorMessage = string.Format("Invalid possible value: '{0}'. Enter valid day of the week. ", valueToSet);
                                this.WriteCustomError(new ArgumentException(), "InvalidDayOfWeek", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }

                            if (!this.IsTimeFormatCorrectAdvBat(extrparams.Find(x => x.Key.ToLower() == "beginningofday").Value, extrparams.Find(x => x.Key.ToLower() == "workperiod").Value))
                            {
                                errorMessage = string.Format("Invalid time format! The value of hour must be in the range 0–23 and minute must be 0,15, 30, or 45. To set 12 a.m., provide the hour value as 00.");
                                this.WriteCustomError(new ArgumentException(), "InvalidTimeFormat", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                return;
                            }

                            driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, displayname, valueToSet, extrparams, ref response_code, ref cbRes1);
                        }
                        else
                        {
                            // The input is a comma-separated list of device numbers or short
                            // forms. Each entry resolves to an index, entries not present on the
                            // system are dropped with a warning, and a repeated index stops the
                            // set. Example: "2,2" fails as a duplicate, while "2,x", where x maps
                            // to 0xFFFF, sends just [2].
                            string[] boot_sequence_devices = valueToSet.Split(',');
                            ushort indexvalue = 0;
                            ushort idx_not_present = 0xFFFF;
                            List<ushort> Duplicate_bootorder_element_checkpoint = new List<ushort>();
                            foreach (string item in boot_sequence_devices)
                            {
                                errorMessage = string.Empty;
                                if (!ushort.TryParse(item, out indexvalue))
                                {
                                    // The user has specified a string name instead of the index, so a mapping is required
                                    if (!driveInfo.ManagedWrapper.IsValidShortForm(item.ToLower()))
                                    {
                                        errorMessage = "Typo found in the input list.";
                                        this.WriteCustomError(new ArgumentException(), "InCorrectBootOrder", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                        return;
                                    }

                                    indexvalue = driveInfo.ManagedWrapper.MapBootItemToIndex(item.ToLower());

                                    if (indexvalue == idx_not_present)
                                    {
                                        string customMessage = item + " boot device is not present in this system.";
                                        this.WriteWarning(customMessage);
                                    }
                                }

                                // else it's a valid index
                                if (indexvalue != idx_not_present)
                                {
                                    // Duplicates are detected on resolved indexes, so a number and
                                    // a short form naming the same device also count as a repeat.
                                    if (Duplicate_bootorder_element_checkpoint.Contains(indexvalue))
                                    {
                                        errorMessage = "Duplicate entry found in the boot order input.";
                                        this.WriteCustomError(new ArgumentException(), "InCorrectBootOrder", ErrorCategory.InvalidData, valueToSet, errorMessage);
                                        return;
                                    }
                                    else
                                    {
                                        Duplicate_bootorder_element_checkpoint.Add(indexvalue);
                                    }
                                }
                            }

                            // Indexes are sent in the order the user typed them.
                            driveInfo.ManagedWrapper.SetBootOrder(attributeCategory, displayname, Duplicate_bootorder_element_checkpoint, extrparams, ref response_code, ref cbRes1);
                        }
                    }
                    else if (type.Equals("String", StringComparison.OrdinalIgnoreCase))
                    {
                        // DoLengthValidation fills errorMessage with the reason when it returns
                        // false.
                        if (!this.DoLengthValidation(displayname, valueToSet, cfgitem.Min, cfgitem.Max, driveInfo))
                        {
                            this.WriteCustomError(new ArgumentException(), "StringLengthNotInRange", ErrorCategory.InvalidData, valueToSet, errorMessage);
                            return;
                        }

                        // String values are written under attr.Name, which for an alias-read item
                        // is the alias that NewDrive placed first.
                        driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, atttName, valueToSet, extrparams, ref response_code, ref cbRes1);
                    }
                    else if (type.Equals("Enumeration", StringComparison.OrdinalIgnoreCase))
                    {
                        // Enumerations are written under attributename, which may have been
                        // replaced by the PLDM spelling or by attr.Name for an alias.
                        driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, attributename, valueToSet, extrparams, ref response_code, ref cbRes1);
                    }
                    else if (type.Equals("Integer", StringComparison.OrdinalIgnoreCase))
                    {
                        if (displayname.ToLower() == KEYBOARDBACKLIGHTENABLEDCOLORS || displayname.ToLower() == KEYBOARDBACKLIGHTACTIVECOLOR ||
                            displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM1COLOR || displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM2COLOR)
                        {
                            // The validator writes its own error record, so a false result only
                            // needs to return.
                            if (!this.ValidateKeyboardbacklightColorAttributes(displayname, valueToSet))
                            {
                                return;
                            }

                            driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, displayname, valueToSet, extrparams, ref response_code, ref cbRes1);
                        }
                        else
                        {
                            driveInfo.ManagedWrapper.SetCurrentValue(attributeCategory, attributename, valueToSet, extrparams, ref response_code, ref cbRes1);
                        }
                    }
                }

                // an error raised before the BIOS interface was reached (nothing was actually set)
                if (this.IsPreHapiError(cbRes1) == true)
                {
                    // errorMessage here comes from IsPreHapiError, translated through
                    // DSMBErrorCodes.
                    this.WriteCustomError(new InvalidOperationException(), "MetaDataError", ErrorCategory.InvalidData, path, errorMessage);
                    return;
                }

                if (this.HasBIOSIntfReturnedError(response_code))
                {
                    // The class and select numbers of the attribute's write call choose which set
                    // of response texts applies. HasBIOSIntfReturnedError has just put the status
                    // text in errorMessage, and only the HDD password handler replaces it before
                    // the error is written.
                    CallingInterfaceFunction ciCheck = attr.BiosMappingCI.ciWrite;
                    this.ProcessResponseNumbers(ciCheck.cbClass, ciCheck.cbSelect, cbRes1);
                    this.WriteCustomError(new InvalidOperationException(), "SMBIOSWriteFailed", ErrorCategory.WriteError, path, errorMessage);
                    return;
                }

                this.WriteVerbose("SUCCESS.");
                return;
            }

            // Paths with more than two segments reach here and end in a terminating error.
            this.WriteVerbose(string.Format("Invalid path '’{0}’.", path));
            this.ThrowTerminatingInvalidPathException(path);
        }

        /// <summary>
        /// Returns true for any display name containing "boot list option" without checking length.
        /// Asset and ownership tags first meet their extra limits, then every string must fit the
        /// config's Min and Max. Example: on a laptop, a 50-character ownership tag fails the 48
        /// limit even if Max is larger.
        /// </summary>
        private bool DoLengthValidation(string att_name, string valueToSet, int min, int max, TorritixSmbiosDriveInfo di)
        {
            bool ret = false;
            if (att_name.ToLower().Contains(BOOTLISTOPTION))
            {
                return true;
            }

            if (att_name.ToLower() == "asset" || att_name.ToLower() == "asset tag")
            {
                // An asset tag within the drive's limit still goes on to the Min and Max check
                // below.
                if ((ulong)valueToSet.Length > di.AssetTag_MaxLength)
                {
                    errorMessage = string.Format("Asset tag for system must contain maximum {0} characters.", di.AssetTag_MaxLength);
                    return ret;
                }
            }

            if ((att_name.ToLower() == "ownershiptag") || (att_name.ToLower() == "ownership tag"))
            {
                if (IsMachineLaptop())
                {
                    if (valueToSet.Length > OwnershipTag_Portable_Limit)
                    {
                        errorMessage = string.Format("Ownership tag for laptop must contain maximum 48 characters.");
                        return ret;
                    }
                }
            }

            // The final check counts characters against the item's bounds; for example, with Min 1
            // and Max 10 an empty string and an 11-character string both fail.
            if (valueToSet.Length < min || valueToSet.Length > max)
            {
                errorMessage = string.Format("Invalid possible value! Provide minimum {0}, and maximum {1} characters.", min, max);
                return ret;
            }

            return true;
        }

        // Validates whether the Keyboard backlight color attribute's values are valid or not
        private bool ValidateKeyboardbacklightColorAttributes(string displayname, string valueToSet)
        {
            string invalidcolor;

            // Enabled colours must pass three checks in order: every name is known, NoColor is not
            // mixed with others, and no colour repeats. Each failure writes its own error and
            // returns false.
            if (displayname.ToLower() == KEYBOARDBACKLIGHTENABLEDCOLORS)
            {
                if (IsKeyboardColorsNameValid(valueToSet, out invalidcolor) == false)
                {
                    errorMessage = string.Format(
                        "The color '{0}' is not supported. Supported Colors are \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\" and \"{7}\".",
                        invalidcolor,
                        keyboardcolors.White.ToString(),
                        keyboardcolors.Red.ToString(),
                        keyboardcolors.Green.ToString(),
                        keyboardcolors.Blue.ToString(),
                        keyboardcolors.Custom1.ToString(),
                        keyboardcolors.Custom2.ToString(),
                        keyboardcolors.NoColor.ToString());

                    this.WriteCustomError(new ArgumentException(), "UnsupportedColorName", ErrorCategory.InvalidData, valueToSet, errorMessage);

                    return false;
                }
                else if (IsKeyboardColorsCombinationValid(valueToSet) == true)
                {
                    errorMessage = string.Format("The value \"{0}\" cannot be combined with any other color.", keyboardcolors.NoColor.ToString());

                    this.WriteCustomError(new ArgumentException(), "InvalidCombinationOfNoColorAndSupportedColors", ErrorCategory.InvalidData, valueToSet, errorMessage);

                    return false;
                }
                else
                {
                    string duplicateColorName;
                    if (AreColorsDuplicateInKeyboardEnableColors(valueToSet, out duplicateColorName) == true)
                    {
                        errorMessage = string.Format(
                            "Duplicate color '{0}' entry found!", duplicateColorName);

                        this.WriteCustomError(new ArgumentException(), "DuplicateColorName", ErrorCategory.InvalidData, valueToSet, errorMessage);

                        return false;
                    }
                }
            }
            else if (displayname.ToLower() == KEYBOARDBACKLIGHTACTIVECOLOR)
            {
                // Only one active colour is allowed, and a trailing comma alone is not counted as
                // a second entry; NoColor is refused as an active colour even though it is a known
                // name.
                string[] valueSplitOnComma = valueToSet.Split(',');

                if (valueSplitOnComma.Length > 1 && valueSplitOnComma[1] != string.Empty)
                {
                    errorMessage = "Invalid possible value! Only one color can be set as an active color at a time.";

                    this.WriteCustomError(new ArgumentException(), "OnlyOneColorAllowedForActiveColor", ErrorCategory.InvalidData, valueToSet, errorMessage);

                    return false;
                }
                else if (IsKeyboardColorsNameValid(valueToSet, out invalidcolor) == false || valueToSet.ToLower() == "nocolor")
                {
                    errorMessage = string.Format(
                    "The color '{0}' is not supported. Supported Colors are \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\" and \"{6}\".",
                    invalidcolor,
                    keyboardcolors.White.ToString(),
                    keyboardcolors.Red.ToString(),
                    keyboardcolors.Green.ToString(),
                    keyboardcolors.Blue.ToString(),
                    keyboardcolors.Custom1.ToString(),
                    keyboardcolors.Custom2.ToString());

                    this.WriteCustomError(new ArgumentException(), "UnsupportedColorName", ErrorCategory.InvalidData, valueToSet, errorMessage);
                    return false;
                }
            }
            else if (displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM1COLOR || displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM2COLOR)
            {
                int rgbValue;
                // Custom colours must be three colon-separated integers from 0 to 255. Example:
                // "255:128:0" passes; "256:0:0" gets NumberNotInRangeOfRGB and "a:0:0" gets
                // NotValidNumberForRGB.
                string[] valueSplitOnColon = valueToSet.Split(':');

                if (valueSplitOnColon.Length != 3)
                {
                    errorMessage = "Invalid Possible Value! Provide the value in R:G:B format.";

                    this.WriteCustomError(new ArgumentException(), "InvalidRGBFormat", ErrorCategory.InvalidData, valueToSet, errorMessage);

                    return false;
                }
                else
                {
                    foreach (string color in valueSplitOnColon)
                    {
                        bool istranslated = false;

                        istranslated = int.TryParse(color, out rgbValue);

                        // 1. Value is integer or not.
                        // 2. Value is in range or not
                        if (!istranslated || rgbValue < 0 || rgbValue > 255)
                        {
                            errorMessage = "Invalid possible value! Provide the integers ranging from 0 to 255 for each of R, G and B components.";
                            this.WriteCustomError(new ArgumentException(), (!istranslated) ? "NotValidNumberForRGB" : "NumberNotInRangeOfRGB", ErrorCategory.InvalidData, valueToSet, errorMessage);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        // Check whether time given to peak shift is in the correct format or not
        private bool ValidateHour(string hr)
        {
            bool ret = true;
            try
            {
                // The hour is the text before the first colon and must be digits only, from 0 to
                // 23. Example: "07:30" passes, while "24:00" and "7h" fail. Without a colon the
                // Substring call throws, and the catch returns false.
                if (System.Text.RegularExpressions.Regex.IsMatch(hr.Substring(0, hr.IndexOf(":")), "^[0-9]+$"))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }

                if (ret)
                {
                    int value = 0;
                    int.TryParse(hr.Substring(0, hr.IndexOf(":")), out value);
                    if (value >= 0 && value <= 23)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            catch
            {
                ret = false;
            }

            // An empty string means the time was not given and passes, so the BIOS value can be
            // used later; the check runs last to override the exception result.
            if (hr == string.Empty)
            {
                ret = true;
            }

            return ret;
        }

        private bool ValidateMin(string min)
        {
            bool ret = true;
            try
            {
                // The minutes are the text after the first colon and must be 0, 15, 30 or 45.
                // Example: "07:15" passes and "07:20" fails; without a colon the whole text is
                // read as minutes.
                if (System.Text.RegularExpressions.Regex.IsMatch(min.Substring(min.IndexOf(":") + 1), "^[0-9]+$"))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }

                if (ret)
                {
                    int value = 0;
                    int.TryParse(min.Substring(min.IndexOf(":") + 1), out value);
                    if (value == 0 || value == 15 || value == 30 || value == 45)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            catch
            {
                ret = false;
            }

            if (min == string.Empty)
            {
                ret = true;
            }

            return ret;
        }

        private bool IsTimeFormatCorrectPeakShift(string startTime, string endTime, string chargeStartTime)
        {
            bool ret = true;
            // All six checks must pass; each time is validated for both its hour and its minute
            // part.
            if (this.ValidateHour(startTime) && this.ValidateMin(startTime) && this.ValidateHour(endTime) && this.ValidateMin(endTime) && this.ValidateHour(chargeStartTime) && this.ValidateMin(chargeStartTime))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        private bool IsTimeFormatCorrectAdvBat(string beginningOfDay, string workPeriod)
        {
            bool ret = true;
            // Both times must pass the hour and minute checks; empty values pass because both
            // validators accept them.
            if (this.ValidateHour(beginningOfDay) && this.ValidateMin(beginningOfDay) && this.ValidateHour(workPeriod) && this.ValidateMin(workPeriod))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        protected override bool ItemExists(string path)
        {
            // if it is drive then always true
            if (this.PathIsDrive(path))
            {
                return true;
            }

            // If the given path is a category then,it's  validity has to be checked
            string categorytitle;
            string attributename;
            if (this.PathIsCategory(path, out categorytitle))
            {
                string categorydisplayname;
                return this.IsCategoryValid(categorytitle, out categorydisplayname);
            }
            else if (this.PathIsAttribute(path, out categorytitle, out attributename))
            {
                string attributedisplayname;
                bool iscategoryvalid = this.IsCategoryValid(categorytitle, out attributedisplayname);
                if (!iscategoryvalid)
                {
                    return false;
                }

                // If the attribute is in BIOS.EXD,only path is valid is the conclusion
                return true;
            }

            this.WriteVerbose(string.Format("Path {0} does not exist.", path));
            return false;
        }

        protected override bool IsValidPath(string path)
        {
            // A null or empty path is marked invalid, and so is any path that splits into an empty
            // segment. Example: a valid category with a trailing separator is trimmed by
            // NormalizePath and passes, while an unknown one keeps the separator and fails.
            bool valid = true;
            if (string.IsNullOrEmpty(path))
            {
                valid = false;
            }

            // normalize slashes
            path = NormalizePath(path);

            // check for any invalid characters
            string[] invalidPathChunks = path.Split(pathSeparator.ToCharArray());
            foreach (string invalidPathChunk in invalidPathChunks)
            {
                if (invalidPathChunk.Length == 0)
                {
                    valid = false;
                }
            }

            return valid;
        }

        // Simple helper just to make code cleaner and readability enhancement
        private void FnHelperFetchDisplayName(ConfigDataConfigDataEntryFormSetForm form, ref string _displayname, string tokenName)
        {
            // Matches the item whose first element equals tokenName ignoring case, and takes the
            // first DisplayName of that item. _displayname is left unchanged when nothing matches,
            // so callers start it empty.
            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in form.ConfigItem)
            {
                if (cfgitem.Items[0].ToString().ToLower() == tokenName.ToLower())
                {
                    int displaynameIndex = 0;

                    foreach (ItemsChoiceType1 type in cfgitem.ItemsElementName)
                    {
                        if (type == ItemsChoiceType1.DisplayName)
                        {
                            _displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[displaynameIndex]).Value;
                            break;
                        }
                        else
                        {
                            displaynameIndex++;
                        }
                    }

                    if (!string.IsNullOrEmpty(_displayname))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the drive's categories, or the attributes of one category, writing each as a
        /// formatted object. Processor and battery categories are built from the wrapper's
        /// dictionaries rather than from the config items; all other categories go through
        /// ConstructAttributeObject.
        /// </summary>
        protected override void GetChildItems(string path, bool recurse)
        {
            this.WriteVerbose("Performing operation Get-ChildItems on target " + path);
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (driveInfo.AttributeUsingPLDM != null)
            {
                this.WriteVerbose("Platform is supporting PLDM Interface");
            }
            else
            {
                this.WriteVerbose("Platform is not supporting PLDM Interface");
            }

            if (this.PathIsDrive(path))
            {
                // Main categories are the items of the SysBiosSettingsForm form, and subcategories
                // are FormReference items of other forms; both are written as containers.
                ConfigDataConfigDataEntryFormSetFormConfigItem[] mainsubcategories = GetMainCategoriesfromXML();
                ConfigDataConfigDataEntryFormSetFormConfigItem[] subcategories = GetSubCategoriesfromXML();

                // For main categories
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem mcat in mainsubcategories)
                {
                    SmbiosCategory smbiosCategoryObject = this.ConstructSmbiosCategoryfromConfigItem(mcat);
                    this.WriteItemObject(smbiosCategoryObject.Format(), this.MakePath(path, smbiosCategoryObject.Category), true);
                }

                // For sub-categories
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem scat in subcategories)
                {
                    SmbiosCategory smbiosCategoryObject = this.ConstructSmbiosCategoryfromConfigItem(scat);
                    this.WriteItemObject(smbiosCategoryObject.Format(), this.MakePath(path, smbiosCategoryObject.Category), true);
                }

                return;
            }

            // else it must be a category, so let us see all the supported select methods
            string categorytitle = string.Empty;
            string attributename = string.Empty;
            if (this.PathIsCategory(path, out categorytitle))
            {
                foreach (ConfigDataConfigDataEntryFormSetForm formref in driveInfo.cfgdata.ConfigDataEntry.FormSet.Form)
                {
                    string formdisplaytitle_str = formref.DisplayTitle.Value;

                    // Categories are matched by form display title, ignoring case.
                    if (string.Equals(categorytitle, formdisplaytitle_str, StringComparison.OrdinalIgnoreCase))
                    {
                        if (formref.ConfigItem == null)
                        {
                            string customMessage = "Category: '" + formref.DisplayTitle.Value + "' does not contain any supported attributes.";
                            this.WriteWarning(customMessage);
                            continue;
                        }

                        if (categorytitle.ToLower() == "processorinformation")
                        {
                            uint processor_count = 0;
                            driveInfo.ManagedWrapper.GetProcessorCount(ref processor_count);

                            for (int pocessorid = 0; pocessorid < processor_count; pocessorid++)
                            {
                                List<KeyValuePair<string, string>> processorDictionary = new List<KeyValuePair<string, string>>();
                                driveInfo.ManagedWrapper.GetProcessorValues(pocessorid, processorDictionary);

                                foreach (KeyValuePair<string, string> pair in processorDictionary)
                                {
                                    string displayname = string.Empty;
                                    this.FnHelperFetchDisplayName(formref, ref displayname, pair.Key);

                                    // Processor values never go through PLDM, so the column reads
                                    // "No" on a drive with PLDM attributes and "NA" otherwise; the
                                    // display name comes from the config item whose first element
                                    // equals the dictionary key.
                                    SmbiosAttribute attrobject = new SmbiosAttribute("processorinformation", pair.Value, displayname, (driveInfo.AttributeUsingPLDM != null) ? "No" : "NA", new List<string>(), new List<string>(), string.Empty);

                                    attrobject.Attribute = pair.Key;

                                    // Data coming for the 'processorid' is a long number which have to be converted into hexadecimal repesentation
                                    if (attrobject.Attribute.ToLower() == "processorid")
                                    {
                                        ulong processorid_local = 0;
                                        bool istranslated = ulong.TryParse(pair.Value, out processorid_local);
                                        if (istranslated)
                                        {
                                            attrobject.CurrentValue = processorid_local.ToString("X");
                                        }
                                        else
                                        {
                                            attrobject.CurrentValue = pair.Value;
                                        }
                                    }
                                    else
                                    {
                                        attrobject.CurrentValue = pair.Value;
                                    }

                                    this.WriteItemObject(attrobject.Format(), this.MakePath(path, attrobject.Attribute), false);
                                }
                            }
                        }
                        else if (categorytitle.ToLower() == "batteryinformation")
                        {
                            uint win32batterycount = 0;
                            uint actualbatterycount = 0;
                            driveInfo.ManagedWrapper.GetBatteryCount(ref actualbatterycount);

                            using ManagementClass mc = new ManagementClass("Win32_Battery");
                            using ManagementObjectCollection batteryInstances = mc.GetInstances();
                            foreach (ManagementObject mo in batteryInstances)
                            {
                                win32batterycount++;
                                mo.Dispose();
                            }

                            if (win32batterycount == 0)
                            {
                                this.WriteWarning("This machine has no supported battery(ies)");
                            }

                            // Same battery range as in GetItem: indexes from 1 to the larger of
                            // the WMI and wrapper counts.
                            for (int index = 1; index <= ((win32batterycount > actualbatterycount) ? win32batterycount : actualbatterycount); index++)
                            {
                                List<KeyValuePair<string, string>> batteryInfoDictionary = new List<KeyValuePair<string, string>>();
                                driveInfo.ManagedWrapper.GetBatteryInformation(index, batteryInfoDictionary);

                                // Reporting those keys which are supported
                                foreach (KeyValuePair<string, string> pair in batteryInfoDictionary)
                                {
                                    // Empty values are not listed, so each battery shows only the
                                    // keys the BIOS filled.
                                    if (!string.IsNullOrEmpty(pair.Value))
                                    {
                                        string displayname = string.Empty;
                                        this.FnHelperFetchDisplayName(formref, ref displayname, pair.Key);

                                        SmbiosAttribute attrobject = new SmbiosAttribute("batteryinformation", pair.Value, displayname, (driveInfo.AttributeUsingPLDM != null) ? "No" : "NA", new List<string>(), new List<string>(), string.Empty);

                                        attrobject.Attribute = pair.Key;
                                        attrobject.CurrentValue = pair.Value;

                                        this.WriteItemObject(attrobject.Format(), this.MakePath(path, attrobject.Attribute), false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // We have to construct the output here on our own
                            // here we have to: 1. fetch the bios.exd attribute one by one 2.. update the possible values of each of bios.exd attribute from this output
                            // 3. update the current value from output - all this information has to be set inside bios.exd config data items
                            // 4. then run another loop to format each of the attribute(most of execution time is likely going to be consumed here)
                            string displayname = string.Empty;

                            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in formref.ConfigItem)
                            {
                                string type = cfgitem.Type;

                                for (int i = 0; i < cfgitem.Items.Length; i++)
                                {
                                    // The display name is taken from the item's DisplayName
                                    // element and used only to pick the ordered-list kind below.
                                    if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                                    {
                                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                                    }
                                }

                                // let us call the console out as well to avoid extra code duplication.
                                object consoleout = this.ConstructAttributeObject(categorytitle, cfgitem);

                                // A null object means the attribute is hidden, has an unmet
                                // dependency, or belongs to BootSequence on a platform that is not
                                // UEFI capable, so it is left out of the listing.
                                if (consoleout != null)
                                {
                                    if (type.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (displayname.ToLower() == PEAKSHIFTDAYCONFIGURATION)
                                        {
                                            PeakShiftConfiguration smbiosAttributeObject = (PeakShiftConfiguration)consoleout;
                                            this.WriteItemObject(smbiosAttributeObject.Format(), this.MakePath(path, smbiosAttributeObject.Attribute), false);
                                        }
                                        else if (displayname.ToLower() == ADVANCEDBATTERYCHARGECONFIGURATION)
                                        {
                                            AdvancedBatteryConfiguration smbiosAttributeObject = (AdvancedBatteryConfiguration)consoleout;
                                            this.WriteItemObject(smbiosAttributeObject.Format(), this.MakePath(path, smbiosAttributeObject.Attribute), false);
                                        }
                                        else if (displayname.ToLower() == HDDINFO)
                                        {
                                            HDDsInfo smbiosAttributeObject = (HDDsInfo)consoleout;
                                            this.WriteItemObject(smbiosAttributeObject.Format(), this.MakePath(path, smbiosAttributeObject.Attribute), false);
                                        }
                                        else
                                        {
                                            BootDeviceSequence smbiosAttributeObject = (BootDeviceSequence)consoleout;
                                            this.WriteItemObject(smbiosAttributeObject.Format(), this.MakePath(path, smbiosAttributeObject.Attribute), false);
                                        }
                                    }
                                    else
                                    {
                                        SmbiosAttribute smbiosAttributeObject = (SmbiosAttribute)consoleout;

                                        // The service code, free memory, date and memory-slot
                                        // adjustments match those of GetItem, so a value reads the
                                        // same whether it is listed or fetched alone.
                                        if (smbiosAttributeObject.Attribute.ToLower() == EXPRESSSERVICECODE)
                                        {
                                            string svc_tag_string = string.Empty;
                                            driveInfo.ManagedWrapper.GetCurrentValue(SYSTEMINFORMATION, SVCTAG, out svc_tag_string);
                                            smbiosAttributeObject.CurrentValue = NumberToDecimalBase(svc_tag_string, 36);
                                        }
                                        else if (smbiosAttributeObject.Attribute.ToLower() == "memoryavailable")
                                        {
                                            smbiosAttributeObject.CurrentValue = "Unknown";
                                            using ManagementObjectSearcher mgmtObjs = new ManagementObjectSearcher("SELECT FreePhysicalMemory FROM Win32_OperatingSystem");
                                            using ManagementObjectCollection freeMemoryResults = mgmtObjs.Get();
                                            if ((mgmtObjs != null) && (freeMemoryResults.Count != 0))
                                            {
                                                using ManagementObject managementObject = freeMemoryResults.Cast<ManagementObject>().ToList().FirstOrDefault();
                                                double memoryvalue = Convert.ToInt64(managementObject["FreePhysicalMemory"].ToString(), 10);
                                                smbiosAttributeObject.CurrentValue = string.Format("{0:F1}", memoryvalue / (1024 * 1024));
                                                smbiosAttributeObject.CurrentValue += " GB";
                                            }
                                        }
                                        else
                                        {
                                            if ((smbiosAttributeObject.Attribute.ToLower() == "ownershipdate") || (smbiosAttributeObject.Attribute.ToLower() == "manufacturedate"))
                                            {
                                                if (smbiosAttributeObject.CurrentValue != string.Empty)
                                                {
                                                    DateTime date = DateTime.ParseExact(smbiosAttributeObject.CurrentValue, "yyyyMMdd", CultureInfo.InvariantCulture);
                                                    smbiosAttributeObject.CurrentValue = date.ToString("MM/dd/yyyy");
                                                }
                                            }

                                            // SMBIOS returns '0mb' for empty ram slots
                                            if ((smbiosAttributeObject.Attribute.ToLower() == "dimmasize")
                                                || (smbiosAttributeObject.Attribute.ToLower() == "dimmbsize")
                                                || (smbiosAttributeObject.Attribute.ToLower() == "dimmcsize")
                                                || (smbiosAttributeObject.Attribute.ToLower() == "dimmdsize"))
                                            {
                                                if (smbiosAttributeObject.CurrentValue.ToLower() == "0mb")
                                                {
                                                    smbiosAttributeObject.CurrentValue = "Empty Slot";
                                                }
                                            }
                                        }

                                        this.WriteItemObject(smbiosAttributeObject.Format(), this.MakePath(path, smbiosAttributeObject.Attribute), false);
                                    }
                                }
                            }
                        }
                    }
                }

                return;
            }
            else if (this.PathIsAttribute(path, out categorytitle, out attributename))
            {
                // A two-segment path given to Get-ChildItem yields only the attribute name and the
                // wrapper's current value, without type or possible values.
                PSObject attributeOutput = new PSObject();
                attributeOutput.Properties.Add(new PSNoteProperty("Attribute", attributename));

                // currentvalue.
                string attributeCurrentValue;
                driveInfo.ManagedWrapper.GetCurrentValue(categorytitle, attributename, out attributeCurrentValue);
                attributeOutput.Properties.Add(new PSNoteProperty("CurrentValue", attributeCurrentValue));

                // had there been a post token operation then there might be something with not having the current value
                if (string.IsNullOrEmpty(attributeCurrentValue))
                {
                    // An empty or null current value writes nothing.
                    return;
                }

                this.WriteItemObject(attributeOutput, path, false);
                return;
            }
        }

        /// <summary>
        /// This method helps to convert number to decimal number
        /// </summary>
        /// <param name="number">Number in the given base</param>
        /// <param name="radix">Base of the given number</param>
        /// <returns>Converted number into decimal</returns>
        public static string NumberToDecimalBase(string number, int radix)
        {
            const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // Radix must be 2 to 36 and the input non-empty; otherwise the result is an empty
            // string.
            if (radix < 2 || radix > digits.Length || string.IsNullOrEmpty(number))
            {
                return "";
            }

            // Upper-casing makes letters in either case map to the same digit.
            number = number.ToUpperInvariant();

            long result = 0;
            long multiplier = 1;

            // Digits are consumed from the right, with the multiplier growing by radix each step.
            // Example: "1Z" in base 36 gives Z = 35, then 1 * 36, for 71. An unknown character
            // returns an empty string.
            for (int i = number.Length - 1; i >= 0; i--)
            {
                char chr = number[i];

                // A leading minus sign negates the value collected from the other digits.
                if (i == 0 && chr == '-')
                {
                    result = -result;
                    break;
                }

                int digit = digits.IndexOf(chr);

                if (digit == -1)
                {
                    return "";
                }

                result += digit * multiplier;
                multiplier *= radix;
            }

            return result.ToString();
        }

        /// <summary>
        /// Validates whether the parameter to this function passses through all the specified values (the ones which are in the enum)
        /// </summary>
        /// <param name="valuetoset">valuetoset.</param>
        /// <param name="invalidcolor">invalidcolor.</param>
        /// <returns> true or out string is false after a validation left.</returns>
        public static bool IsKeyboardColorsNameValid(string valuetoset, out string invalidcolor)
        {
            invalidcolor = string.Empty;

            // Each comma-separated, trimmed entry must be one of the seven names, ignoring case;
            // the first entry that is not comes back in invalidcolor. Example: "Red, blue ,Pink"
            // returns false with "Pink"; an empty input yields one empty entry and fails.
            foreach (string element in (valuetoset.Split(',')))
            {
                string temp = element.Trim();

                if (temp.ToLower() == keyboardcolors.White.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.Red.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.Green.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.Blue.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.Custom1.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.Custom2.ToString().ToLower() ||
                    temp.ToLower() == keyboardcolors.NoColor.ToString().ToLower())
                {
                    continue;
                }
                else
                {
                    invalidcolor = temp;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether NoColor is combined with other colors for the keyboard backlight enable color attributes
        /// </summary>
        /// <param name="valuetoset">valuetoset.</param>
        /// <returns>true if NoColor is combined with any other color.</returns>
        public static bool IsKeyboardColorsCombinationValid(string valuetoset)
        {
            bool flag = false;
            bool flag1 = false;
            bool retVal;

            // Returns true only when NoColor and at least one real colour appear together.
            // Example: "NoColor,Red" is true and "NoColor" alone is false.
            foreach (string element in (valuetoset.Split(',')))
            {
                string temp = element.Trim();

                if (temp.ToLower() == keyboardcolors.White.ToString().ToLower()
                    || temp.ToLower() == keyboardcolors.Red.ToString().ToLower()
                    || temp.ToLower() == keyboardcolors.Green.ToString().ToLower()
                    || temp.ToLower() == keyboardcolors.Blue.ToString().ToLower()
                    || temp.ToLower() == keyboardcolors.Custom1.ToString().ToLower()
                    || temp.ToLower() == keyboardcolors.Custom2.ToString().ToLower())
                {
                    flag = true;
                }

                if (temp.ToLower() == keyboardcolors.NoColor.ToString().ToLower())
                {
                    flag1 = true;
                }
            }

            if (flag && flag1)
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Validates whether all the colors are distinct  for the keyboard backlight enable color attributes
        /// </summary>
        /// <param name="valuetoset">valuetoset.</param>
        /// <param name="duplicateColorName">duplicateColorName.</param>
        /// <returns> true if a color is repeated, with its name in duplicateColorName.</returns>
        public static bool AreColorsDuplicateInKeyboardEnableColors(string valuetoset, out string duplicateColorName)
        {
            bool[] flagarray;
            flagarray = new bool[7];

            // Marks each colour in a flag slot indexed by its enum value and stops at the first
            // repeat, ignoring case and spaces. Example: "Red,Blue,red" returns true with
            // duplicateColorName "red", the entry as typed.
            foreach (string element in (valuetoset.Split(',')))
            {
                string temp = element.Trim();

                if (temp.ToLower() == keyboardcolors.White.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.White] == false)
                    {
                        flagarray[(int)keyboardcolors.White] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.Red.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.Red] == false)
                    {
                        flagarray[(int)keyboardcolors.Red] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.Green.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.Green] == false)
                    {
                        flagarray[(int)keyboardcolors.Green] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.Blue.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.Blue] == false)
                    {
                        flagarray[(int)keyboardcolors.Blue] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.Custom1.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.Custom1] == false)
                    {
                        flagarray[(int)keyboardcolors.Custom1] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.Custom2.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.Custom2] == false)
                    {
                        flagarray[(int)keyboardcolors.Custom2] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }

                if (temp.ToLower() == keyboardcolors.NoColor.ToString().ToLower())
                {
                    if (flagarray[(int)keyboardcolors.NoColor] == false)
                    {
                        flagarray[(int)keyboardcolors.NoColor] = true;
                    }
                    else
                    {
                        duplicateColorName = temp;
                        return true;
                    }
                }
            }

            // if it reaches here, then in valuetoset, all the colors in the set are distinct
            duplicateColorName = string.Empty;
            return false;
        }

        /// <summary>
        /// Supplies names for tab completion: category display names at the drive root, and, inside
        /// a category, the first element of each config item that CheckTabAutoCompletionOfAttribute
        /// lets through.
        /// </summary>
        protected override void GetChildNames(string path, ReturnContainers returnContainers)
        {
            this.WriteVerbose(string.Format("GetChildNames(path=’{0}’)", path));

            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (this.PathIsDrive(path))
            {
                ConfigDataConfigDataEntryFormSetFormConfigItem[] mainsubcategories = GetMainCategoriesfromXML();
                ConfigDataConfigDataEntryFormSetFormConfigItem[] subcategories = GetSubCategoriesfromXML();

                string displayname = string.Empty;

                // The display name is taken from each item's DisplayName element; an item without
                // one reuses the name from the previous item.
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem mcat in mainsubcategories)
                {
                    for (int i = 0; i < mcat.Items.Length; i++)
                    {
                        if (mcat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)mcat.Items[i]).Value;
                        }
                    }

                    this.WriteItemObject(displayname, path, true);
                }

                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem scat in subcategories)
                {
                    for (int i = 0; i < scat.Items.Length; i++)
                    {
                        if (scat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)scat.Items[i]).Value;
                        }
                    }

                    this.WriteItemObject(displayname, path, true);
                }

                return;
            }

            string categorytitle;
            if (this.PathIsCategory(path, out categorytitle))
            {
                foreach (ConfigDataConfigDataEntryFormSetForm formref in driveInfo.cfgdata.ConfigDataEntry.FormSet.Form)
                {
                    string formdisplaytitle_str = formref.DisplayTitle.Value;

                    if (string.Equals(categorytitle, formdisplaytitle_str, StringComparison.OrdinalIgnoreCase))
                    {
                        if (formref.ConfigItem == null)
                        {
                            continue;
                        }

                        // per category associcated with the 'GROUP' display value in the bios.exd
                        string strtempkeeper = string.Empty;

                        foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in formref.ConfigItem)
                        {
                            // The first element of a config item is its Name slot, or the alias
                            // for items that NewDrive rewrote through their alias.
                            strtempkeeper = cfgitem.Items[0].ToString();

                            if (this.CheckTabAutoCompletionOfAttribute(categorytitle, cfgitem) == true)
                            {
                                this.WriteItemObject(strtempkeeper, path, true);
                            }
                        }
                    }
                }

                return;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Returns false to hide an attribute. Exactly one of acpwrrcvry and wakeonac is shown,
        /// chosen by the AC recovery flag. enablemulticoresupport is hidden when either core token
        /// is supported, and multicoresupport when the cpucore token is. Example: flags cpucore
        /// false and cores1 true hide enablemulticoresupport but show multicoresupport.
        /// </summary>
        private bool AcRcvry_MultiCore_Handler(string Name)
        {
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if ((Name.ToLower() == ACRECOVERY && !driveInfo.Acrcvry_Wakeonac_Flag)
                || (Name.ToLower() == WAKEONAC && driveInfo.Acrcvry_Wakeonac_Flag))
            {
                return false;
            }

            if (Name.ToLower() == ENABLEMULTICORESUPPORT)
            {
                if (driveInfo.CpuCore_TokenSupported_Flag || driveInfo.MultiCoreSupport_Cores1_Token_Flag)
                {
                    return false;
                }
            }

            if (Name.ToLower() == MULTICORESUPPORT)
            {
                if (driveInfo.CpuCore_TokenSupported_Flag)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Offers an attribute for completion unless token flags hide it or its ReadonlyIfNot
        /// dependency is unmet; attributes without that dependency are always offered.
        /// </summary>
        protected bool CheckTabAutoCompletionOfAttribute(string categoryName, ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            Attribute attr = new Attribute(cfgitem);
            attr.DriveInfo = driveInfo;
            attr.ExtractFields();
            string displayname_str = attr.DisplayName;
            string name_str = attr.Name;

            if (!this.AcRcvry_MultiCore_Handler(name_str))
            {
                return false;
            }

            Dependency readonlyifnotdependency = attr.DependencyReadOnlyIfNot;

            // note that it is possible that many attributes might be readonly if not, they do not come under this object structure
            if (readonlyifnotdependency.deptype == DependencyType.ReadonlyIfNot)
            {
                string dependee_attr_str = readonlyifnotdependency.attname;
                string dependee_attr_value_str = readonlyifnotdependency.attvalue;

                string current_dependee_attr_value;
                driveInfo.ManagedWrapper.GetCurrentValue(categoryName, dependee_attr_str, out current_dependee_attr_value);
                // Spaces are removed from the dependee's current value before a case-insensitive
                // comparison, so a current "A B" matches an expected "ab".
                current_dependee_attr_value = current_dependee_attr_value.Replace(" ", string.Empty);

                if (current_dependee_attr_value.Equals(dependee_attr_value_str, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else
                {
                    string dependency_not_met_str = string.Format("Attribute {0, -15} is not shown in tabcompletion list because its dependecy criteria {1}={2} is not met.", displayname_str, dependee_attr_str, dependee_attr_value_str);
                    this.WriteVerbose(dependency_not_met_str);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        protected override bool HasChildItems(string path)
        {
            // The drive root and categories have children; attributes and anything else do not.
            if (this.PathIsDrive(path))
            {
                return true;
            }

            // being a category means true else false,make the validity check here
            string categorytitle;
            if (this.PathIsCategory(path, out categorytitle))
            {
                return true;
            }

            string attributename;
            this.PathIsAttribute(path, out categorytitle, out attributename);
            return false;
        }

        protected override bool IsItemContainer(string path)
        {
            // drives and categories are containers
            this.WriteDebug(string.Format("IsItemContainer(path=’{0}’)", path));

            // either drive or category is container
            if (this.PathIsDrive(path))
            {
                return true;
            }

            string categorytitle;
            if (this.PathIsCategory(path, out categorytitle))
            {
                return true;
            }

            // attributes are not containers
            string attributename;
            this.PathIsAttribute(path, out categorytitle, out attributename);
            return false;
        }

        protected override string NormalizeRelativePath(string path, string basepath)
        {
            // Strips the drive from both paths. An empty base returns the full path; a path
            // outside the base is left to the base class; otherwise the base and one separator are
            // cut off. Example: base "Cat" and path "Cat\Attr" give "Attr", and a path equal to
            // its base gives an empty string through the Math.Min bound.
            string fullPath = NormalizePath(path);
            fullPath = this.RemoveDriveFromPath(fullPath);
            string fullBasePath = NormalizePath(basepath);
            fullBasePath = this.RemoveDriveFromPath(fullBasePath);

            if (string.IsNullOrEmpty(fullBasePath))
            {
                return fullPath;
            }

            if (!fullPath.StartsWith(fullBasePath))
            {
                return base.NormalizeRelativePath(path, basepath);
            }

            return fullPath.Substring(Math.Min(fullPath.Length, fullBasePath.Length + pathSeparator.Length));
        }

        /// <summary>
        /// Gets the help information adhering to the schema specified by
        /// http://schemas.microsoft.com/maml/2004/10.
        /// </summary>
        /// <param name="helpItemName">
        /// Name of the cmdlet to get the help of.
        /// </param>
        /// <param name="path">
        /// Path of the category or attribute the help is requested for.
        /// </param>
        /// <returns>
        /// MAML help xml string or an empty string.
        /// </returns>
        public string GetHelpMaml(string helpItemName, string path)
        {
            if (string.IsNullOrEmpty(helpItemName))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            // The help item name must be exactly verb and noun joined by one hyphen, such as
            // Get-Item; any other shape returns no help.
            string[] chunks = helpItemName.Split('-');

            // Helpname format - cmdlet-verb
            if (2 != chunks.Length)
            {
                return string.Empty;
            }

            string currentPath = string.Empty;
            string tagName = string.Empty;
            string nominalCategory = string.Empty;
            string nominalAttribute = string.Empty;
            string helpMaml = null;

            // path is null or the original path to the help item
            if (this.PathIsAttribute(path, out currentPath, out tagName))
            {
                if (this.IsCategoryValid(currentPath, out nominalCategory))
                {
                    this.IsAttributeValid(currentPath, ref tagName, out nominalAttribute);
                }
            }
            else if (this.PathIsCategory(path, out currentPath))
            {
                this.IsCategoryValid(currentPath, out nominalCategory);
            }

            // GetExistingHelpDocumentFilename() duplicates the culture-switching fallback
            // done by the base class's MamlNode retriever, since we end up reading the XML directly
            XmlDocument document = new XmlDocument();
            // A missing help file or one that cannot be loaded yields an empty string; a load
            // failure is also written as a non-terminating parser error.
            string helpFilename = this.GetExistingHelpDocumentFilename();

            if (string.IsNullOrEmpty(helpFilename) || !File.Exists(helpFilename))
            {
                return string.Empty;
            }

            try
            {
                document.Load(helpFilename);
            }
            catch (Exception loadException)
            {
                this.WriteError(new ErrorRecord(loadException, "GetHelp.CustomMamlError", ErrorCategory.ParserError, helpFilename));
                return string.Empty;
            }

            string verb = chunks[0];
            string noun = chunks[1];

            // An empty tagName means the path named a category, so help is sought under the
            // category display name instead of the attribute name.
            if (tagName == string.Empty)
            {
                helpMaml = this.GetHelpMaml(document, nominalCategory, verb, noun);
            }
            else
            {
                helpMaml = this.GetHelpMaml(document, tagName, verb, noun);
            }

            return helpMaml ?? string.Empty;
        }

        private string GetExistingHelpDocumentFilename()
        {
            // Code expects that all Providers have helpfiles under
            // modulelocation\culturename\providerassemblyname.dll-help.xml.
            CultureInfo culture = this.Host.CurrentUICulture;
            string moduleLocation = this.ProviderInfo.Module.ModuleBase;
            string filenameToReturn = null;

            // Validate the helpfile
            for (; culture != null && culture != culture.Parent; culture = culture.Parent)
            {
                string fullPath = this.GetHelpPathForCultureUI(culture.Name, moduleLocation);

                if (File.Exists(fullPath))
                {
                    filenameToReturn = fullPath;
                    break;
                }
            }

            if (string.IsNullOrEmpty(filenameToReturn))
            {
                string fullPath = this.GetHelpPathForCultureUI("en-US", moduleLocation);
                if (File.Exists(fullPath))
                {
                    filenameToReturn = fullPath;
                }
            }

            string logMessage = string.Format("Existing custom help document filename: {0}", filenameToReturn);
            this.WriteVerbose(logMessage);
            return filenameToReturn;
        }

        private string GetHelpPathForCultureUI(string cultureName, string moduleLocation)
        {
            // Help files are expected at the module folder, then the culture name folder, then the
            // provider's HelpFile name.
            return Path.Combine(Path.Combine(moduleLocation, cultureName), this.ProviderInfo.HelpFile);
        }

        //
        //  Attempts to find help for the specified category,
        //    verb and noun in the document passed in building a string
        //    containing the Maml for that help.
        //  If it is not found, the function returns an empty string.
        //
        private string GetHelpMaml(XmlDocument document, string categoryname, string verb, string noun)
        {
            // We need namespace resolution for the XPath to work
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(document.NameTable);
            // The command elements are namespaced, so the XPath needs this prefix registered to
            // match them.
            nsMgr.AddNamespace("command", "http://schemas.microsoft.com/maml/dev/command/2004/10");

            // The category, verb and noun are placed directly into a quoted XPath expression; a
            // value containing a single quote makes it invalid, and the catch below then returns
            // an empty string.
            string xPathToNode = string.Format(@"/helpItems/providerHelp/CmdletHelpPaths/CmdletHelpPath[@ID='{0}']/command:command[ ./command:details[ (command:verb='{1}') and (command:noun='{2}') ] ]", categoryname, verb, noun);

            XmlNode foundNode = null;

            try
            {
                foundNode = document.SelectSingleNode(xPathToNode, nsMgr);
            }
            catch (System.Xml.XPath.XPathException)
            {
                return string.Empty;
            }

            if (foundNode == null)
            {
                return string.Empty;
            }

            return foundNode.OuterXml;
        }

        private void ShowSMIResponse4ChangePassword(int cbRes1)
        {
            // Turns password change result codes into warnings; any code other than 2 or 3 gets
            // the generic text.
            switch (cbRes1)
            {
                case 2:
                    this.WriteWarning("Old password is not correct.");
                    break;
                case 3:
                    this.WriteWarning("Password not changed, new password does not meet criteria.");
                    break;
                default:
                    this.WriteWarning("Unknown error occured with Password operation.");
                    break;
            }
        }

        private void ShowSMIResponse4ChangeHDDPassword(int cbRes1)
        {
            string message = string.Empty;
            // Unlike the other handlers, this one stores its text in errorMessage instead of
            // writing a warning, so it becomes the message of the error SetItem writes next.
            switch (cbRes1)
            {
                case 1:
                    message = "Invalid HDD Handle.";
                    break;
                case 2:
                    message = "Interface unavailable.";
                    break;
                case 3:
                    message = "Old password is not correct.";
                    break;
                case 4:
                    message = "Admin password is not correct.";
                    break;
                case 5:
                    message = "New password is malformed.";
                    break;
                case 6:
                    message = "Password cannot be deleted.";
                    break;
                case 7:
                    message = "HDD not present.";
                    break;
                case 8:
                    message = "Unable to set password; Maximum Security Mode (Secure Erase) unavailable.";
                    break;
                default:
                    message = "Unknown error occured with Password operation.";
                    break;
            }

            errorMessage = message;
        }

        private void ShowSMIResponse4GetUEFIBootPaths(int cbRes1)
        {
            // Code 1 gets its own warning; every other code gets the fallback text.
            if (cbRes1 == 1)
            {
                this.WriteWarning("Non-existent boot list requestred.");
                return;
            }

            this.WriteWarning("Unknown error occured with Password operation.");
        }

        private void ShowSMIResponse4BootSequence(int cbRes1)
        {
            // Boot sequence result codes 1 and 2 each have their own warning; all others share
            // one.
            switch (cbRes1)
            {
                case 1:
                    this.WriteWarning("Non-existent boot list requested\n.");
                    break;
                case 2:
                    this.WriteWarning("Index in the array not recognized\n.");
                    break;
                default:
                    this.WriteWarning("Unknown error occured with Bootsequence operation\n.");
                    break;
            }
        }

        private void ProcessResponseNumbers(ushort cbClass, ushort cbSelect, int cbRes1)
        {
            // Codes in the common set, including 0, which has no text, are handled only by
            // ShowSMIResponseCommon and never reach the class-specific handlers.
            if (cbRes1 == 0 || cbRes1 == -1 || cbRes1 == -2 || cbRes1 == -3 || cbRes1 == -5 || cbRes1 == -6 || cbRes1 == -7)
            {
                this.ShowSMIResponseCommon(cbRes1);
                return;
            }

            // The class and select pair of the write call picks the handler. Example: cbRes1 2
            // with class 9 select 5 gives "Old password is not correct."; pairs without a handler
            // print nothing.
            if ((cbClass == 9 && cbSelect == 5) || (cbClass == 10 && cbSelect == 5))
            {
                this.ShowSMIResponse4ChangePassword(cbRes1);
                return;
            }

            if (cbClass == 3 && cbSelect == 12)
            {
                this.ShowSMIResponse4BootSequence(cbRes1);
                return;
            }

            if (cbClass == 3 && cbSelect == 11)
            {
                this.ShowSMIResponse4GetUEFIBootPaths(cbRes1);
                return;
            }

            if (cbClass == 10 && cbSelect == 14)
            {
                this.ShowSMIResponse4ChangeHDDPassword(cbRes1);
            }
        }

        private bool IsPreHapiError(int cbRes1)
        {
            // Codes at or above the DSMB warning base come from the layer before the BIOS call;
            // their text is stored in errorMessage, and true tells SetItem nothing was written.
            if (cbRes1 >= DSMBErrorCodes.DSMB_Warning_Error_base)
            {
                errorMessage = DSMBErrorCodes.ToString(cbRes1);
                return true;
            }

            return false;
        }

        private bool HasBIOSIntfReturnedError(int status)
        {
            // errorMessage is overwritten with the status text even on success; only SUCCESS and
            // XML_SUCCESS count as success.
            errorMessage = BiosIntfStatus.ToString(status);

            if (status == BiosIntfStatus.SUCCESS || status == BiosIntfStatus.XML_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private bool IsNewPasswordinRange(string displayname, string valueToSet)
        {
            uint userMinLength = 0;
            uint userMaxLength = 0;
            uint adminMinLength = 0;
            uint adminMaxLength = 0;
            // The HDD password length is fixed at 1 to 32, while admin and system ranges come from
            // the wrapper. Example: a 33-character HDD password fails.
            uint hddMinLength = 1;
            uint hddMaxLength = 32;
            bool inRange = true;
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (string.Equals(displayname, ADMINPASSWORD))
            {
                driveInfo.ManagedWrapper.GetAdminPwdLengthRange(out adminMinLength, out adminMaxLength);
                // A range of 0 to 0 from the wrapper means the platform has no such password,
                // which is reported as unsupported rather than out of range.
                if (adminMaxLength == 0 && adminMinLength == 0)
                {
                    errorMessage = string.Format("Admin Password Not Supported on the Platform.");
                    return false;
                }

                if (valueToSet.Length < adminMinLength || valueToSet.Length > adminMaxLength)
                {
                    errorMessage = string.Format("Admin Password must contain minimum {0}, and maximum {1} characters.", adminMinLength, adminMaxLength);
                    inRange = false;
                }
            }
            else if (string.Equals(displayname, SYSTEMPASSWORD))
            {
                driveInfo.ManagedWrapper.GetUserPwdLengthRange(out userMinLength, out userMaxLength);
                if (userMaxLength == 0 && userMinLength == 0)
                {
                    errorMessage = string.Format("System Password Not Supported on the Platform.");
                    return false;
                }

                if (valueToSet.Length < userMinLength || valueToSet.Length > userMaxLength)
                {
                    errorMessage = string.Format("System Password must contain minimum {0}, and maximum {1} characters.", userMinLength, userMaxLength);
                    inRange = false;
                }
            }
            else if (string.Equals(displayname.ToLower(), HDDPASSWORD))
            {
                if (valueToSet.Length < hddMinLength || valueToSet.Length > hddMaxLength)
                {
                    errorMessage = string.Format("HDD Password must contain minimum {0}, and maximum {1} characters.", hddMinLength, hddMaxLength);
                    inRange = false;
                }
            }
            else
            {
                // Unknown password names get a message but return true, so the set goes ahead.
                errorMessage = "Unknown password name";
            }

            return inRange;
        }

        private void ShowSMIResponseCommon(int returnCode)
        {
            string message = string.Empty;
            // Writes only verbose output; the message text is not stored in errorMessage, so the
            // error SetItem writes afterwards still carries the status text.
            switch (returnCode)
            {
                case int.MinValue:
                    message = "BIOS is busy and cannot perform the requested task. Retry the call a minimum of 5 ms later.";
                    this.WriteVerbose(message);
                    break;
                case -1:
                    message = "The SMI call to BIOS ended in error.";
                    this.WriteVerbose(message);
                    break;
                case -2:
                    message = "The SMI call is not supported by the BIOS on the system!";
                    this.WriteVerbose(message);
                    break;
                case -3:
                    message = "The SMI call did not initiate.";
                    this.WriteVerbose("The function (SMI) did not execute!");
                    break;
                case -5:
                    message = "The output buffer used by the SMI was not properly formatted!";
                    this.WriteVerbose(message);
                    break;
                case -6:
                    message = "The output buffer used by the SMI was not large enough!";
                    this.WriteVerbose(message);
                    break;
                case -7:
                    message = "Invalid security key!";
                    this.WriteVerbose(message);
                    break;
            }
        }

        private static string GetProviderAssemblyPath(ProviderInfo providerInfo)
        {
            // Returns the folder of the assembly that implements the provider, or null when the
            // provider info or its type is missing.
            if (providerInfo == null)
            {
                return null;
            }

            if (providerInfo.ImplementingType == null)
            {
                return null;
            }

            return Path.GetDirectoryName(providerInfo.ImplementingType.Assembly.Location);
        }

        private bool PathIsDrive(string path)
        {
            // PowerShell on Unix hands paths over with '/' separators
            path = path.Replace("/", pathSeparator);
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            // A path is the drive when removing the root, with or without a trailing separator,
            // leaves nothing. Example: with root "TorritixSmbios:\", both an empty path and the
            // root itself count, while a path ending in "\Cat" does not.
            if (string.IsNullOrEmpty(path.Replace(driveInfo.Root, string.Empty)) || string.IsNullOrEmpty(path.Replace(driveInfo.Root + pathSeparator, string.Empty)))
            {
                return true;
            }

            return false;
        }

        private bool IsCategoryValid(string categoryName, out string categorydisplayname)
        {
            ConfigDataConfigDataEntryFormSetFormConfigItem[] maincategories = this.GetMainCategoriesfromXML();
            categorydisplayname = string.Empty;
            string displayname = string.Empty;

            // Searches main categories first, then subcategories, by display name ignoring case,
            // and returns the stored spelling in categorydisplayname.
            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem mcat in maincategories)
            {
                for (int i = 0; i < mcat.Items.Length; i++)
                {
                    if (mcat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)mcat.Items[i]).Value;
                        if (displayname.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            categorydisplayname = displayname;
                            return true;
                        }
                    }
                }
            }

            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem scat in this.GetSubCategoriesfromXML())
            {
                for (int i = 0; i < scat.Items.Length; i++)
                {
                    if (scat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)scat.Items[i]).Value;
                        if (displayname.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            categorydisplayname = displayname;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsAttributeValid(string categoryName, ref string attributeName, out string attributedisplayname)
        {
            ConfigDataConfigDataEntryFormSetForm form = this.GetCategoryForm(categoryName);
            attributedisplayname = string.Empty;

            if (form == null || form.ConfigItem == null)
            {
                return false;
            }

            // Matches the name or display name, with or without spaces and ignoring case, and
            // rewrites attributeName to the config name. The comparison runs when the DisplayName
            // element is reached, so the Name element must come before it.
            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in form.ConfigItem)
            {
                string displayname = string.Empty;
                string name = string.Empty;

                for (int i = 0; i < cfgitem.Items.Length; i++)
                {
                    if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.Name)
                    {
                        name = (string)cfgitem.Items[i];
                    }
                    else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                        string nameWithoutSpaces = name.Replace(" ", string.Empty);
                        string displaynameWithoutSpaces = displayname.Replace(" ", string.Empty);

                        if (string.Equals(attributeName, name, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, nameWithoutSpaces, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, displayname, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, displaynameWithoutSpaces, StringComparison.OrdinalIgnoreCase))
                        {
                            attributeName = name;
                            attributedisplayname = displayname;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private PeakShiftDayConfig[] GetPeakShiftDays(string categoryname, string displayname)
        {
            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            (this.PSDriveInfo as TorritixSmbiosDriveInfo).ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);

            List<PeakShiftDayConfig> days = new List<PeakShiftDayConfig>();
            int index = 0;
            // Expects 28 pairs from the wrapper: seven days of Day, StartTime, EndTime and
            // ChargeStartTime in that order. A shorter list throws when indexed.
            for (int day = 0; day < 7; day++)
            {
                PeakShiftDayConfig dayConfig = new PeakShiftDayConfig();
                dayConfig.Day = namevalues[index++].Value;
                dayConfig.StartTime = namevalues[index++].Value;
                dayConfig.EndTime = namevalues[index++].Value;
                dayConfig.ChargeStartTime = namevalues[index++].Value;
                days.Add(dayConfig);
            }

            return days.ToArray();
        }

        private AdvBatteryDayConfig[] GetAdvancedBatteryDays(string categoryname, string displayname)
        {
            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            (this.PSDriveInfo as TorritixSmbiosDriveInfo).ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);

            List<AdvBatteryDayConfig> days = new List<AdvBatteryDayConfig>();
            int index = 0;
            // Expects 21 pairs: seven days of Day, BeginningOfDay and WorkPeriod, read strictly in
            // order.
            for (int day = 0; day < 7; day++)
            {
                AdvBatteryDayConfig dayConfig = new AdvBatteryDayConfig();
                dayConfig.Day = namevalues[index++].Value;
                dayConfig.BeginningOfDay = namevalues[index++].Value;
                dayConfig.WorkPeriod = namevalues[index++].Value;
                days.Add(dayConfig);
            }

            return days.ToArray();
        }

        private HDDInfo[] GetHDDs(string categoryname, string displayname)
        {
            List<HDDInfo> hdds = new List<HDDInfo>();
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            List<KeyValuePair<uint, string>> hddHandles = new List<KeyValuePair<uint, string>>();
            driveInfo.ManagedWrapper.GetHDDHandles(hddHandles);
            // With no drive handles, an empty array is returned after a warning, and the
            // name/value list is never requested.
            if (hddHandles.Count == 0)
            {
                this.WriteDebug("HDD functions not supported by the BIOS interface.");
                this.WriteWarning("No HDD found.");
                return hdds.ToArray();
            }

            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            driveInfo.ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);

            string hddName = string.Empty;
            string present = string.Empty;
            string pwdProtected = string.Empty;
            string pendingRestart = string.Empty;
            string adminOnlyChange = string.Empty;
            string secureEraseSupported = string.Empty;
            string secureEraseEnabled = string.Empty;
            int hddCount = hddHandles.Count;
            // Values come as eight pairs per disk in handle order, so the second disk uses entries
            // 8 to 15; within a block, pairs are matched by key, and keys other than the seven
            // named ones are skipped.
            int fieldsPerHdd = 8;

            // every HDD is described by 8 name/value pairs
            for (int hdd = 0; hdd < hddCount; hdd++)
            {
                for (int field = 0; field < fieldsPerHdd; field++)
                {
                    KeyValuePair<string, string> pair = namevalues[field + (hdd * fieldsPerHdd)];

                    if (pair.Key.Equals("HDDName", StringComparison.OrdinalIgnoreCase))
                    {
                        hddName = pair.Value;
                    }
                    else if (pair.Key.Equals("Present", StringComparison.OrdinalIgnoreCase))
                    {
                        present = pair.Value;
                    }
                    else if (pair.Key.Equals("PwdProtected", StringComparison.OrdinalIgnoreCase))
                    {
                        pwdProtected = pair.Value;
                    }
                    else if (pair.Key.Equals("PendingRestart", StringComparison.OrdinalIgnoreCase))
                    {
                        pendingRestart = pair.Value;
                    }
                    else if (pair.Key.Equals("AdminOnlychange", StringComparison.OrdinalIgnoreCase))
                    {
                        adminOnlyChange = pair.Value;
                    }
                    else if (pair.Key.Equals("SecureEraseSupported", StringComparison.OrdinalIgnoreCase))
                    {
                        secureEraseSupported = pair.Value;
                    }
                    else if (pair.Key.Equals("SecureEraseEnabled", StringComparison.OrdinalIgnoreCase))
                    {
                        secureEraseEnabled = pair.Value;
                    }

                    // Each disk's HDDInfo is added after the eighth pair of its block, numbered by
                    // its zero-based position.
                    if (field == fieldsPerHdd - 1)
                    {
                        hdds.Add(new HDDInfo(hdd, hddName, present, pwdProtected, pendingRestart, adminOnlyChange, secureEraseSupported, secureEraseEnabled));
                    }
                }
            }

            return hdds.ToArray();
        }

        private BootDevice[] GetBootSequence(string categoryname, string displayname)
        {
            List<string> bootentries = new List<string>();
            (this.PSDriveInfo as TorritixSmbiosDriveInfo).ManagedWrapper.GetBootOrder(categoryname, displayname, bootentries);

            List<BootDevice> bootdevices = new List<BootDevice>();
            foreach (string entry in bootentries)
            {
                // Each boot entry is tab-separated: device name, active flag, device number and
                // short form. Missing fields keep "NA" or 255, and a device number that does not
                // fit a byte becomes 255 with a warning.
                string[] fields = entry.Split('\t');
                if (fields.Length == 0)
                {
                    continue;
                }

                byte devicenumber = 255;
                string isactive = "NA";
                string shortform = "NA";
                string devicename = "some boot device";

                switch (fields.Length)
                {
                    case 1:
                        devicename = fields[0];
                        break;
                    case 2:
                        devicename = fields[0];
                        isactive = fields[1];
                        break;
                    case 3:
                    case 4:
                        devicename = fields[0];
                        isactive = fields[1];
                        if (!byte.TryParse(fields[2], out devicenumber))
                        {
                            devicenumber = 255;
                            string warning = string.Format("Error: bootdevice {0} for device {1} received from BIOS is invalid.", devicenumber, fields[0]);
                            this.WriteWarning(warning);
                        }

                        if (fields.Length == 4)
                        {
                            shortform = fields[3];
                        }

                        break;
                }

                BootDevice bootdevice = new BootDevice() { DeviceNumber = devicenumber, IsActive = isactive, DeviceName = devicename, ShortForm = shortform };
                bootdevices.Add(bootdevice);
            }

            if (bootdevices.Count == 0)
            {
                this.WriteVerbose("Current bootlist does not have any boot path.");
            }

            return bootdevices.ToArray();
        }

        private ConfigDataConfigDataEntryFormSetForm GetCategoryfromXML(string categoryName)
        {
            // Matches the form's Title rather than its display title, ignoring case; returns null
            // when none matches.
            foreach (ConfigDataConfigDataEntryFormSetForm form in (this.PSDriveInfo as TorritixSmbiosDriveInfo).cfgdata.ConfigDataEntry.FormSet.Form)
            {
                if (string.Equals(categoryName, form.Title, StringComparison.OrdinalIgnoreCase))
                {
                    return form;
                }
            }

            return null;
        }

        private SmbiosCategory ConstructSmbiosCategoryfromConfigItem(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            string displayname = string.Empty;
            string help = string.Empty;

            // Takes the display name and help from the item's elements, with the last occurrence
            // of each kind winning.
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                {
                    displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                }
                else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.Help)
                {
                    help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)cfgitem.Items[i]).Value;
                }
            }

            return new SmbiosCategory(displayname, help);
        }

        /// <summary>
        /// Builds the output object for one attribute, or null when it must not be shown. Boot
        /// sequences need UEFI, token flags can hide the attribute, and a ReadonlyIfNot dependency
        /// must hold. Ordered lists get their day, disk or device arrays from the wrapper; all
        /// other types get a current value mapped to its internal value.
        /// </summary>
        private object ConstructAttributeObject(string categoryName, ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (categoryName.Equals("BootSequence", StringComparison.OrdinalIgnoreCase))
            {
                bool is_uefi_capable = true;
                driveInfo.ManagedWrapper.IsPlatformUefiCapable(out is_uefi_capable);
                if (!is_uefi_capable)
                {
                    string warning = "This platform is not UEFI capable, hence UEFI boot lists are not supported.";
                    this.WriteWarning(warning);
                    return null;
                }
            }

            string type = cfgitem.Type;
            Attribute attr = new Attribute(cfgitem);
            attr.DriveInfo = driveInfo;
            attr.ExtractFields();
            string attributename = attr.Name;

            if (!this.AcRcvry_MultiCore_Handler(attributename))
            {
                return null;
            }

            string help = attr.Help;
            List<string> possibleValues = attr.PossibleValuesInternal;
            List<string> unsupportedPossibleValues = attr.UnsupportedPossibleValuesInternal;
            Dependency readonlyifnotdependency = attr.DependencyReadOnlyIfNot;

            if (readonlyifnotdependency.deptype == DependencyType.ReadonlyIfNot)
            {
                string dependee_attr_str = readonlyifnotdependency.attname;
                string dependee_attr_value_str = readonlyifnotdependency.attvalue;
                string current_dependee_attr_value = string.Empty;
                driveInfo.ManagedWrapper.GetCurrentValue(categoryName, dependee_attr_str, out current_dependee_attr_value);
                current_dependee_attr_value = current_dependee_attr_value.Replace(" ", string.Empty);

                if (!current_dependee_attr_value.Equals(dependee_attr_value_str, StringComparison.OrdinalIgnoreCase))
                {
                    string dependency_not_met_str = string.Format("Attribute {0, -15} is not shown because its dependecy criteria {1}={2} is not met.", attributename, dependee_attr_str, dependee_attr_value_str);
                    this.WriteVerbose(dependency_not_met_str);
                    return null;
                }
            }

            // For ordered lists the PLDM column reads "No" whenever the drive has any PLDM
            // attributes, and "NA" otherwise.
            string pldmState = (driveInfo.AttributeUsingPLDM != null) ? "No" : "NA";

            if (type.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
            {
                if (attributename.ToLower() == "peakshiftdayconfiguration")
                {
                    return new PeakShiftConfiguration(attributename, help, attr.DisplayName, pldmState) { CurrentValue = this.GetPeakShiftDays(categoryName, attributename) };
                }

                if (attributename.ToLower() == "advancedbatterychargeconfiguration")
                {
                    return new AdvancedBatteryConfiguration(attributename, help, attr.DisplayName, pldmState) { CurrentValue = this.GetAdvancedBatteryDays(categoryName, attributename) };
                }

                if (attributename.ToLower() == "hddinfo")
                {
                    return new HDDsInfo(attributename, help, attr.DisplayName, pldmState) { CurrentValue = this.GetHDDs(categoryName, attributename) };
                }

                return new BootDeviceSequence(attributename, help, attr.DisplayName, pldmState) { CurrentValue = this.GetBootSequence(categoryName, attributename) };
            }

            string currentvalue = string.Empty;
            // Password values are never read, so password attributes are shown with an empty
            // current value.
            if (!type.Equals("Password", StringComparison.OrdinalIgnoreCase))
            {
                driveInfo.ManagedWrapper.GetCurrentValue(categoryName, attributename, out currentvalue);
            }

            string usingPLDM = "NA";
            if (driveInfo.AttributeUsingPLDM != null)
            {
                // The name is matched case-sensitively; a miss makes Find return null, which
                // yields "No".
                if (driveInfo.AttributeUsingPLDM.Find(x => x.Equals(attributename)) == attributename)
                {
                    usingPLDM = "Yes";
                }
                else
                {
                    usingPLDM = "No";
                }
            }

            // map the display value reported by the token interface to its internal value
            if ((usingPLDM == "No" || usingPLDM == "NA") && currentvalue != string.Empty)
            {
                // For values not read through PLDM, the display text is mapped to the internal
                // value at the same position, so both lists must line up. Example: display
                // [Disabled, Enabled] and internal [Off, On] turn a current "enabled" into "On";
                // an unmatched value is kept.
                int index = 0;
                foreach (string displayvalue in attr.PossibleValuesDisplay)
                {
                    if (displayvalue.Equals(currentvalue, StringComparison.OrdinalIgnoreCase))
                    {
                        currentvalue = attr.PossibleValuesInternal[index];
                        break;
                    }

                    index++;
                }
            }

            return new SmbiosAttribute(attributename, currentvalue, attr.DisplayName, usingPLDM, possibleValues, unsupportedPossibleValues, help);
        }

        private ConfigDataConfigDataEntryFormSetFormConfigItem[] GetMainCategoriesfromXML()
        {
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            // Main categories are the config items of the form titled SysBiosSettingsForm; without
            // such a form, null is returned.
            foreach (ConfigDataConfigDataEntryFormSetForm form in driveInfo.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                if (string.Equals(form.Title, "SysBiosSettingsForm", StringComparison.OrdinalIgnoreCase))
                {
                    return form.ConfigItem;
                }
            }

            return null;
        }

        private ConfigDataConfigDataEntryFormSetFormConfigItem[] GetSubCategoriesfromXML()
        {
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;
            List<ConfigDataConfigDataEntryFormSetFormConfigItem> subcategories = new List<ConfigDataConfigDataEntryFormSetFormConfigItem>();

            foreach (ConfigDataConfigDataEntryFormSetForm form in driveInfo.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                // Subcategories are the FormReference items of every other form that has items, in
                // form order.
                if (!string.Equals(form.Title, "SysBiosSettingsForm", StringComparison.OrdinalIgnoreCase) && form.ConfigItem != null)
                {
                    foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in form.ConfigItem)
                    {
                        if (cfgitem.Type.Equals("FormReference", StringComparison.OrdinalIgnoreCase))
                        {
                            subcategories.Add(cfgitem);
                        }
                    }
                }
            }

            return subcategories.ToArray();
        }

        private void GetPossibleInternalValues(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem, List<string> pv)
        {
            // Collects the Value part of each ValueStruct, that is, the internal values, in
            // document order.
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.ValueStruct)
                {
                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct valuestruct = (ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)cfgitem.Items[i];
                    for (int j = 0; j < valuestruct.Items.Length; j++)
                    {
                        if (valuestruct.ItemsElementName[j] == ItemsChoiceType.Value)
                        {
                            pv.Add(valuestruct.Items[j].ToString());
                        }
                    }
                }
            }
        }

        private void GetPossibleValues(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem, List<string> pv)
        {
            // Collects the DisplayValue text of each ValueStruct, in the same order as
            // GetPossibleInternalValues.
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.ValueStruct)
                {
                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct valuestruct = (ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)cfgitem.Items[i];
                    for (int j = 0; j < valuestruct.Items.Length; j++)
                    {
                        if (valuestruct.ItemsElementName[j] == ItemsChoiceType.DisplayValue)
                        {
                            pv.Add(((ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue)valuestruct.Items[j]).Value);
                        }
                    }
                }
            }
        }

        private ConfigDataConfigDataEntryFormSetForm GetCategoryForm(string categoryName)
        {
            // Finds a form by its display title, ignoring case; null when none matches.
            foreach (ConfigDataConfigDataEntryFormSetForm form in (this.PSDriveInfo as TorritixSmbiosDriveInfo).cfgdata.ConfigDataEntry.FormSet.Form)
            {
                string displaytitle = form.DisplayTitle.Value;
                if (string.Equals(categoryName, displaytitle, StringComparison.OrdinalIgnoreCase))
                {
                    return form;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves an attribute inside a category by display name, name or alias, each with or
        /// without spaces and ignoring case. aliasNameFound is true only for an alias match, and
        /// errorMessage explains any miss.
        /// </summary>
        private ConfigDataConfigDataEntryFormSetFormConfigItem GetAttributeConfigItem(string categoryName, string attributeName, out bool aliasNameFound)
        {
            ConfigDataConfigDataEntryFormSetForm form = this.GetCategoryForm(categoryName);
            aliasNameFound = false;

            if (form == null)
            {
                errorMessage = "Category: '" + categoryName + "' does not exist!";
                return null;
            }

            if (form.ConfigItem == null)
            {
                errorMessage = "Category: '" + form.DisplayTitle.Value + "' does not have any supported attributes. ";
                return null;
            }

            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in form.ConfigItem)
            {
                string displayname = string.Empty;
                string name = string.Empty;
                string aliasname = string.Empty;

                // The loop is bounded by both arrays, so a length mismatch cannot index past
                // either one.
                for (int i = 0; i < cfgitem.Items.Length && i < cfgitem.ItemsElementName.Length; i++)
                {
                    if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.Name)
                    {
                        name = (string)cfgitem.Items[i];

                        // attributes hidden on this platform are skipped
                        if (!this.AcRcvry_MultiCore_Handler(name))
                        {
                            // A name hidden by the token flags ends the scan of this item, so the
                            // item can never match, not even by display name.
                            break;
                        }
                    }
                    else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.AliasName)
                    {
                        aliasname = (string)cfgitem.Items[i];
                    }
                    else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                        string nameWithoutSpaces = name.Replace(" ", string.Empty);
                        string displaynameWithoutSpaces = displayname.Replace(" ", string.Empty);
                        string aliasnameWithoutSpaces = aliasname.Replace(" ", string.Empty);

                        // Matching happens when the DisplayName element is reached, so Name and
                        // AliasName must come before it; NewDrive's rewrite keeps them in the
                        // first two slots. Name and display name are tried before the alias.
                        if (string.Equals(attributeName, displayname, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, displaynameWithoutSpaces, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, name, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, nameWithoutSpaces, StringComparison.OrdinalIgnoreCase))
                        {
                            return cfgitem;
                        }

                        if (string.Equals(attributeName, aliasname, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(attributeName, aliasnameWithoutSpaces, StringComparison.OrdinalIgnoreCase))
                        {
                            aliasNameFound = true;
                            return cfgitem;
                        }
                    }
                }
            }

            errorMessage = "Attribute: '" + attributeName + "' does not exist!";
            return null;
        }

        private SmbiosCategory ConstructSmbiosCategory(string categoryName)
        {
            bool found = false;
            string displayname = string.Empty;
            string help = string.Empty;

            // Finds the category's display name first, then takes the Help element that follows it
            // in the same item; a Help placed before the DisplayName is not picked up.
            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem mcat in this.GetMainCategoriesfromXML())
            {
                for (int i = 0; i < mcat.Items.Length; i++)
                {
                    if (mcat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)mcat.Items[i]).Value;
                        if (displayname.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                        }
                    }

                    if (found && mcat.ItemsElementName[i] == ItemsChoiceType1.Help)
                    {
                        help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)mcat.Items[i]).Value;
                        break;
                    }
                }

                if (found)
                {
                    break;
                }
            }

            // Subcategories are searched only when no main category matched; null is returned when
            // neither list has the name.
            if (!found)
            {
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem scat in this.GetSubCategoriesfromXML())
                {
                    for (int i = 0; i < scat.Items.Length; i++)
                    {
                        if (scat.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)scat.Items[i]).Value;
                            if (displayname.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                            }
                        }

                        if (found && scat.ItemsElementName[i] == ItemsChoiceType1.Help)
                        {
                            help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)scat.Items[i]).Value;
                            break;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }

            if (found)
            {
                return new SmbiosCategory(displayname, help);
            }

            return null;
        }

        private bool PathIsCategory(string path, out string categorytitle)
        {
            path = path.Replace("/", pathSeparator);
            // Drops everything up to the first backslash, which removes the drive part of a
            // drive-qualified path. Example: "TorritixSmbios:\Cat" leaves one chunk "Cat", and
            // "TorritixSmbios:\Cat\" leaves "Cat" plus an empty chunk; both count as categories.
            // "TorritixSmbios:\Cat\Attr" returns false with categorytitle "Cat".
            path = path.Substring(path.IndexOf("\\") + 1);
            string[] chunks = this.ChunkPath(path);

            if (chunks.Length == 1)
            {
                path = path.Substring(path.IndexOf("\\") + 1);
                categorytitle = path;
                return true;
            }

            if (chunks.Length == 2 && chunks[1] == string.Empty)
            {
                categorytitle = chunks[0];
                return true;
            }

            categorytitle = chunks[0];
            return false;
        }

        private bool PathIsAttribute(string path, out string categorytitle, out string attributename)
        {
            string[] chunks = this.ChunkPath(path);

            // Any two-segment path counts, including "Cat" with an empty second segment from a
            // trailing separator, so callers test PathIsCategory first to catch that case.
            if (chunks.Length == 2)
            {
                categorytitle = chunks[0];
                attributename = chunks[chunks.Length - 1];
                return true;
            }

            categorytitle = string.Empty;
            attributename = string.Empty;
            return false;
        }

        private string[] ChunkPath(string path)
        {
            path = path.Replace("/", pathSeparator);
            // Removes the drive root wherever it appears and splits on the separator. Example:
            // "TorritixSmbios:\Cat\Attr" becomes ["Cat", "Attr"].
            return path.Replace(this.PSDriveInfo.Root, string.Empty).Replace(this.PSDriveInfo.Root + pathSeparator, string.Empty).Split(pathSeparator.ToCharArray());
        }

        private string NormalizePath(string path)
        {
            string result = path;

            if (!string.IsNullOrEmpty(path))
            {
                string categorytitle = string.Empty;
                string categorydisplayname;
                // A trailing backslash is trimmed only from valid category paths; any other path
                // keeps it, and its slashes are still normalised below.
                if (this.PathIsCategory(path, out categorytitle) && this.IsCategoryValid(categorytitle, out categorydisplayname))
                {
                    path = path.TrimEnd('\\');
                }

                result = path.Replace("/", pathSeparator);
            }

            return result;
        }

        private string RemoveDriveFromPath(string path)
        {
            string result = path;
            string root;

            if (this.PSDriveInfo == null)
            {
                root = string.Empty;
            }
            else
            {
                root = this.PSDriveInfo.Root;
            }

            if (result == null)
            {
                result = string.Empty;
            }

            // Returns the text after the first occurrence of the root, found ignoring case. With
            // no drive the root is empty and the path comes back unchanged, and a null path
            // becomes empty.
            if (result.Contains(root))
            {
                result = result.Substring(result.IndexOf(root, StringComparison.OrdinalIgnoreCase) + root.Length);
            }

            return result;
        }

        private void WriteCustomError(Exception exception, string errorId, ErrorCategory category, object target = null, string replacementMsg = null, string recommendedAction = null)
        {
            ErrorRecord errorRecord = new ErrorRecord(exception, errorId, category, target);

            // ErrorDetails are attached only when there is a replacement message, and a
            // recommended action is kept only together with it; the record is written as a
            // non-terminating error.
            if (!string.IsNullOrEmpty(replacementMsg))
            {
                errorRecord.ErrorDetails = new ErrorDetails(replacementMsg);
                if (!string.IsNullOrEmpty(recommendedAction))
                {
                    errorRecord.ErrorDetails.RecommendedAction = recommendedAction;
                }
            }

            this.WriteError(errorRecord);
        }

        private void ThrowTerminatingInvalidPathException(string path)
        {
            // The path is appended right after the final period of the message, with no separator.
            StringBuilder message = new StringBuilder("Path must represent either a category or an atribute in BIOS.");
            message.Append(path);
            throw new ArgumentException(message.ToString());
        }

        /// <summary>
        /// Only GetProperty is supported; clearing and setting properties throw
        /// NotSupportedException.
        /// </summary>
        void IPropertyCmdletProvider.ClearProperty(string path, Collection<string> propertyToClear)
        {
            throw new NotSupportedException();
        }

        object IPropertyCmdletProvider.ClearPropertyDynamicParameters(
            string path,
            Collection<string> propertyToClear)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same path handling as GetItem, but the attribute object is written unformatted through
        /// WritePropertyObject and without the per-attribute value adjustments GetItem makes.
        /// </summary>
        void IPropertyCmdletProvider.GetProperty(string path, Collection<string> providerSpecificPickList)
        {
            // If the path is an attribute,its value will be the current value of the attribute
            this.WriteVerbose("Performing operation Get-ItemProperty on path " + path);
            if (this.PathIsDrive(path))
            {
                this.WriteItemObject(this.PSDriveInfo, path, true);
                return;
            }

            string categorytitle;
            string attributename;
            if (this.PathIsCategory(path, out categorytitle))
            {
                SmbiosCategory smbiosCategoryObject = this.ConstructSmbiosCategory(categorytitle);
                this.WriteItemObject(smbiosCategoryObject.Format(), path, true);
                return;
            }
            else if (this.PathIsAttribute(path, out categorytitle, out attributename))
            {
                // having a  look at the cfgitem is a must condition because we want to know the type of the attribute
                bool aliasNameFound = false;
                ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem = this.GetAttributeConfigItem(categorytitle, attributename, out aliasNameFound);

                if (cfgitem == null)
                {
                    string recommendedAction = "Check the supported attributes using 'Dir TorritixSmbios:\\<Category>'.";
                    this.WriteCustomError(new ItemNotFoundException(), "TorritixSmbiosPathNotFound", ErrorCategory.ObjectNotFound, path, errorMessage, recommendedAction);
                    return;
                }

                List<string> PossibleValues = new List<string>();
                this.GetPossibleValues(cfgitem, PossibleValues);

                // A null object, for a hidden attribute or an unmet dependency, writes nothing.
                object attributeObject = this.ConstructAttributeObject(categorytitle, cfgitem);

                if (attributeObject != null)
                {
                    // PropertyCmdletReturnObject
                    this.WritePropertyObject(attributeObject, path);
                }

                return;
            }
        }

        object IPropertyCmdletProvider.GetPropertyDynamicParameters(string path, Collection<string> providerSpecificPickList)
        {
            // Get-ItemProperty has no extra parameters for this provider.
            return null;
        }

        void IPropertyCmdletProvider.SetProperty(
                string path,
                PSObject propertyValue)
        {
            throw new NotSupportedException();
        }

        object IPropertyCmdletProvider.SetPropertyDynamicParameters(string path, PSObject propertyValue)
        {
            throw new NotSupportedException();
        }
    }
}
