/*
 * End-to-end tests drive the provider only through PowerShell cmdlets, scripts and tab completion,
 * and check two things: the strings a script writes and the error ids it leaves on the error
 * stream. Run builds a new shell for every script, so a value set in one Run is never seen by
 * another. The tests expect each Run to start from the device's first values; AutoOnHour reads 7
 * in several tests even though other tests change it. AssertRefused pairs a refused change with a
 * read-back, showing that a rejected Set-Item leaves the old value in place.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using Xunit;

namespace Torritix.Smbios.PowerShell.Tests
{
    // Each test opens its own runspace, imports the built module from its output folder and runs
    // the cmdlets there, so the provider runs as PowerShell joins it, over the stand-in device.
    public class ProviderTests
    {
        /// <summary>
        /// The module folder comes from an AssemblyMetadata entry keyed ModuleFolder on this test
        /// assembly; Single throws when that entry is missing or repeated, so every test fails the
        /// same way.
        /// </summary>
        private static readonly string ModulePath = Path.Combine(
            typeof(ProviderTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ModuleFolder").Value,
            "Torritix.Smbios.PowerShell.Providers.dll");

        private static System.Management.Automation.PowerShell ImportedShell()
        {
            System.Management.Automation.PowerShell shell = System.Management.Automation.PowerShell.Create(InitialSessionState.CreateDefault2());
            // Invoke runs the import at once, so provider errors at load time surface here rather
            // than inside a test's own script.
            shell.AddCommand("Import-Module").AddArgument(ModulePath).Invoke();
            // Without this clear, the next AddScript would join the same pipeline and
            // Import-Module would run again, piped into the test's script.
            shell.Commands.Clear();
            return shell;
        }

        private static (Collection<PSObject> Output, List<ErrorRecord> Errors) Run(string script)
        {
            using (System.Management.Automation.PowerShell shell = ImportedShell())
            {
                Collection<PSObject> output = shell.AddScript(script).Invoke();
                // Only non-terminating errors land on this stream. A terminating error throws out
                // of Invoke and fails the test directly. Both collections are copied out before
                // the shell is disposed.
                return (output, shell.Streams.Error.ToList());
            }
        }

        private static string[] Strings(Collection<PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        // The error ids the provider gave, without the cmdlet that PowerShell appends after a comma.
        private static string[] ErrorIds(List<ErrorRecord> errors)
        {
            // For example, "NumberNotInRange,Microsoft.PowerShell.Commands.SetItemCommand" becomes
            // "NumberNotInRange".
            return errors.Select(e => e.FullyQualifiedErrorId.Split(',')[0]).ToArray();
        }

        private static void AssertRefused(string script, string errorId, string check, string expected)
        {
            // The change and its check run in one shell, so the check sees whatever the change
            // left behind.
            var result = Run(script + "; " + check);
            // Exactly one error is allowed: the refusal itself, with no side errors.
            Assert.Equal(new[] { errorId }, ErrorIds(result.Errors));
            // Last takes the check's output; Last throws if the script wrote nothing.
            Assert.Equal(expected, result.Output.Last().ToString());
        }

        [Fact]
        public void ImportModuleGivesTheDrive()
        {
            var result = Run("Get-PSDrive -PSProvider TorritixSmbiosProv");

            PSObject drive = Assert.Single(result.Output);
            Assert.Equal("TorritixSmbios", drive.Properties["Name"].Value);
            Assert.Equal(@"TorritixSmbios:\", drive.Properties["Root"].Value);
        }

        [Fact]
        public void RootListsTheCategories()
        {
            var result = Run(@"(Get-ChildItem TorritixSmbios:\).Category");

            Assert.Equal(
                new[] { "SystemInformation", "SystemConfiguration", "Security", "BootSequence", "PowerManagement", "ProcessorInformation" },
                Strings(result.Output));
        }

        [Fact]
        public void CategoryListsItsAttributes()
        {
            var result = Run(@"(Get-ChildItem TorritixSmbios:\SystemConfiguration).Attribute");

            Assert.Equal(new[] { "IntegratedNic", "AutoOnHour" }, Strings(result.Output));
        }

        [Fact]
        public void GetItemShowsCurrentAndPossibleValues()
        {
            var result = Run(@"Get-Item TorritixSmbios:\SystemConfiguration\IntegratedNic");

            PSObject item = Assert.Single(result.Output);
            Assert.Equal("Enabled", item.Properties["CurrentValue"].Value);
            // The wrapper lists only choices whose token the device supports, so the unsupported
            // choice appears only in its own property.
            Assert.Equal(new[] { "Disabled", "Enabled" }, (IEnumerable<string>)item.Properties["PossibleValues"].Value);
            Assert.Equal(new[] { "EnabledPxe" }, (IEnumerable<string>)item.Properties["UnsupportedPossibleValues"].Value);
        }

        [Fact]
        public void GetItemPropertyReturnsTheProperty()
        {
            var result = Run(@"(Get-ItemProperty TorritixSmbios:\SystemConfiguration\AutoOnHour -Name CurrentValue).CurrentValue
(Get-ItemProperty TorritixSmbios:\).Name
Get-ItemProperty TorritixSmbios:\SystemConfiguration\Nothing");

            // Reading the root yields the drive name, and the missing attribute adds an error
            // without stopping the earlier lines' output.
            Assert.Equal(new[] { "7", "TorritixSmbios" }, Strings(result.Output));
            Assert.Equal(new[] { "TorritixSmbiosPathNotFound" }, ErrorIds(result.Errors));
        }

        [Fact]
        public void SetItemChangesTheValue()
        {
            var result = Run(@"Set-Item TorritixSmbios:\SystemConfiguration\IntegratedNic Disabled; (Get-Item TorritixSmbios:\SystemConfiguration\IntegratedNic).CurrentValue");

            Assert.Empty(result.Errors);
            Assert.Equal("Disabled", Assert.Single(result.Output).ToString());
        }

        [Fact]
        public void GetHelpOnACategoryShowsItsEntryAndFallsBackElsewhere()
        {
            var result = Run(@"(Get-Help Set-Item -Path TorritixSmbios:\Security).Synopsis; (Get-Help Get-Item -Path TorritixSmbios:\SystemConfiguration\AutoOnHour).Synopsis");

            Assert.StartsWith("Changes an attribute in Security.", result.Output[0].ToString());
            // Help for a path with no entry of its own falls back to the cmdlet's syntax text.
            // Trim removes the leading whitespace that this text begins with.
            Assert.StartsWith("Get-Item [-Path]", result.Output[1].ToString().Trim());
        }

        [Fact]
        public void DriveCanBeRemovedAndMadeAgain()
        {
            var result = Run(@"Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 9
Remove-PSDrive TorritixSmbios
(Get-PSDrive -PSProvider TorritixSmbiosProv).Count
New-PSDrive -Name TorritixSmbios -PSProvider TorritixSmbiosProv -Root TorritixSmbios:\ | Out-Null
(Get-Item TorritixSmbios:\SystemConfiguration\AutoOnHour).CurrentValue
New-PSDrive -Name Other -PSProvider TorritixSmbiosProv -Root TorritixSmbios:\");

            // After removal the count is 0. The drive made again reads 7, not the 9 set earlier,
            // so the change was lost along with the drive.
            Assert.Equal(new[] { "0", "7" }, Strings(result.Output));
            // A drive under any other name is refused, and that refusal is the only error in the
            // script.
            Assert.Contains("New drives are not supported.", Assert.Single(result.Errors).ToString());
        }

        [Fact]
        public void SetLocationAndTestPathFollowRelativePaths()
        {
            var result = Run(@"Set-Location TorritixSmbios:\SystemConfiguration
(Get-Item .\AutoOnHour).CurrentValue
(Get-ChildItem ..).Count
Test-Path TorritixSmbios:\Security\AdminPassword
Test-Path TorritixSmbios:\Nowhere\AdminPassword");

            // From SystemConfiguration, .. is the root, and the root has six categories.
            Assert.Equal(new[] { "7", "6", "True", "False" }, Strings(result.Output));

            // Tab completion keys the listed children by their paths, so each needs its own.
            using (System.Management.Automation.PowerShell shell = ImportedShell())
            {
                // Completion is asked with the cursor at the end of the input and no options, in
                // the same shell where the module was imported.
                string[] Complete(string input) => CommandCompletion.CompleteInput(input, input.Length, null, shell)
                    .CompletionMatches.Select(m => m.CompletionText).ToArray();

                // Matches come back with forward slashes and in name order.
                Assert.Equal(new[] { "TorritixSmbios:/SystemConfiguration", "TorritixSmbios:/SystemInformation" }, Complete(@"Get-Item TorritixSmbios:\Sys"));
                Assert.Equal(new[] { "TorritixSmbios:/Security/AdminPassword", "TorritixSmbios:/Security/HddPassword", "TorritixSmbios:/Security/SystemPassword" }, Complete(@"Get-Item TorritixSmbios:\Security\"));
            }
        }

        [Fact]
        public void ReadOnlyAttributeIsRefused()
        {
            AssertRefused(@"Set-Item TorritixSmbios:\SystemInformation\SvcTag ABC1234", "SetItemForReadOnlyError",
                @"(Get-Item TorritixSmbios:\SystemInformation\SvcTag).CurrentValue", "5ZQ8K21");
        }

        [Fact]
        public void ValueOutsideTheEnumerationIsRefused()
        {
            AssertRefused(@"Set-Item TorritixSmbios:\SystemConfiguration\IntegratedNic Sometimes", "InvalidPossibleValue",
                @"(Get-Item TorritixSmbios:\SystemConfiguration\IntegratedNic).CurrentValue", "Enabled");
            // EnabledPxe is in the enumeration but its token is unsupported, and it is refused
            // under the same id as a value that is not in the list at all.
            AssertRefused(@"Set-Item TorritixSmbios:\SystemConfiguration\IntegratedNic EnabledPxe", "InvalidPossibleValue",
                @"(Get-Item TorritixSmbios:\SystemConfiguration\IntegratedNic).CurrentValue", "Enabled");
        }

        [Fact]
        public void IntegerOutsideItsRangeIsRefused()
        {
            const string check = @"(Get-Item TorritixSmbios:\SystemConfiguration\AutoOnHour).CurrentValue";
            AssertRefused(@"Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 24", "NumberNotInRange", check, "7");
            // A negative number fails parsing before any range check, so its id differs from the
            // one for 24.
            AssertRefused(@"Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour -1", "NotValidNumber", check, "7");
            // Since 23 is accepted and 24 refused, the upper bound 23 is inclusive.
            Assert.Equal("23", Run(@"Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 23; " + check).Output.Single().ToString());
        }

        [Fact]
        public void StringOverItsLengthIsRefused()
        {
            const string check = @"(Get-Item TorritixSmbios:\SystemInformation\Asset).CurrentValue";
            AssertRefused(@"Set-Item TorritixSmbios:\SystemInformation\Asset ('x' * 65)", "StringLengthNotInRange", check, "LAB-0042");
            // 65 characters are refused and 64 accepted, so the limit is exactly 64.
            Assert.Equal(new string('x', 64), Run(@"Set-Item TorritixSmbios:\SystemInformation\Asset ('x' * 64); " + check).Output.Single().ToString());
        }

        [Fact]
        public void SetPasswordGuardsEveryChange()
        {
            var result = Run(@"Set-Item TorritixSmbios:\Security\AdminPassword 's3cret!'
$check = { (Get-Item TorritixSmbios:\SystemConfiguration\AutoOnHour).CurrentValue }
Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 5; & $check
Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 5 -Password wrong; & $check
Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 5 -Password 's3cret!'; & $check
Set-Item TorritixSmbios:\SystemConfiguration\AutoOnHour 6 -PasswordSecure (ConvertTo-SecureString 's3cret!' -AsPlainText -Force); & $check");

            // With no password given, the change is refused before any write. A wrong password
            // reaches the wrapper, whose authentication failure shows as SMBIOSWriteFailed. Plain
            // and secure-string passwords are both accepted. Setting the admin password itself
            // needed no guard, because none was set yet.
            Assert.Equal(new[] { "7", "7", "5", "6" }, Strings(result.Output));
            Assert.Equal(
                new[] { "PasswordSetButNotProvided", "SMBIOSWriteFailed" },
                ErrorIds(result.Errors));

            // The HDD password has its own length rule, protects the disk, and guards its own change.
            var hdd = Run(@"$path = 'TorritixSmbios:\Security\HddPassword'
$check = { (Get-Item TorritixSmbios:\SystemInformation\HddInfo).CurrentValue.PwdProtected }
Set-Item $path ('y' * 40); Set-Item $path ''; & $check
Set-Item $path Disk1234; & $check
Set-Item $path Disk5678
Set-Item $path Disk5678 -Password wrong
Set-Item $path Disk5678 -Password Disk1234
Set-Item $path Disk9999 -Password Disk5678");

            // 40 characters and the empty string both break the 1–32 length rule, so the disk
            // stays unprotected until Disk1234 is set.
            Assert.Equal(new[] { "No", "Yes" }, Strings(hdd.Output));
            // Disk5678 without a password and with a wrong one both fail. It then succeeds with
            // Disk1234, and Disk9999 succeeds with Disk5678, so each change is guarded by the
            // previous disk password.
            Assert.Equal(
                new[] { "NewPasswordNotInRange", "NewPasswordNotInRange", "PasswordSetButNotProvided", "SMBIOSWriteFailed" },
                ErrorIds(hdd.Errors));
            Assert.Equal("HDD Password must contain minimum 1, and maximum 32 characters.", hdd.Errors[0].ErrorDetails.Message);
            // This message matches the wrapper's wrong-old-disk-password result, not the general
            // wrong-password one.
            Assert.Equal("Old password is not correct.", hdd.Errors[3].ErrorDetails.Message);
        }

        [Fact]
        public void BootSequenceIsSetAndReadBackInTheNewOrder()
        {
            var result = Run(@"$check = { (Get-Item TorritixSmbios:\BootSequence\BootSequence).CurrentValue.DeviceNumber -join ',' }
Set-Item TorritixSmbios:\BootSequence\BootSequence '3,1,2'; & $check
Set-Item TorritixSmbios:\BootSequence\BootSequence 'usb,hdd,nic'; & $check
Set-Item TorritixSmbios:\BootSequence\BootSequence 'usb,usb'; & $check
Set-Item TorritixSmbios:\BootSequence\BootSequence '9'; & $check");

            // The short forms usb, hdd and nic map to devices 2, 1 and 3. The duplicate list and
            // the unknown number 9 are both refused, so the order stays 2,1,3.
            Assert.Equal(new[] { "3,1,2", "2,1,3", "2,1,3", "2,1,3" }, Strings(result.Output));
            Assert.Equal(
                new[] { "InCorrectBootOrder", "MetaDataError" },
                ErrorIds(result.Errors));
        }

        [Fact]
        public void PeakShiftTimesMustBeInOrder()
        {
            var result = Run(@"$path = 'TorritixSmbios:\PowerManagement\PeakShiftDayConfiguration'
Set-Item $path Monday -StartTime 16:00 -EndTime 15:00 -ChargeStartTime 20:00
Set-Item $path Monday -StartTime 14:00 -EndTime 17:00 -ChargeStartTime 21:00
(Get-Item $path).CurrentValue | Where-Object Day -eq Monday | ForEach-Object { $_.StartTime, $_.EndTime, $_.ChargeStartTime -join ' ' }");

            Assert.Equal(new[] { "InvalidPeakShiftTimes" }, ErrorIds(result.Errors));
            // An end time before the start time is refused without changing the day, and the valid
            // times are then read back as that day's row.
            Assert.Equal("14:00 17:00 21:00", Assert.Single(result.Output).ToString());
        }

        [Fact]
        public void ServiceCodeAndDateAreDecoded()
        {
            var result = Run(@"(Get-Item TorritixSmbios:\SystemInformation\ExpressServiceCode).CurrentValue; (Get-Item TorritixSmbios:\SystemInformation\ManufactureDate).CurrentValue");

            Assert.Equal(new[] { "13044297097", "03/14/2025" }, Strings(result.Output));
        }

        [Fact]
        public void UnknownPathsGiveErrors()
        {
            var result = Run(@"Get-Item TorritixSmbios:\SystemConfiguration\Nothing; Get-Item TorritixSmbios:\Nowhere");

            // An unknown attribute in a known category gets the provider's own id. An unknown
            // category gets PowerShell's generic PathNotFound.
            Assert.Equal(
                new[] { "TorritixSmbiosPathNotFound", "PathNotFound" },
                ErrorIds(result.Errors));
            Assert.Empty(result.Output);
        }
    }
}
