/*
 * Declares the password-type codes and the levels of a provider path.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Xml.Serialization;
using System.Security;
using Torritix.Smbios.PowerShell.Dsmb;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Values run from 0 (NONE) to 7 (TRIPLE).
    /// </summary>
    public enum PWDTYPE
    {
        NONE        = 0,
        USER        = 1,
        ADMIN       = 2,
        BOTH        = 3,
        HDD         = 4,
        HDDandADMIN = 5,
        HDDandUSER  = 6,
        TRIPLE      =7

    } 

    /// <summary>
    /// Members follow path depth from drive down to attribute, numbered 0 to 3; Invalid takes 4.
    /// </summary>
    public enum PathType { 
        Drive = 0,
        Category,
        Subcategory,
        Attribute,
        Invalid }


}
