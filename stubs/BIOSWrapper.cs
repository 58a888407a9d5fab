/*
 * Stand-in for Dll_CLI.BIOSWrapper, the native bridge between the provider and the machine's
 * firmware (BIOS), which this machine does not have. It is not the firmware: it holds a small
 * device described by Device.xml beside this assembly, namely the ConfigData metadata that
 * GetXMLBuffer hands out and the device's state (tokens, current values, passwords, boot order,
 * day tables, disks, processors). Reads answer from that state and writes change it in memory,
 * so a change lasts as long as the wrapper, that is, as long as the drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dll_CLI
{
    public class BIOSWrapper
    {
        // BIOS interface status codes, as the provider reads them
        private const int SUCCESS = 0;
        private const int FAILURE = 1;
        private const int AUTHENTICATION_ERROR = 12;
        private const int LOAD_ERROR = 101;

        // codes for errors found before the firmware is called
        private const int DSMB_Invalid_Boot_No = 10002;
        private const int DSMB_Inv_Attr_Val = 10004;

        // SMI results for a password that does not match, and for an HDD or admin password given to change a disk's password
        private const int WRONG_PASSWORD = 2;
        private const int WRONG_OLD_HDD_PASSWORD = 3;
        private const int WRONG_ADMIN_PASSWORD_FOR_HDD = 4;

        private XElement device;

        public int Initialize()
        {
            try
            {
                string folder = Path.GetDirectoryName(typeof(BIOSWrapper).Assembly.Location);
                device = XDocument.Load(Path.Combine(folder, "Device.xml")).Root;
                return SUCCESS;
            }
            catch (Exception)
            {
                return LOAD_ERROR;
            }
        }

        public void UnInitialize()
        {
            device = null;
        }

        public int GetXMLBuffer(out string xmlbuffer)
        {
            xmlbuffer = device.Element("ConfigData").ToString();
            return SUCCESS;
        }

        public bool IsTokenSupported(ushort token)
        {
            return device.Elements("Token").Any(t => ParseToken((string)t.Attribute("Id")) == token);
        }

        public void GetMinMaxValue(ushort token, ref uint min, ref uint max)
        {
            XElement t = device.Elements("Token").FirstOrDefault(x => ParseToken((string)x.Attribute("Id")) == token);
            if (t != null && t.Attribute("Min") != null && t.Attribute("Max") != null)
            {
                min = (uint)t.Attribute("Min");
                max = (uint)t.Attribute("Max");
            }
        }

        public ulong GetAssetMaxValue()
        {
            return (ulong)device.Attribute("AssetTagMaxLength");
        }

        public void IsBIOSPlatformPLDMCapable(out bool capable)
        {
            capable = (bool)device.Attribute("PldmCapable");
        }

        public void IsPlatformUefiCapable(out bool capable)
        {
            capable = (bool)device.Attribute("UefiCapable");
        }

        public void GetChassisType(ref int chassisType)
        {
            chassisType = (int)device.Attribute("ChassisType");
        }

        public void GetAdminPwdLengthRange(out uint min, out uint max)
        {
            min = (uint)device.Attribute("AdminPwdMinLength");
            max = (uint)device.Attribute("AdminPwdMaxLength");
        }

        public void GetUserPwdLengthRange(out uint min, out uint max)
        {
            min = (uint)device.Attribute("UserPwdMinLength");
            max = (uint)device.Attribute("UserPwdMaxLength");
        }

        public void GetHasAdminLockedHDD(ref bool locked)
        {
            locked = (bool)device.Attribute("AdminLockedHdd");
        }

        /// <summary>
        /// Bit 0: system (user) password, bit 1: admin password, bit 2: a disk password.
        /// </summary>
        public void IsBIOSPasswordSet(out uint passwordType)
        {
            passwordType = 0;
            if (device.Attribute("SystemPassword") != null) passwordType |= 1;
            if (device.Attribute("AdminPassword") != null) passwordType |= 2;
            if (Table("HddInfo").Any(r => (string)r.Attribute("PwdProtected") == "Yes")) passwordType |= 4;
        }

        /// <summary>
        /// An enumeration reports the display value of its setting; other kinds report the value as held.
        /// </summary>
        public int GetCurrentValue(string category, string name, out string value)
        {
            XElement held = HeldValue(name);
            string internalValue = held == null ? string.Empty : held.Value;
            XElement choice = Choices(name).FirstOrDefault(c => (string)c.Element("Value") == internalValue);
            value = choice == null ? internalValue : (string)choice.Element("DisplayValue");

            return held == null ? FAILURE : SUCCESS;
        }

        /// <summary>
        /// The attribute's display name, its current value and the internal values whose tokens the device has.
        /// </summary>
        public int GetAttributeDetails(string name, uint type, out string displayName, out string currentValue,
            out string normalizedValue, out List<string> possibleValues)
        {
            XElement item = ConfigItem(name);
            XElement held = HeldValue(name);
            displayName = item == null ? null : (string)item.Element("DisplayName");
            currentValue = normalizedValue = held == null ? null : held.Value;
            possibleValues = Choices(name).Where(IsChoiceSupported).Select(c => (string)c.Element("Value")).ToList();
            return item == null || held == null ? FAILURE : SUCCESS;
        }

        /// <summary>
        /// Changes a password, a day of a day table, or a held value. The password in extrparams must be
        /// the one that guards the change whenever a password is set.
        /// </summary>
        public void SetCurrentValue(string category, string name, string value, List<KeyValuePair<string, string>> extrparams,
            ref int response, ref int result)
        {
            if (!Authorize(name, extrparams, ref response, ref result))
            {
                return;
            }

            string key = Key(name);
            if (key == "adminpassword" || key == "systempassword")
            {
                device.SetAttributeValue(key == "adminpassword" ? "AdminPassword" : "SystemPassword",
                    value.Length == 0 ? null : value);
                return;
            }

            if (key == "hddpassword")
            {
                device.SetAttributeValue("HddPassword", value.Length == 0 ? null : value);
                foreach (XElement disk in Table("HddInfo"))
                {
                    disk.SetAttributeValue("PwdProtected", value.Length == 0 ? "No" : "Yes");
                }

                return;
            }

            List<XElement> rows = Table(name).ToList();
            if (rows.Count > 0)
            {
                XElement day = rows.FirstOrDefault(r => string.Equals((string)r.Attributes().First(), value, StringComparison.OrdinalIgnoreCase));
                if (day == null)
                {
                    result = DSMB_Inv_Attr_Val;
                    return;
                }

                foreach (KeyValuePair<string, string> param in extrparams)
                {
                    if (day.Attribute(param.Key) != null && !string.IsNullOrEmpty(param.Value))
                    {
                        day.SetAttributeValue(param.Key, param.Value);
                    }
                }

                return;
            }

            List<XElement> choices = Choices(name).ToList();
            if (choices.Count > 0)
            {
                XElement choice = choices.FirstOrDefault(c =>
                    string.Equals((string)c.Element("Value"), value, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals((string)c.Element("DisplayValue"), value, StringComparison.OrdinalIgnoreCase));
                if (choice == null || !IsChoiceSupported(choice))
                {
                    result = DSMB_Inv_Attr_Val;
                    return;
                }

                value = (string)choice.Element("Value");
            }

            XElement held = HeldValue(name);
            if (held == null)
            {
                held = new XElement("Value", new XAttribute("Name", CanonicalName(name)));
                device.Add(held);
            }

            held.Value = value;
        }

        /// <summary>
        /// Entries are "name\tactive\tdevice number\tshort form", in boot order.
        /// </summary>
        public void GetBootOrder(string category, string name, List<string> bootentries)
        {
            foreach (XElement d in device.Element("BootSequence").Elements("BootDevice"))
            {
                bootentries.Add(string.Join("\t", d.Value, (string)d.Attribute("Active"), (string)d.Attribute("Number"), (string)d.Attribute("ShortForm")));
            }
        }

        public bool IsValidShortForm(string shortform)
        {
            return ((string)device.Element("BootSequence").Attribute("ShortForms")).Split(' ').Contains(shortform);
        }

        public ushort MapBootItemToIndex(string shortform)
        {
            XElement d = device.Element("BootSequence").Elements("BootDevice").FirstOrDefault(x => (string)x.Attribute("ShortForm") == shortform);
            return d == null ? (ushort)0xFFFF : (ushort)(int)d.Attribute("Number");
        }

        /// <summary>
        /// The given devices come first, in the given order; the others follow in their old order.
        /// </summary>
        public void SetBootOrder(string category, string name, List<ushort> order, List<KeyValuePair<string, string>> extrparams,
            ref int response, ref int result)
        {
            if (!Authorize(name, extrparams, ref response, ref result))
            {
                return;
            }

            XElement sequence = device.Element("BootSequence");
            List<XElement> devices = sequence.Elements("BootDevice").ToList();
            if (order.Any(n => !devices.Any(d => (int)d.Attribute("Number") == n)))
            {
                result = DSMB_Invalid_Boot_No;
                return;
            }

            sequence.Elements("BootDevice").Remove();
            sequence.Add(devices.OrderBy(d => order.Contains((ushort)(int)d.Attribute("Number")) ? order.IndexOf((ushort)(int)d.Attribute("Number")) : order.Count));
        }

        /// <summary>
        /// The rows of a day or disk table, each field as a name/value pair, row after row.
        /// </summary>
        public void GetNameValues(string category, string name, List<KeyValuePair<string, string>> namevalues)
        {
            foreach (XElement row in Table(name))
            {
                namevalues.AddRange(Pairs(row));
            }
        }

        public void GetHDDHandles(List<KeyValuePair<uint, string>> handles)
        {
            foreach (XElement row in Table("HddInfo"))
            {
                handles.Add(new KeyValuePair<uint, string>((uint)row.Attribute("Handle"), (string)row.Attribute("HDDName")));
            }
        }

        public void GetProcessorCount(ref uint count)
        {
            count = (uint)device.Elements("Processor").Count();
        }

        public void GetProcessorValues(int processor, List<KeyValuePair<string, string>> values)
        {
            values.AddRange(Pairs(device.Elements("Processor").ElementAt(processor)));
        }

        public void GetBatteryCount(ref uint count)
        {
            count = (uint)device.Elements("Battery").Count();
        }

        /// <summary>
        /// Batteries are numbered from 1; a number with no battery gives no values.
        /// </summary>
        public void GetBatteryInformation(int battery, List<KeyValuePair<string, string>> values)
        {
            XElement b = device.Elements("Battery").ElementAtOrDefault(battery - 1);
            if (b != null)
            {
                values.AddRange(Pairs(b));
            }
        }

        // Checks the given password against the one that guards the change: the admin password
        // guards everything, the system password guards what the admin password does not, and a
        // protected disk's password guards its own change. A disk locked by the admin also needs
        // the admin password as AdminPassword.
        private bool Authorize(string name, List<KeyValuePair<string, string>> extrparams, ref int response, ref int result)
        {
            string admin = (string)device.Attribute("AdminPassword");
            string system = (string)device.Attribute("SystemPassword");
            string hdd = (string)device.Attribute("HddPassword");
            string key = Key(name);
            bool hddGuarded = key == "hddpassword" && hdd != null;
            string guard = hddGuarded ? hdd : key == "adminpassword" ? admin : key == "systempassword" ? system ?? admin : admin ?? system;
            string given = extrparams.FirstOrDefault(p => p.Key == "Password").Value;

            if (guard != null && guard != given)
            {
                response = AUTHENTICATION_ERROR;
                result = hddGuarded ? WRONG_OLD_HDD_PASSWORD : WRONG_PASSWORD;
                return false;
            }

            if (key == "hddpassword" && (bool)device.Attribute("AdminLockedHdd") && admin != null &&
                admin != extrparams.FirstOrDefault(p => p.Key == "AdminPassword").Value)
            {
                response = AUTHENTICATION_ERROR;
                result = WRONG_ADMIN_PASSWORD_FOR_HDD;
                return false;
            }

            response = SUCCESS;
            result = SUCCESS;
            return true;
        }

        private bool IsChoiceSupported(XElement choice)
        {
            XElement mapping = choice.Element("BiosMapping");
            return mapping == null || IsTokenSupported(ParseToken((string)mapping.Attribute("TokenID")));
        }

        private XElement ConfigItem(string name)
        {
            return device.Element("ConfigData").Descendants("ConfigItem").FirstOrDefault(ci =>
                Key((string)ci.Element("Name")) == Key(name) || Key((string)ci.Element("DisplayName")) == Key(name));
        }

        private string CanonicalName(string name)
        {
            XElement item = ConfigItem(name);
            return item == null ? name : (string)item.Element("Name");
        }

        private XElement HeldValue(string name)
        {
            return device.Elements("Value").FirstOrDefault(v => Key((string)v.Attribute("Name")) == Key(CanonicalName(name)));
        }

        private IEnumerable<XElement> Choices(string name)
        {
            XElement item = ConfigItem(name);
            return item == null ? Enumerable.Empty<XElement>() : item.Elements("ValueStruct");
        }

        private IEnumerable<XElement> Table(string name)
        {
            XElement table = device.Elements("NameValues").FirstOrDefault(t => Key((string)t.Attribute("Name")) == Key(CanonicalName(name)));
            return table == null ? Enumerable.Empty<XElement>() : table.Elements("Row");
        }

        private static IEnumerable<KeyValuePair<string, string>> Pairs(XElement element)
        {
            return element.Attributes().Select(a => new KeyValuePair<string, string>(a.Name.LocalName, a.Value));
        }

        private static ushort ParseToken(string token)
        {
            return Convert.ToUInt16(token, 16);
        }

        private static string Key(string name)
        {
            return (name ?? string.Empty).Replace(" ", string.Empty).ToLowerInvariant();
        }
    }
}
