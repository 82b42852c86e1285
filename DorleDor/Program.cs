using System;
using System.Windows.Forms;

namespace DorleDor
{
    static class Program
    {
        /// <summary>
        /// Sin argumentos abre el monitor (MDIPpal). /importarlb: importacion desatendida de la lista
        /// blanca (tarea programada); /importarlbarch: importacion desde FTP o archivo; /clientes:
        /// subida de los clientes a las placas.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            switch (args.Length > 0 ? args[0].ToLower() : "")
            {
                case "/importarlb": Application.Run(new frmImportarLB(true)); break;
                case "/importarlbarch": Application.Run(new frmImportarLB_Arch(false)); break;
                case "/clientes": Application.Run(new frmClientes()); break;
                default: Application.Run(new MDIPpal()); break;
            }
        }
    }
}
