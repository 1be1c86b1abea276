// Stand-in for Unity's SystemInfo: a device id stable on this machine, a model and the OS.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
    public static class SystemInfo {
        static string uniqueId;

        // SHA-1 of the machine and user names, in lowercase hex.
        public static string deviceUniqueIdentifier {
            get {
                if (uniqueId == null) {
                    using (SHA1 sha = SHA1.Create()) {
                        byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName));
                        uniqueId = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                    }
                }
                return uniqueId;
            }
        }

        public static string deviceModel { get { return "Stand-in device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }
}
