using System.Configuration;

namespace DorleDor
{
    /// <summary>
    /// Protege y desprotege secciones del archivo de configuracion con el proveedor de DPAPI.
    /// </summary>
    public static class ConfigSecurity
    {
        private const string Proveedor = "DataProtectionConfigurationProvider";

        public static void Protect(Configuration pConfig, string pSeccion)
        {
            SectionInformation info = pConfig.GetSection(pSeccion).SectionInformation;
            if (!info.IsProtected)
            {
                info.ProtectSection(Proveedor);
                info.ForceSave = true;
                pConfig.Save(ConfigurationSaveMode.Full);
            }
        }

        public static void Unprotect(Configuration pConfig, string pSeccion)
        {
            SectionInformation info = pConfig.GetSection(pSeccion).SectionInformation;
            if (info.IsProtected)
            {
                info.UnprotectSection();
                info.ForceSave = true;
                pConfig.Save(ConfigurationSaveMode.Full);
            }
        }

        /// <summary>
        /// Guarda junto al archivo de configuracion una copia con las secciones en texto plano
        /// (DorleDor.exe.config.plano); el archivo original sigue protegido.
        /// </summary>
        public static void ExportPlainCopy()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.SectionInformation.UnprotectSection();
            config.ConnectionStrings.SectionInformation.UnprotectSection();
            config.SaveAs(config.FilePath + ".plano", ConfigurationSaveMode.Full, true);
        }
    }
}
