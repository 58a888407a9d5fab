/*
 * Names the string error identifiers used by the provider and builds the "does not exist" message
 * for a missing category, attribute or value. ErrorIDs is a static set of constants, and
 * ProviderErrorCodes adds three numeric codes with a formatter.
 */
using System;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Each identifier's value is its own name, except PathNotFound, whose value carries the
    /// TorritixSmbios prefix. Renaming a value changes the identifier callers see, even when the
    /// constant name stays the same.
    /// </summary>
    static class ErrorIDs
    {
        public const String NullDrive = "NullDrive";
        public const String DefaultDriveInitFailed = "DefaultDriveInitFailed";
        public const String NoRoot = "NoRoot";

        public const String NewDriveNotSupported = "NewDriveNotSupported";

        public const String InvalidRootDirectory = "InvalidRootDirectory";

        public const String IxveVexDriveExpected = "IxveVexDriveExpected";

        public const String PathNotFound = "TorritixSmbiosPathNotFound";

        public const String InvalidPath = "InvalidPath";

        public const String SetItemForReadOnlyError = "SetItemForReadOnlyError";


        public const String InvalidPossibleValue = "InvalidPossibleValue";

        public const String FailedToSetAdminPassword = "FailedToSetAdminPassword";
        public const String PasswordSetButNotProvided = "PasswordSetButNotProvided";
        public const String NewPasswordNotInRange = "NewPasswordNotInRange";
        public const String InCorrectBootOrder = "InCorrectBootOrder";
        public const String MetaDataError = "MetaDataError";
        public const String SMBIOSWriteFailed = "SMBIOSWriteFailed";

        public const String InvalidDayOfWeek = "InvalidDayOfWeek";
        public const String InvalidTimeFormat = "InvalidTimeFormat";
        public const String InvalidPeakShiftTimes = "InvalidPeakShiftTimes";
        public const String NumberNotInRange = "NumberNotInRange";
        public const String NotValidNumber = "NotValidNumber";
        public const String StringLengthNotInRange = "StringLengthNotInRange";
        public const String InvalidPrimaryBatteryCustomChargeDifference = "InvalidPrimaryBatteryCustomChargeDifference";
        public const String InvalidSliceBatteryCustomChargeDifference = "InvalidSliceBatteryCustomChargeDifference";
        public const String PasswordProvidedIncorrectly = "PasswordProvidedIncorrectly";
        public const String UnsupportedColorName = "UnsupportedColorName";
        public const String InvalidCombinationOfNoColorAndSupportedColors = "InvalidCombinationOfNoColorAndSupportedColors";
        public const String DuplicateColorName = "DuplicateColorName";
        public const String OnlyOneColorAllowedForActiveColor = "OnlyOneColorAllowedForActiveColor";
        public const String InvalidRGBFormat = "InvalidRGBFormat";
        public const String NotValidNumberForRGB = "NotValidNumberForRGB";
        public const String NumberNotInRangeOfRGB = "NumberNotInRangeOfRGB";

        public const String RebootPendingForHDD = "RebootPendingForHDD";

        public const String AdminOnlyChangeHDD = "AdminOnlyChangeHDD";

        public const String ReadOnlyValue = "ReadOnlyValue";

        public const String SetNotAllowed = "SetNotAllowed";

    }

    /// <summary>
    /// The codes 1000 to 1002 follow the three levels a setting lookup can fail at: category,
    /// attribute and possible value.
    /// </summary>
    public class ProviderErrorCodes
    {
        //Invalid Attribute Category
        public const int ERROR_NO_CATEGORY_ = 1000;
        //Invalid Attribute Name
        public const int ERROR_NO_ATTRIBUTE = 1001;
        //Invalid Attribute Value
        public const int ERROR_NO_POSSIBLEVALUE = 1002;

        /// <summary>
        /// The message depends only on itemtype and name, and errorcode never changes it. For
        /// example, itemtype "Attribute" and name "X" give "Attribute X does not exist."
        /// </summary>
        public string ToString(int errorcode, string itemtype, string name)
        {
            string statusmsg = string.Empty;

            // The string.Empty given to statusmsg above is always replaced here before it is
            // returned.
            statusmsg = itemtype +" "+ name + " does not exist.";

            return statusmsg;
        }
    }
}
