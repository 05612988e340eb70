/*
 * Licensing helpers: Base64 text round-tripping of objects through binary serialization, reading
 * one hardware identifier each for CPU, baseboard, physical disk and BIOS from WMI, and UTF-8 hex
 * encoding. ParseRegisterCode splits a registration code into license type, product type and
 * machine code by reading only its last 36 characters. It writes the results into a
 * caller-supplied RegisterCodeBase. The hardware readers return null when WMI yields no instance.
 */
using System;
using System.Text;
using System.Management;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common
{
    public enum ProductType : int
    {
        PdfQuavalior = 0, //1号产品
    }

    public enum LicenseType : int
    {
        LicenseNone = 0,                //未授权，试用版
        LicenseTrial = 1,               //限时试用授权
        LicenseOfficial = 2,            //正式期限授权
        LicenseByPerMonth = 3,          //按月授权
        LicenseByPerYear = 4,           //按年授权
        LicenseOem = 5,                 //OEM授权
    }

    class LicenseUtil
    {
        /// <summary>
        /// Binary-serializes obj into memory and returns the bytes as Base64; Serialize throws if
        /// the object's type is not serializable.
        /// </summary>
        public static String SerializeObjToStr(object obj)
        {
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binForm = new BinaryFormatter();
            binForm.Serialize(memStream, obj);
            String objBase64 = Convert.ToBase64String(memStream.ToArray());
            return objBase64;
        }

        /// <summary>
        /// Inverse of SerializeObjToStr; malformed Base64 makes FromBase64String throw
        /// FormatException, and the caller must cast the returned object.
        /// </summary>
        public static Object DeserializeStrToObj(String serializeStr)
        {
            byte[] bytes = Convert.FromBase64String(serializeStr);
            MemoryStream stream = new MemoryStream(bytes);
            BinaryFormatter binForm = new BinaryFormatter();
            object obj = binForm.Deserialize(stream);
            return obj;
        }
        /// <summary>
        /// Returns ProcessorId of the first Win32_Processor instance only, since the loop breaks
        /// after one; other processors are ignored.
        /// </summary>
        public static String GetCpuID()
        {
            ManagementClass cimobject = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = cimobject.GetInstances();


            String cpuId = null;

            foreach (ManagementObject mo in moc)
            {
                cpuId = mo.Properties["ProcessorId"].Value.ToString();
                break;
            }
            return cpuId;

        }

        /// <summary>
        /// Same first-instance pattern as GetCpuID, reading Win32_BaseBoard.SerialNumber into the
        /// local.
        /// </summary>
        public static String GetBoardID()
        {
            ManagementClass cimobject = new ManagementClass("Win32_BaseBoard");
            ManagementObjectCollection moc = cimobject.GetInstances();


            String cpuId = null;

            foreach (ManagementObject mo in moc)
            {
                cpuId = mo.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return cpuId;
        }

        /// <summary>
        /// Same pattern on Win32_PhysicalMedia, so only the first reported medium's serial is
        /// returned.
        /// </summary>
        public static String GetDiskID()
        {
            ManagementClass cimobject = new ManagementClass("Win32_PhysicalMedia");
            ManagementObjectCollection moc = cimobject.GetInstances();


            String cpuId = null;

            foreach (ManagementObject mo in moc)
            {
                cpuId = mo.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return cpuId;

        }

        public static String GetBIOSID()
        {
            ManagementClass cimobject = new ManagementClass("Win32_BIOS");
            ManagementObjectCollection moc = cimobject.GetInstances();


            String cpuId = null;

            foreach (ManagementObject mo in moc)
            {
                cpuId = mo.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return cpuId;

        }

        //对字符进行hex编码
        public static string ConvertStringToHex(String input)
        {
            // Each UTF-8 byte becomes two uppercase hex digits, so "Ab" (bytes 0x41, 0x62) gives
            // "4162" and the output is twice the byte count.
            byte[] inputBt = Encoding.UTF8.GetBytes(input);
            StringBuilder sb = new StringBuilder(inputBt.Length * 2);
            byte curByte;
            foreach (byte b in inputBt)
            {
                curByte = b;
                sb.AppendFormat("{0:X2}", curByte);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reverse of ConvertStringToHex, reading two digits per byte. An odd-length input makes
        /// the last Substring(i, 2) throw ArgumentOutOfRangeException.
        /// </summary>
        public static string ConvertHexToString(String hexInput)
        {
            int numberChars = hexInput.Length;
            byte[] bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexInput.Substring(i, 2), 16);
            }

            return Encoding.UTF8.GetString(bytes);
        }

        public static bool ParseRegisterCode(String registerCode, ref RegisterCodeBase registerCodeBase)
        {
            // Assigned before the length check, so it is set even when parsing returns false.
            registerCodeBase._magic_string = "dravovex";
            // Fewer than 36 characters cannot hold the 32-character machine code plus the two
            // 2-digit fields.
            if (registerCode.Length < 36)
            {
                return false;
            }

            try
            {
                //先解析授权方式
                String strLicenseType = registerCode.Substring(registerCode.Length - 2, 2);
                // The last two characters are the license type and the two before them the product
                // type. A code ending in "0004" gives product 0 (PdfQuavalior) and license 4
                // (LicenseByPerYear). Non-digit text makes Int32.Parse throw, which is caught
                // below. Parsed numbers are cast without a range check.
                registerCodeBase._license_tpye = (LicenseType)(Int32.Parse(strLicenseType));
                //再解析产品类型
                string strProductType = registerCode.Substring(registerCode.Length - 4, 2);
                registerCodeBase._product_typpe = (ProductType)(Int32.Parse(strProductType));
                //以此解析出机器码
                string regMachineCode = registerCode.Substring(registerCode.Length - 36, 32);
                registerCodeBase._str_machine_code = regMachineCode;


            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values when false is returned.
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;

        }
    }
}
