using System;
using System.Configuration;
using System.Windows.Forms;

namespace DorleDor
{
    /// <summary>
    /// Cambia la fecha del evento (FechaEvento) en el archivo de configuracion.
    /// </summary>
    public class frmConfigApp : Form
    {
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        private DateTimePicker dtpFechaEvento = new DateTimePicker { Left = 15, Top = 15, Width = 220, Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm" };
        private Button btnGuardar = new Button { Left = 245, Top = 14, Width = 90, Text = "Guardar" };

        public frmConfigApp()
        {
            Text = "Fecha del Evento";
            Width = 370;
            Height = 100;
            StartPosition = FormStartPosition.CenterParent;
            // The key must already exist, since the indexer returns null for a missing one, and
            // its text must parse under the current culture.
            dtpFechaEvento.Value = Convert.ToDateTime(config.AppSettings.Settings["FechaEvento"].Value);
            btnGuardar.Click += btnGuardar_Click;
            Controls.Add(dtpFechaEvento);
            Controls.Add(btnGuardar);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // In the format, "/" becomes the culture's date separator, so the text parses back
            // under the same culture. Save writes only modified settings.
            config.AppSettings.Settings["FechaEvento"].Value = dtpFechaEvento.Value.ToString("dd/MM/yyyy HH:mm");
            config.Save(ConfigurationSaveMode.Modified);
            Close();
        }
    }
}
