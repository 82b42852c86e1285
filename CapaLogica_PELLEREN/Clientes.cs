using System.Data;

namespace CapaLogica_PELLEREN
{
    public class Clientes
    {
        /// <summary>
        /// Clientes desde SQL Server: columna 1 = Razon_Social, columna 3 = Credencial_Nro
        /// </summary>
        public DataTable TraerTodo()
        {
            return new CleverSCA().TraerClientes();
        }
    }
}
