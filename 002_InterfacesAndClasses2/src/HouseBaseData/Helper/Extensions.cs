using System.Globalization;

namespace HouseBaseData.Helper.Extensions
{
    /// <summary>
    /// Checks on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// True for a dotted IPv4 address of four decimal parts 0..255, such as "192.168.1.10".
        /// Null, short forms ("10.1") and leading zeros ("010", read as octal by IPAddress.Parse)
        /// are not valid.
        /// </summary>
        public static bool IpV4IsValid(this string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return false;
            }

            var parts = ipAddress.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }

            foreach (var part in parts)
            {
                byte value;
                if (part.Length > 1 && part[0] == '0')
                {
                    return false;
                }
                if (!byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
