/*
 * Declares the optional password and timing options that commands accept, as classes whose public
 * properties PowerShell binds from named arguments. PasswordParameter holds the current password
 * as plain text or as a SecureString. Each derived class inherits both and adds fields for one
 * kind of change: HDD passwords, PeakShift times or Advanced Battery Charge times. No option is
 * mandatory, so any property the caller leaves out stays null.
 */
using System.Management.Automation;
using System.Security;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Base options shared by every derived class, so each command built on them accepts -Password
    /// or -PasswordSecure, or their aliases.
    /// </summary>
    public class PasswordParameter
    {
        const string Plain = "Plain";
        const string Secret = "Secret";

        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password to validate.")]
        [Alias("pwd", "pw")]
        [ValidateNotNullOrEmpty()]
        public string Password { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password (secure) to validate.")]
        [Alias("pwds", "pws")]
        [ValidateNotNullOrEmpty()]
        public SecureString PasswordSecure { get; set; }
    }

    /// <summary>
    /// AdminPassword is a separate field from the inherited Password, because HDD password changes
    /// need the administrator password as well.
    /// </summary>
    public class HDDPasswordParameters : PasswordParameter
    {
        [Parameter(Mandatory = false, HelpMessage = "Only administrator can change HDD password.Provide Administrator password.")]
        [Alias("apwd", "apw")]
        [ValidateNotNullOrEmpty()]
        public string AdminPassword { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "ATA Maximum Security mode.")]
        [Alias("atms", "atm")]
        [ValidateNotNullOrEmpty()]
        public string ATAMaximumSecurityMode { get; set; }
    }
    public class PeakShiftParameters : PasswordParameter
    {
        /// <summary>
        /// The hh:mm format is stated only in help text; these attributes check only that a
        /// supplied value is non-null and non-empty.
        /// </summary>
        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty()]
        public string StartTime { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty()]
        public string EndTime { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty()]
        public string ChargeStartTime { get; set; }
    }

    public class AdvancedBatteryChargeParameters : PasswordParameter
    {
        /// <summary>
        /// BeginningOfDay and WorkPeriod can be given by the short aliases bod and wp.
        /// </summary>
        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for Advanced Battery Charge configuration.")]
        [Alias("bod")]
        [ValidateNotNullOrEmpty()]
        public string BeginningOfDay { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for Advanced Battery Charge configuration.")]
        [Alias("wp")]
        [ValidateNotNullOrEmpty()]
        public string WorkPeriod { get; set; }
    }
}
