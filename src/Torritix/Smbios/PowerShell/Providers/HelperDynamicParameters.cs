/*
 * Defines the dependency kinds a setting can have, and structs that describe how a setting maps to
 * firmware. A dynamic mapping pairs a read and a write call descriptor; a static mapping names one
 * SMBIOS table.
 */
using System;
using System.Management.Automation;
using System.Xml.Serialization;
using System.Security;
using Torritix.Smbios.PowerShell.Dsmb;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Invalid is the last member and stands apart from the three real dependency kinds.
    /// </summary>
    public enum DependencyType {
        ReadonlyIf,
        ReadonlyIfNot,
        SuppressIf,
        Invalid
    }

    public struct CallingInterfaceFunction
    {
        public UInt16 cbClass;
        public UInt16 cbSelect;
        public String function;
    }

    public struct BiosMappingDynamic
    {
        /// <summary>
        /// Writes and reads each have their own cbClass, cbSelect and function.
        /// </summary>
        public CallingInterfaceFunction ciWrite;
        public CallingInterfaceFunction ciRead;
    }

    public struct BiosMappingStatic
    {
        public int smbiosTableNumber;
    }
}
