/*
 * Holds the objects a PowerShell drive provider returns for firmware setup settings, plus the
 * state it keeps for each drive. The five display classes each wrap themselves in a PSObject
 * through Format, which limits the default view to Attribute, ShortDescription and CurrentValue.
 * Four of them hold arrays of element objects, and HDDInfo and the two day-config classes override
 * ToString to give the short label shown for each element. Attribute turns one deserialized config
 * item into names, read and write calling-interface entries, possible values and dependencies. It
 * moves values whose tokens the firmware wrapper rejects into unsupported lists, so its DriveInfo
 * must be set before ExtractFields runs. The drive-info class owns that wrapper and the ConfigData
 * for one drive, and BIOSPwd converts passwords between SecureString and string and can zero a
 * plain string in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Provider;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Security;
using Dll_CLI;
using Torritix.Smbios.PowerShell.Dsmb;


namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// class representing the information about BIOS attribute, does not include HDD and Secure passwords, 
    /// for that, a different class is created
    /// </summary>
    public class SmbiosAttribute
    {
        // the internal variables to store the value and name of the attribute
        private string _name = null;
        /// <summary>
        /// Backs CurrentValue; it holds the value as text whatever the attribute's underlying type.
        /// </summary>
        private string _value = null;
        /// <summary>
        /// Format compares this marker only against the literal "NA"; null or any other text takes
        /// the first branch.
        /// </summary>
        private string _pldmconfigured = null;

        /// <summary>
        /// Sets the Attribute name and it's value and is PLDM configured
        /// </summary>
        /// <param name="name">name of the attribute</param>
        /// <param name="value">current value taken from the token value</param>
        /// <param name="ispldm">if attribute supported in PLDM or not</param>
        public SmbiosAttribute(string name, string value, string shortdesc, string ispldm,
            List<string> pv, List<string> upv, string help)
        {
            // The lists are stored by reference, not copied, so later changes the caller makes to
            // pv or upv show through PossibleValues and UnsupportedPossibleValues.
            _name = name;
            _value = value;
            _pldmconfigured = ispldm;
            _shortdesc = shortdesc;
            PossibleValues = pv;
            UnsupportedPossibleValues = upv;
            Description = help;
        }

        // attribute name
        public string Attribute
        {
            get => _name;
            set => _name = value;
        }

        // current value of the attribute
        public string CurrentValue
        {
            get => _value;
            set => _value = value;
        }

        // The Shortdescription and description to store the 
        // "DisplayName", "Help" attributes name from Configdata.xml

        private string _shortdesc = null;

        public string ShortDescription
        {
            get { return _shortdesc; }
            set { _shortdesc = value; }
        }

        /// <summary>
        /// The Possiblevalues of an attribute with "internal value". The possible
        /// values list is a list of string
        /// </summary>
        public List<string> PossibleValues { get; set; }

        /// <summary>
        /// The list of unsupportedvalues of an attribute, supported list of values from BIOS
        /// and hence values in harwdcoded to XML will create mismatch. This list will contain
        /// the unwanted values based on the underlying BIOS exe.
        /// </summary>
        public List<string> UnsupportedPossibleValues { get; set; }

        /// <summary>
        /// Attribute's overview
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Format the Smbios Attribute, which one we view on Powershell,
        /// </summary>
        /// <returns>Return formatted output</returns>
        public PSObject Format()
        {
            // Wrapping this object keeps every public property reachable by name, for example
            // through Select-Object or Format-List *, while the member set added below decides
            // which columns PowerShell shows when no format is asked for.
            PSObject result = new PSObject(this);

            // Add the property sets we want to be visible by default
            // including the ones we choose to dynamically add
            string[] propertySetNames = null;
            // Adding second property of column ShortDescription
            if (_pldmconfigured != "NA")
            {
                // Whichever branch runs, the default view gets the same three properties in the
                // same order, with ShortDescription as the second column.
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            else
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            // PowerShell's default formatter looks for a property set with exactly the name
            // DefaultDisplayPropertySet inside PSStandardMembers; under any other name the set
            // would be ignored and all properties would be listed.
            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 propertySetNames);

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            // Callers must write this wrapper, not the raw object, to the pipeline, or the
            // three-column default view is lost.
            return result;
        }

    }

    /// <summary>
    /// class representing a BIOS category, which is a folder of attributes on the drive
    /// </summary>
    public class SmbiosCategory
    {
        /// <summary>
        /// Sets the category's display name and its help text
        /// </summary>
        /// <param name="name">display name of the category</param>
        /// <param name="help">help text of the category</param>
        public SmbiosCategory(string name, string help)
        {
            Category = name;
            Description = help;
        }

        // category name
        public string Category { get; set; }

        // category's overview
        public string Description { get; set; }

        /// <summary>
        /// Format the Smbios Category, which one we view on Powershell,
        /// </summary>
        /// <returns>Return formatted output</returns>
        public PSObject Format()
        {
            PSObject result = new PSObject(this);

            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 new string[] { "Category", "Description" });

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            return result;
        }
    }

    /// <summary>
    /// This is the HDD info class which has name, his index, passwordprotected, 
    /// pending restart and admin-only-change information
    /// </summary>
    public class HDDInfo
    {
        // index of the HDD
        public int Index { get; set; }

        // HDD name
        public string HDDName { get; set; }

        // is HDD present
        public string Present { get; set; }

        // is HDD Password protected
        public string PwdProtected { get; set; }

        // is the system in pending restart stage
        public string PendingRestart { get; set; }

        // is the option that admin-only-change
        public string AdminOnlyChange { get; set; }

        // is the option that secure-erase-supported
        public string SecureEraseSupported { get; set; }

        // is the option that secure-erase-enabled
        public string SecureEraseEnabled { get; set; }

        /// <summary>
        /// Lets an HDDInfo be filled property by property; every string flag then stays null and
        /// Index stays 0 until it is set.
        /// </summary>
        public HDDInfo()
        { }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="ndx">HDD index</param>
        /// <param name="name">HDD name</param>
        /// <param name="isPwdProtected">Is HDD password protected</param>
        /// <param name="isPendingRestart">Is pending restart</param>
        /// <param name="adminOnlyChange">Is the flag set for admin-only change</param>
        /// <param name="secureEraseSupported">Is the flag set for secure-erase supported</param>
        /// <param name="secureEraseEnabled">Is the flag set for secure-erase enabled</param>
        /// <returns></returns>
        public HDDInfo(int ndx, string name, string isPresent, string isPwdProtected, string isPendingRestart,
            string adminOnlyChange, string secureEraseSupported, string secureEraseEnabled)
        {
            // Each argument is copied to its property unchanged; the flags stay strings, so no
            // parsing or validation happens here.
            Index = ndx;
            HDDName = name;
            Present = isPresent;
            PwdProtected = isPwdProtected;
            PendingRestart = isPendingRestart;
            AdminOnlyChange = adminOnlyChange;
            SecureEraseSupported = secureEraseSupported;
            SecureEraseEnabled = secureEraseEnabled;
        }

        /// <summary>
        /// Override the toString method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // PowerShell shows each element of an HDDsInfo CurrentValue array by its index alone,
            // so disks with Index 0 and 1 appear as 0 and 1 in the table cell.
            return Index.ToString();
        }
    }

    /// <summary>
    /// This is the HDDs info class contains all the HDDs info like index, name, 
    /// security, including attribute, shortdescription and a description
    /// </summary>
    public class HDDsInfo
    {
        public string Attribute { get; set; }                            // Attribute name
        public string Description { get; set; }                          // Attribute's overview
        /// <summary>
        /// Not set by the constructor, so it stays null until the caller assigns the disk array.
        /// </summary>
        public HDDInfo[] CurrentValue { get; set; }                      // Attribute's current value

        private string _pldmconfigured = null;
        private string _shortdesc = null;

        /// <summary>
        /// Constructor with parameters, for Description and ShortDescription
        /// </summary>
        public HDDsInfo(string name, string desc, string shortdesc, string pldmconfigured)
        {
            // Only the name, description, short description and display marker are captured here;
            // CurrentValue must be assigned separately.
            this.Attribute = name;
            this.Description = desc;
            _pldmconfigured = pldmconfigured;
            _shortdesc = shortdesc;
        }

        public string ShortDescription
        {
            get { return _shortdesc; }
            set { _shortdesc = value; }
        }

        /// <summary>
        /// Service to format the HDDinfo for table output format
        /// </summary>
        /// <returns>returns the formatted PSObject</returns>
        public PSObject Format()
        {
            // Builds the same three-column default view as SmbiosAttribute.Format; the HDDInfo
            // entries in CurrentValue render through their ToString, which gives only their index.
            PSObject result = new PSObject(this);

            // Add the property sets we want to be visible by default
            // including the ones we choose to dynamically add
            string[] propertySetNames = null;
            // ShortDescription is the second property in the formatting
            if (_pldmconfigured != "NA")
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            else
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 propertySetNames);

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            return result;
        }
    }


    /// <summary>
    /// Class represents the boot device info for the BootDevices bootsequence Bios attribute
    /// </summary>
    public class BootDevice
    {
        public string DeviceName { get; set; }                  // device name, Display name
        /// <summary>
        /// Held as a byte, so device numbers are limited to 0 through 255.
        /// </summary>
        public byte DeviceNumber { get; set; }            // Device number, isactive value
        public string ShortForm { get; set; }                    // ShortDescription
        /// <summary>
        /// Kept as a string rather than a bool, so its text is shown as given.
        /// </summary>
        public string IsActive { get; set; }

        // default constructor
        public BootDevice()
        { }
    }


    /// <summary>
    /// The overall BootDeviceSequence class containing the current value of the attribute
    /// as BootDevice as a array
    /// </summary>
    public class BootDeviceSequence
    {
        public string Attribute { get; set; }              // name, the Attribute
        public string Description { get; set; }            // Description
        /// <summary>
        /// Starts null; the constructor does not fill it, so the boot order must be assigned after
        /// construction.
        /// </summary>
        public BootDevice[] CurrentValue { get; set; }     // current Boot Device Value

        private string _pldmconfigured = null;
        private string _shortdesc = null;

        /// <summary>
        /// The constructor generates properties with values, for Description and ShortDescription
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="desc">Description</param>
        /// <param name="shortdesc">Short Description</param>
        /// <param name="pldmconfigured">Is PLDM configured</param>
        public BootDeviceSequence(string name, string desc, string shortdesc, string pldmconfigured)
        {
            // Stores only the descriptive fields; CurrentValue is left for the caller to fill.
            this.Attribute = name;
            this.Description = desc;
            _pldmconfigured = pldmconfigured;
            _shortdesc = shortdesc;
        }

        public string ShortDescription
        {
            get { return _shortdesc; }
            set { _shortdesc = value; }
        }

        /// <summary>
        /// The Format function, which constructs the member1 as Shortdescription as second column,
        /// part of the format data, for the ps1xml file
        /// </summary>
        /// <returns>the formatted output poweshell object</returns>
        public PSObject Format()
        {
            // Same default-view construction as the other Format methods; BootDevice has no
            // ToString override, so each device in the CurrentValue cell is shown by PowerShell's
            // default object rendering.
            PSObject result = new PSObject(this);

            // Add the property sets we want to be visible by default
            // including the ones we choose to dynamically add
            string[] propertySetNames = null;
            // Adding second property of column ShortDescription
            if (_pldmconfigured != "NA")
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            else
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 propertySetNames);

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            return result;
        }
    }


    /// <summary>
    /// The PeakShiftDayConfig class containing the Attribute, Valuetype, CurrentValue struct (possible values)
    /// and the ScalarIncrement, sothat it can be displayed accordingly
    /// </summary>
    public class PeakShiftDayConfig
    {
        /// <summary>
        /// All four schedule fields are plain strings, so no time format or range is enforced here.
        /// </summary>
        public string Day { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string ChargeStartTime { get; set; }

        /// <summary>
        /// Returning Day makes an array of these objects show as a list of day names in the
        /// CurrentValue column.
        /// </summary>
        public override string ToString()
        {
            return Day;
        }

        public PeakShiftDayConfig() { }
    }


    /// <summary>
    /// The overall PeakShiftConfiguration class containing the current value as struct of days and time of peakshift
    /// </summary>
    public class PeakShiftConfiguration
    {
        public string Attribute { get; set; }              // name, the Attribute
        public string Description { get; set; }            // Description
        /// <summary>
        /// Null until the caller assigns the per-day entries.
        /// </summary>
        public PeakShiftDayConfig[] CurrentValue { get; set; }      // current Values

        private string _pldmconfigured = null;
        private string _shortdesc = null;

        /// <summary>
        /// The constructor generates properties with values. for Description and ShortDescription
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="desc">Description</param>
        /// <param name="shortdesc">Short Description</param>
        /// <param name="pldmconfigured">Is PLDM configured</param>
        public PeakShiftConfiguration(string name, string desc, string shortdesc, string pldmconfigured)
        {
            // Only the descriptive fields are set; the schedule array is assigned afterwards.
            this.Attribute = name;
            this.Description = desc;
            _pldmconfigured = pldmconfigured;
            _shortdesc = shortdesc;
        }

        public string ShortDescription
        {
            get { return _shortdesc; }
            set { _shortdesc = value; }
        }

        /// <summary>
        /// The Format function, which constructs the member1 as Shortdescription as second column,
        /// part of the format data, for the ps1xml file
        /// </summary>
        /// <returns>the formatted output poweshell object</returns>
        public PSObject Format()
        {
            // Builds the three-column default view; each day in CurrentValue renders through its
            // ToString, which gives the day name.
            PSObject result = new PSObject(this);

            // Add the property sets we want to be visible by default
            // including the ones we choose to dynamically add
            string[] propertySetNames = null;
            // Adding second property of column ShortDescription
            if (_pldmconfigured != "NA")
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            else
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 propertySetNames);

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            return result;
        }

    }

    /// <summary>
    /// The AdvBatteryDayConfig class contains the attribute, valuetype and possible values
    /// with an index and value for viewing
    /// </summary>
    public class AdvBatteryDayConfig
    {
        /// <summary>
        /// Stored as plain strings without checking any time format.
        /// </summary>
        public string Day { get; set; }
        public string BeginningOfDay { get; set; }
        public string WorkPeriod { get; set; }

        /// <summary>
        /// Lets the CurrentValue column of AdvancedBatteryConfiguration show one day name per
        /// entry.
        /// </summary>
        public override string ToString()
        {
            return Day;
        }

        public AdvBatteryDayConfig() { }
    }

    /// <summary>
    /// The overall AdvancedBatteryConfiguration class, which contains all the days configurations
    /// </summary>
    public class AdvancedBatteryConfiguration
    {
        public string Attribute { get; set; }              // name, the Attribute
        public string Description { get; set; }            // Description
        /// <summary>
        /// Null until the caller assigns the per-day entries.
        /// </summary>
        public AdvBatteryDayConfig[] CurrentValue { get; set; }        // current Value

        private string _pldmconfigured = null;
        private string _shortdesc = null;

        /// <summary>
        /// The constructor generates properties with values.for Description and ShortDescription
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="desc">Description</param>
        /// /// <param name="shortdesc">Short Description</param>
        /// <param name="pldmconfigured">Is PLDM configured</param>
        public AdvancedBatteryConfiguration(string name, string desc, string shortdesc, string pldmconfigured)
        {
            // The per-day array is not set here and must be assigned by the caller.
            this.Attribute = name;
            this.Description = desc;
            this._pldmconfigured = pldmconfigured;
            _shortdesc = shortdesc;
        }

        public string ShortDescription
        {
            get { return _shortdesc; }
            set { _shortdesc = value; }
        }

        /// <summary>
        /// The Format function, which constructs the member1 as Shortdescription as second column,
        /// part of the format data, for the ps1xml file
        /// </summary>
        /// <returns>the formatted output poweshell object</returns>
        public PSObject Format()
        {
            // Same three-column default view as the other configuration classes; the days render
            // through their ToString, which gives the day name.
            PSObject result = new PSObject(this);

            // Add the property sets we want to be visible by default
            // including the ones we choose to dynamically add
            string[] propertySetNames = null;
            // Adding second property of column ShortDescription
            if (_pldmconfigured != "NA")
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            else
            {
                propertySetNames = new string[] { "Attribute", "ShortDescription", "CurrentValue" };
            }
            PSPropertySet defaultDisplaySet = new PSPropertySet("DefaultDisplayPropertySet",
                                                                 propertySetNames);

            // The PSStandardMembers is how PowerShell knows about
            // intrinsic formatting on objects
            PSMemberInfo[] standardMembers = new PSMemberInfo[] { defaultDisplaySet };

            // Apply the PSStandardMembers to the outer object
            result.Members.Add(new PSMemberSet("PSStandardMembers", standardMembers));

            return result;
        }

    }


    /// <summary>
    /// The Dependency is determined by this structure
    /// </summary>
    public struct Dependency
    {
        /// <summary>
        /// Gets the deptype.
        /// </summary>
        public DependencyType deptype;

        /// <summary>
        /// Gets or Sets the attname.
        /// </summary>
        public string attname;

        /// <summary>
        /// Gets or Sets attvalue.
        /// </summary>
        public string attvalue;

        /// <summary>
        /// The Dependency instance is created with
        /// the type name and value from XML.
        /// </summary>
        /// <param name="type">type of dependency</param>
        /// <param name="name">dependent attribute name</param>
        /// <param name="value">the attribute value, for which this dependency is applicable</param>
        public Dependency(DependencyType type, string name, string value)
        {
            // A Dependency created with default instead of this constructor holds the zero value
            // of DependencyType and null name and value.
            deptype = type;
            attname = name;
            attvalue = value;
        }
    }

    /// <summary>
    /// This Attribute class is used while parsing the BIOS.XML file, storing temporary
    /// values obtained from Firmware about an attribute.
    /// </summary>
    public class Attribute
    {
        // The BIOS.Xml generated from MOF file
        private ConfigDataConfigDataEntryFormSetFormConfigItem _cfgitem;

        // read function CFG string, required to get the value
        private CallingInterfaceFunction _callingIntfRead;
        
        // write function CFG string, required to set the value
        private CallingInterfaceFunction _callingIntfWrite;

        /// <summary>
        /// Filled by ExtractFields from a Dynamic BiosMapping, at the same moments as the two
        /// calling-interface fields above, with the same class, select and op values.
        /// </summary>
        private BiosMappingDynamic _biosMappingDynamic;
        /// <summary>
        /// Set to Invalid with empty strings only by the cfgitem constructor; the parameterless
        /// constructor leaves it at the struct default.
        /// </summary>
        private Dependency _dependencyReadOnlyIf;
        /// <summary>
        /// Written by ExtractFields when the item has a ReadOnlyIfNot element; otherwise it stays
        /// at the struct default.
        /// </summary>
        private Dependency _dependencyReadOnlyIfNot;

        /// <summary>
        /// Must be assigned before ExtractFields meets a value with a non-null token, because that
        /// path calls ManagedWrapper through it without a null check.
        /// </summary>
        internal TorritixSmbiosDriveInfo DriveInfo;

        /// <summary>
        /// List of dependencies the attribute has.
        /// </summary>
        private List<Dependency> _dependencyList = new List<Dependency>();

        // Internal vales that Attribute can support, from XML file
        private List<string> _possibleValuesInternal = new List<string>();

        // Display values that Attribute can support, from XML file
        private List<string> _possibleValuesDisplay = new List<string>();

        // Internal vales that Attribute doesn't support
        private List<string> _unsupportedPossibleValuesInternal = new List<string>();

        // Display values that Attribute doesn't support
        private List<string> _unsupportedPossibleValuesDisplay = new List<string>();

        /// <summary>
        /// The default constructor
        /// </summary>
        public Attribute()
        {
        }

        /// <summary>
        /// The constructor with ConfigDataConfigDataEntryFormSetFormConfigItem type
        /// </summary>
        /// <param name="cfgitem">an instance of the xml config item</param>
        public Attribute(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            // ExtractFields reads this item, so an Attribute built with the parameterless
            // constructor has a null item and cannot be extracted.
            _cfgitem = cfgitem;
            // Marks the ReadOnlyIf dependency as Invalid with empty name and value before any
            // extraction.
            _dependencyReadOnlyIf = new Dependency(DependencyType.Invalid, string.Empty, string.Empty);
        }

        /// <summary>
        /// Attribute name, as in BIOS.xml file <!ELEMENT Name (#PCDATA)>
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Set from the AliasName element; it stays null when the item has none.
        /// </summary>
        public string AliasName { get; private set; }

        /// <summary>
        /// Name that will be displayed like in the System Setup, coming from Config data from BIOS.xml file
        /// typically from element <!ELEMENT DisplayName (#PCDATA)>
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Help string of an attribute in BIOS.xml <!ELEMENT Help (#PCDATA)>
        /// </summary>
        public string Help { get; private set; }

        /// <summary>
        /// Gets the Read Interface as CalliningInterfaceFunction type
        /// </summary>
        /// <returns></returns>
        public CallingInterfaceFunction CallingIntfToRead
        {
            // Returns the read entry that ExtractFields recorded for ops containing Read or Get;
            // the empty private setter ignores any assignment.
            get => _callingIntfRead; private set { }
        }
        /// <summary>
        /// Gets the Set interface as CallingInterfaceFunction type
        /// </summary>
        /// <returns></returns>
        public CallingInterfaceFunction CallingIntfToWrite
        {
            // Returns the write entry recorded for ops containing Write, Change or Set; the empty
            // private setter ignores any assignment.
            get => _callingIntfWrite; private set { }
        }

        /// <summary>
        /// Gets the readers and setters as biosmappingdynamic type
        /// </summary>
        /// <returns></returns>
        public BiosMappingDynamic BiosMappingCI
        {
            // Holds both the read and write entries together, copied from the same CI elements as
            // the two calling-interface properties.
            get => _biosMappingDynamic; private set { }
        }

        /// <summary>
        /// Gets possiblevalues with the internal Value 
        /// </summary>
        public List<string> PossibleValuesInternal
        {
            // Returns the live list, so changes made through this getter alter the attribute's own
            // values.
            get => _possibleValuesInternal; private set { }
        }

        /// <summary>
        /// Gets possiblevalues with the display Value 
        /// </summary>
        public List<string> PossibleValuesDisplay
        {
            // Fills in step with PossiblValuesInternal when Value and DisplayValue elements
            // alternate; an unsupported token moves one entry from each list.
            get => _possibleValuesDisplay; private set { }
        }

        /// <summary>
        /// Gets Unsupportedpossiblevalues with values not supported by the system err API
        /// with internal value 
        /// </summary>
        public List<string> UnsupportedPossibleValuesInternal
        {
            // May be the list object taken straight from an UnsupportedPossibleValue element, with
            // values from token checks appended to it.
            get => _unsupportedPossibleValuesInternal; private set { }
        }

        /// <summary>
        /// Gets Unsupportedpossiblevalues with values not supported by the system err API
        /// with display value
        /// </summary>
        public List<string> UnsupportedPossibleValuesDisplay
        {
            // Gets its entries only from token checks in ExtractFields, never from an
            // UnsupportedPossibleValue element.
            get => _unsupportedPossibleValuesDisplay; private set { }
        }

        /// <summary>
        /// Gets ReadonlyIf dependency.
        /// </summary>
        /// <returns></returns>
        public Dependency DependencyReadOnlyIf
        {
            // Returns a copy of the struct, so changing its fields does not change the attribute.
            get { return _dependencyReadOnlyIf; }
            private set { }
        }
        /// <summary>
        /// Gets ReadOnlyIfNot dependency 
        /// </summary>
        /// <returns></returns>
        public Dependency DependencyReadOnlyIfNot
        {
            // Holds the ReadOnlyIfNot dependency that was read last, or the struct default if
            // there was none.
            get { return _dependencyReadOnlyIfNot; }
            private set { }
        }
        /// <summary>
        /// Sets and extracts the required fields from the XML config file elements
        /// and assigns to the Name, AliasName, DisplayName, Help, Names in 
        /// various calling interface protocols, BiosMapping information, PossibleValuesInternal,
        /// PossibleValuesDisplay, Dependencies etc.,
        /// </summary>
        public void ExtractFields()
        {
            // Items and ItemsElementName are parallel arrays from the XML serializer's choice
            // pattern: the element name at index i tells which element type Items[i] holds.
            for (int i = 0; i < _cfgitem.Items.Length; i++)
            {
                // This is a separate if rather than part of the else-if chain, so the same index
                // is still tested against the other element names below.
                if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.UnsupportedPossibleValue)
                {
                    // Replaces the whole internal unsupported list with the deserialized object,
                    // which must be a List<string>; values that an earlier ValueStruct moved there
                    // are lost if this element comes later.
                    _unsupportedPossibleValuesInternal = (List<string>)_cfgitem.Items[i];
                }

                // Uses ToString on the stored object, so the name is whatever text the serializer
                // kept for the Name element.
                if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.Name)
                {
                    Name = _cfgitem.Items[i].ToString();
                }
                else if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.AliasName)
                {
                    AliasName = _cfgitem.Items[i].ToString();
                }
                else if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                {
                    // DisplayName and Help are wrapper objects whose text sits in Value, unlike
                    // Name and AliasName, which are read with ToString.
                    DisplayName = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)_cfgitem.Items[i]).Value;
                }
                else if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.Help)
                {
                    Help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)_cfgitem.Items[i]).Value;
                }
                else if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.BiosMapping)
                {
                    // Only a BiosMapping of type Dynamic is unpacked below; any other type leaves
                    // the calling-interface fields at their defaults.
                    ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping bmform = (ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping)_cfgitem.Items[i];

                    // After 1.0, the configData.xml is modified to suit the new system config driver, the items inside the BiosMapping Type within ConfigItem
                    // is modified from "CI | Static" to "CI | Dynamic | Static", so now BiosMapping type can contain additional items in ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping
                    // structure. If the type is "Dynamic" expect many CI elements in the same ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping object.

                    ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingCI[] ciarray = bmform.CI;
                    
                    // A null CI array is skipped; with several CI elements, later read or write
                    // entries overwrite earlier ones of the same kind.
                    if(bmform.Type == "Dynamic" && null != ciarray)
                    {
                        //read and write attribute will have different token ids. When reading from BIOS, the token id maps to the getter 
                        //And when writing it maps to the write function. Hence we need to separate them out.
                        foreach (ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingCI item in ciarray)
                        {
                            // Every CI element needs an op, because Contains is called on it
                            // without a null check.
                            string cbOp = item.op;
                            // The write test runs first and is case-sensitive, so an op such as
                            // GetSetting, which contains Set, is stored as the write function; an
                            // op containing none of the five words is ignored.
                            if (cbOp.Contains("Write") || cbOp.Contains("Change") || cbOp.Contains("Set"))
                            {
                                _biosMappingDynamic.ciWrite.cbClass = item.cbClass;
                                _biosMappingDynamic.ciWrite.cbSelect = item.cbSelect;
                                _biosMappingDynamic.ciWrite.function = item.op;

                                _callingIntfWrite.cbClass = item.cbClass;
                                _callingIntfWrite.cbSelect = item.cbSelect;
                                _callingIntfWrite.function = item.op;
                            }
                            else if(cbOp.Contains("Read") || cbOp.Contains("Get"))
                            {
                                // The read entry is written to both the mapping struct and the
                                // read calling interface so that either property gives the same
                                // getter.
                                _biosMappingDynamic.ciRead.cbClass = item.cbClass;
                                _biosMappingDynamic.ciRead.cbSelect = item.cbSelect;
                                _biosMappingDynamic.ciRead.function = item.op;

                                _callingIntfRead.cbClass = item.cbClass;
                                _callingIntfRead.cbSelect = item.cbSelect;
                                _callingIntfRead.function = item.op;
                            }
                        }
                    }
                }


                // checking unsupported values in the Xml list and removing them from the list
                // to get the supported list of values from the BIOS

                string val = string.Empty;
                // val and dis are reset for each top-level element but keep their last values
                // across a ValueStruct's children, so a token check acts on the Value and
                // DisplayValue seen just before it.
                string dis = string.Empty;
                // Holds the parsed token of the current value; 0 is only a starting value before
                // parsing.
                ushort tokenid = 0;

                // Adding the possible Values
                if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.ValueStruct)
                {
                    // Min tracking is per ValueStruct: a Min element must come before the
                    // BiosMapping it should apply to, and once seen it applies to every later
                    // mapping in the same struct.
                    bool valueStructHasMin = false;
                    // Starts at uint.MaxValue, but the range check runs only after a Min element
                    // has set the flag.
                    uint valueStructMin = uint.MaxValue;

                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct valStruct = (ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)_cfgitem.Items[i];
                    // Children are handled in document order, which is what pairs each BiosMapping
                    // with the Value, DisplayValue and Min that came before it.
                    for (int j = 0; j < valStruct.Items.Length; j++)
                    {
                        if (valStruct.ItemsElementName[j] == ItemsChoiceType.Value)
                        {
                            val = valStruct.Items[j].ToString();
                            // Added before its token is checked, so an unsupported value first
                            // enters the list and is then removed again.
                            _possibleValuesInternal.Add(val);
                        }
                        else if (valStruct.ItemsElementName[j] == ItemsChoiceType.Min)
                        {
                            valueStructHasMin = true;
                            // If the text does not parse, TryParse sets valueStructMin to 0 while
                            // the flag stays true, so the range check uses 0.
                            UInt32.TryParse(valStruct.Items[j].ToString(), out valueStructMin);
                        }
                        else if (valStruct.ItemsElementName[j] == ItemsChoiceType.DisplayValue)
                        {
                            // Display values are collected in step with internal values, so
                            // entries at the same position describe the same choice.
                            dis = ((ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue)valStruct.Items[j]).Value;
                            _possibleValuesDisplay.Add(dis);
                        }

                        else if (valStruct.ItemsElementName[j] == ItemsChoiceType.BiosMapping)
                        {
                            // The token must be a hexadecimal string with a two-character prefix;
                            // for example "0x0010" becomes "0010" and parses to 16, while text
                            // shorter than two characters would make Remove throw.
                            string token = ((ConfigDataConfigDataEntryFormSetFormConfigItemValueStructBiosMapping)valStruct.Items[j]).TokenID;
                            // Null token is returned by sysCfg, so check for null token
                            if (token != null)
                            {
                                // this is for unsupported removal
                                // remove the leading 0x chars
                                token = token.Remove(0, 2);

                                // take out the ushort value out of the token string
                                tokenid = ushort.Parse(token, System.Globalization.NumberStyles.AllowHexSpecifier);

                                // if the token is unsupported, remove the possibel value from the possible values list beforehand itself.
                                if (!DriveInfo.ManagedWrapper.IsTokenSupported(tokenid))
                                {
                                        // the ps item, then remove the unsupported value from the possiblevalues and add it to the unsupported list
                                        _possibleValuesInternal.Remove(val);
                                        // List.Remove drops only the first matching entry, so when
                                        // values repeat the earliest copy is moved.
                                        _possibleValuesDisplay.Remove(dis);

                                        // The internal and display values are moved as a pair so
                                        // the two unsupported lists stay aligned like the
                                        // supported ones.
                                        _unsupportedPossibleValuesInternal.Add(val);
                                        _unsupportedPossibleValuesDisplay.Add(dis);
                                }
                                // if the token is not supported against the token value range, remove the possible value, add it to unsupported list
                                // this is required for:
                                // AdminLockoutFeature where ConfigData indicates supported values of 0 and 1. But firmware supports only value as 0
                                // HDDEraseOption where ConfigData indicates supported values of 0, 1 and 2. But firmware supports only values as 0 and 1
                                else
                                {
                                    // Without a Min element for this value struct, a supported
                                    // token is accepted and its range is not checked.
                                    if (valueStructHasMin == true)
                                    {
                                        // These defaults apply only if GetMinMaxValue does not
                                        // overwrite them, which would allow the full uint range.
                                        uint tokenMin = 0;
                                        uint tokenMax = UInt32.MaxValue;

                                        //This is a generic condition where we are verifying if sysCfg is supporting the min and max token values which we would have already assigned in the configData.xml
                                        DriveInfo.ManagedWrapper.GetMinMaxValue(tokenid, ref tokenMin, ref tokenMax);
                                        {
                                            // The value is rejected when the config minimum lies
                                            // outside the firmware range; for example, with
                                            // firmware range 0 to 1 and a config Min of 2, the
                                            // test 2 > 1 is true and the value moves to the
                                            // unsupported lists.
                                            if (tokenMin > valueStructMin || valueStructMin > tokenMax)
                                            {
                                                _possibleValuesInternal.Remove(val);
                                                _possibleValuesDisplay.Remove(dis);

                                                _unsupportedPossibleValuesInternal.Add(val);
                                                _unsupportedPossibleValuesDisplay.Add(dis);
                                            }
                                        }
                                    }
                                } // end of else, which checks if the min max
                            } // if token is null
                        } // BiosMapping token else if
                    }
                } // End of ValueStruct else if
                // Adding the dependencies tags
                else if (_cfgitem.ItemsElementName[i] == ItemsChoiceType1.Dependencies)
                {
                    // The same item is cast to the Dependencies type twice, once for each kind of
                    // dependency.
                    ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIf[] readonlyif =
                        ((ConfigDataConfigDataEntryFormSetFormConfigItemDependencies)
                        _cfgitem.Items[i]).ReadOnlyIf;

                    ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIfNot readonlyifnot =
                        ((ConfigDataConfigDataEntryFormSetFormConfigItemDependencies)
                        _cfgitem.Items[i]).ReadOnlyIfNot;

                    // ReadOnlyIf can repeat, so every entry is appended to the dependency list in
                    // order; none of them is stored in the ReadOnlyIf field.
                    if (readonlyif != null)
                    {
                        foreach (ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesReadOnlyIf rif in readonlyif)
                        {
                            // Each entry keeps the name of the other attribute and the value of it
                            // that triggers read-only.
                            _dependencyList.Add(new Dependency(DependencyType.ReadonlyIf, rif.Name, rif.Value));
                        }
                    }

                    if (readonlyifnot != null)
                    {
                        // There is at most one ReadOnlyIfNot per Dependencies element; it goes
                        // into the list and also into the dedicated field.
                        _dependencyList.Add(new Dependency(DependencyType.ReadonlyIfNot, readonlyifnot.Name, readonlyifnot.Value));
                        // If more than one Dependencies element carries a ReadOnlyIfNot, the field
                        // keeps the last one and the list holds them all.
                        _dependencyReadOnlyIfNot.deptype = DependencyType.ReadonlyIfNot;
                        _dependencyReadOnlyIfNot.attname = readonlyifnot.Name;
                        _dependencyReadOnlyIfNot.attvalue = readonlyifnot.Value;
                    }
                } // end of dependencies else-if
            } // end of for
        } // ExtractFields
    }//end of class Attribute





    /// <summary>
    ///  Methods for String decryption using functions of Marshal class.
    /// </summary>
    internal static class BIOSPwd
    {
        /// <summary>
        /// ToUnsecureString() is extension method of the SecureString class,
        /// since the popular extension methods ToUnSecureString() and
        /// ToSecureString() are missing from standard .NET classes
        /// </summary>
        public static string ToUnsecureString(this SecureString secureString)
        {
            // A null SecureString gives a null string instead of an exception.
            if (secureString == null)
            {
                return null;
            }

            // Starts at IntPtr.Zero so the finally block has a defined value to pass even if the
            // copy to unmanaged memory fails.
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                // Get the SecureString stored in the heap of unmanaged process as unicode string
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);

                // Create managed string instance from unmanaged SecureString 
                String uString = Marshal.PtrToStringUni(unmanagedString);
                // The returned managed string is a normal copy that the finally block does not
                // clear; the caller can wipe it with ClearString once done.
                return uString;
            }
            finally
            {
                // Release the allocated unmanaged string SecureString
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Clear a string to eliminite any cache is system.
        /// </summary>
        public static void ClearString(String sensitive)
        {
            // Null and empty strings have nothing to overwrite, and pinning is skipped for them.
            if (string.IsNullOrEmpty(sensitive))
            {
                return;
            }

            // Pinning keeps the garbage collector from moving the string while its characters are
            // written through a raw address.
            GCHandle pinnedPayload = GCHandle.Alloc(sensitive, GCHandleType.Pinned);
            try
            {
                // The address points at the first UTF-16 character of the string's data.
                IntPtr pinnedPayloadPtr = pinnedPayload.AddrOfPinnedObject();
                for (int i = 0; i < sensitive.Length; i++)
                {
                    // Each char is two bytes, so for "abc" zeros are written at byte offsets 0, 2
                    // and 4; Length counts UTF-16 units, so both halves of a surrogate pair are
                    // cleared.
                    Marshal.WriteInt16(pinnedPayloadPtr, i * sizeof(char) /* Unicode Char */, 0);
                }
            }
            finally
            {
                // The handle is freed in finally so the string is unpinned even if a write throws.
                pinnedPayload.Free();
            }
        }

        /// <summary>
        /// The ToSecureString() extension methods, SecureString.AppendChar antipatterns were
        /// ignored only because seed initialization for the unsecure string is done
        /// before the loop itself and nothing else is performed in the loop.
        /// </summary>
        /// <param name="unsecureString"></param>
        /// <returns></returns>
        public static SecureString ToSecureString(this string unsecureString)
        {
            // Unlike ToUnsecureString, a null input throws here instead of returning null.
            if (unsecureString == null)
            {
                throw new ArgumentNullException("unsecureString");
            }

            // Aggregate starts from one new SecureString, AppendChar adds each character in order
            // and MakeReadOnly runs once at the end; for "ab" that is two appends and then a
            // read-only lock, and an empty string gives an empty read-only SecureString.
            return unsecureString.Aggregate(
                new SecureString(),
                AppendChar,
                MakeReadOnly);
        }

        /// <summary>
        /// Makes secure strings read only
        /// </summary>
        /// <param name="ss"></param>
        /// <returns></returns>
        private static SecureString MakeReadOnly(SecureString ss)
        {
            // Once read-only, the SecureString throws on any further change, so callers get a
            // fixed value.
            ss.MakeReadOnly();
            return ss;
        }

        /// <summary>
        /// Appends secure chars
        /// </summary>
        /// <param name="ss"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private static SecureString AppendChar(SecureString ss, char c)
        {
            // Returns the same instance so Aggregate can pass it on as the running value.
            ss.AppendChar(c);
            return ss;
        }
    }



    /// <summary>
    /// The provider data that will remain as a member of every drive instance.
    /// </summary>
    internal class TorritixSmbiosDriveInfo : PSDriveInfo
    {
        // managed wrapper, which gets and sets the Bios attributes
        private BIOSWrapper managedwrapper;

        // based on the scalar increment, the wakeonac value to be changed.
        bool _acrcvry_wakeonac_flag = false;

        // based on the Internal value and Supportcores1 token designation, the
        // cpucore token value and possiblevalues in BIOS, should be decided.
        bool _cpuCore_TokenSupported_Flag;

        // BIOS.Xml is having possiblevalues in decimal for least, while CMOS
        // values are in hex. We are having this flag to convert the Token field to 
        // hex format, when there is a scalar increment to the value.
        bool _multiCoreSupport_Cores1_token_flag;

        // BIOS.Xml is giving max length in decimal, while the firmware expection
        // hex value as the max length, hence the conversion
        ulong _assetTag_MaxLength;

        // List of attributes using PLDM configuration and supported.
        List<String> attributeUsingPLDM;

        // The Config data of session.
        public ConfigData cfgdata;

        ///<summary>
        /// Gets the Write AC flag
        /// based on the scalar increment, the ac wakeon value to be enabled or disabled
        /// </summary>
        public bool Acrcvry_Wakeonac_Flag
        {
            // The flag is only stored here; whatever reads it decides what it means.
            get => _acrcvry_wakeonac_flag;
            set => _acrcvry_wakeonac_flag = value;
        }

        /// <summary>
        /// Gets the CPUCORE flag
        /// based on the internal value and Supportcores1 token designation, the
        /// cpucore token value and possiblevalues in BIOS, should be decided.
        /// </summary>
        public bool CpuCore_TokenSupported_Flag
        {
            // Plain storage with no logic; its default is false until set.
            get => _cpuCore_TokenSupported_Flag;
            set => _cpuCore_TokenSupported_Flag = value;
        }

        /// <summary>
        /// Gets the multicore and multicore token
        /// BIOS.Xml is having possiblevalues in decimal for least, while CMOS
        /// values are in hex. We are having this flag to convert the Token field to 
        /// hex format, when there is a scalar increment to the value.
        /// </summary>
        public bool MultiCoreSupport_Cores1_Token_Flag
        {
            // Plain storage with no logic; its default is false until set.
            get => _multiCoreSupport_Cores1_token_flag;
            set => _multiCoreSupport_Cores1_token_flag = value;
        }

        /// <summary>
        /// Gets the Max Asset tag value
        /// TokenLength is taken from BIOS.Xml where value is in decimal but sysCfg Firmware
        /// expecting a hex value. Hence, the conversion.
        /// </summary>
        public ulong AssetTag_MaxLength
        {
            // Holds the asset tag length limit as a ulong and starts at 0 until assigned.
            get => _assetTag_MaxLength;
            set => _assetTag_MaxLength = value;
        }

        /// <summary>
        /// Gets the List of attributeUsingPLDM
        /// </summary>
        public List<string> AttributeUsingPLDM
        {
            // The list is returned and replaced by reference and stays null until assigned.
            get { return attributeUsingPLDM; }
            set { attributeUsingPLDM = value; }
        }

        /// <summary>
        /// Constructor for DriveInfo
        /// PSProvider expects we make a copy of the Parameter
        /// before we use it
        /// </summary>
        /// <param name="driveinfo"></param>
        public TorritixSmbiosDriveInfo(PSDriveInfo driveinfo) : base(driveinfo)
        {
            // The base constructor copies the given drive's settings; each drive then gets its own
            // wrapper and empty ConfigData, which later code fills.
            managedwrapper = new BIOSWrapper();
            cfgdata = new ConfigData();
        }

        /// <summary>
        /// Release TorritixSMBios DriveInfo Obects.
        /// </summary>
        public void Release_TorritixSmbiosDriveInfo_Objects()
        {
            // A released drive has a null wrapper, so a second call skips straight to clearing
            // cfgdata.
            if (managedwrapper != null)
            {
                try
                {
                    // Any exception from UnInitialize is swallowed so that release always
                    // finishes.
                    managedwrapper.UnInitialize();
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    // Cleared in finally so the wrapper reference is dropped whether or not
                    // UnInitialize succeeded.
                    managedwrapper = null;
                }
            }
            // Cleared even when the wrapper was already null, so after release both ManagedWrapper
            // and cfgdata are null.
            cfgdata = null;
        }

        /// <summary>
        /// The managed wrapper manip the bios attributes.
        /// </summary>
        public BIOSWrapper ManagedWrapper
        {
            // Attribute.ExtractFields reaches the wrapper through this property, so after release
            // it gets null and its token checks can no longer run.
            get => managedwrapper;
            set => managedwrapper = value;
        }


    }//End of class


}

//End of namespace
