using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace DorleDor
{
    /// <summary>
    /// Clave del modo administrador: se compara su SHA-256 con el hash guardado en AdminClaveHash.
    /// </summary>
    public static class AdminAuth
    {
        public static bool Verify(string pClave)
        {
            string hashGuardado = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["AdminClaveHash"]?.Value;
            using (SHA256 sha = SHA256.Create())
            {
                string hash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(pClave))).Replace("-", "");
                return hashGuardado != null && string.Equals(hash, hashGuardado, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
