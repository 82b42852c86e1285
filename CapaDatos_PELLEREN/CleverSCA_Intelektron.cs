using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using CapaEntidades_PELLEREN;

namespace CapaDatos_PELLEREN
{
    /// <summary>
    /// Llamadas de las placas Intelektron de esta PC, de la lista blanca y de la validacion externa
    /// de socios. Mismo formato POST que el resto de CleverSCA: token, db, la clave del endpoint en
    /// "1" y "data" en JSON; la respuesta es {"data":...,"status":...,"message":...}.
    /// </summary>
    public partial class CleverSCA
    {
        /// <summary>
        /// Envia el POST y devuelve el texto de "data" cuando el status es 200; si no, lanza una
        /// excepcion con el mensaje del servidor.
        /// </summary>
        private string EnviarPOST(string pEndpoint, string pData, ConfiguracionesApp pObjConfigApp, string pMetodo)
        {
            WebClient client = new WebClient();
            NameValueCollection parametros = new NameValueCollection();
            parametros["token"] = pObjConfigApp.TokenAPI;
            parametros[pEndpoint] = "1";//Identificador del endpoint
            parametros["db"] = pObjConfigApp.BaseDatos;
            parametros["data"] = pData;

            try
            {
                string responseString = Encoding.UTF8.GetString(client.UploadValues(pObjConfigApp.ServidorPOST, "POST", parametros)).Trim();
                var respuesta = JsonConvert.DeserializeAnonymousType(responseString, new { status = 0, message = "" });
                if (respuesta.status != 200)
                {
                    throw new Exception("Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                }
                //Quita el {"data": del principio, igual que las demas llamadas
                return responseString.Remove(0, 8);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: " + pMetodo + ". Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Lista que viene en "data": se corta en el primer ']' como en las demas llamadas.
        /// </summary>
        private List<T> EnviarPOSTLista<T>(string pEndpoint, string pData, ConfiguracionesApp pObjConfigApp, string pMetodo)
        {
            string responseString = EnviarPOST(pEndpoint, pData, pObjConfigApp, pMetodo);
            return JsonConvert.DeserializeObject<List<T>>(responseString.Split(']')[0] + "]");
        }

        /// <summary>
        /// Accesos que controla esta PC, identificada en el servidor por ServidorIP
        /// </summary>
        public List<CD_Accesos> TraerAccesosIntelektronPOST(ConfiguracionesApp pObjConfigApp)
        {
            return EnviarPOSTLista<CD_Accesos>("CP_SCA_Accesos_Intelektron", @"{""pIPServidor"":""" + ValorJson(pObjConfigApp.ServidorIP) + @"""}", pObjConfigApp, "TraerAccesosIntelektronPOST");
        }

        /// <summary>
        /// Controladores que maneja esta PC, cada uno con sus lectores conectados
        /// </summary>
        public List<CD_Controladores> TraerControladoresIntelektronPOST(ConfiguracionesApp pObjConfigApp)
        {
            string data = @"{""pIPServidor"":""" + ValorJson(pObjConfigApp.ServidorIP) + @"""}";
            List<CD_Controladores> cRetorno = EnviarPOSTLista<CD_Controladores>("CP_SCA_Controladores_Intelektron", data, pObjConfigApp, "TraerControladoresIntelektronPOST");
            List<CD_Controladores_Lectores> lectores = EnviarPOSTLista<CD_Controladores_Lectores>("CP_SCA_Controladores_Lectores", data, pObjConfigApp, "TraerControladoresIntelektronPOST");
            foreach (CD_Controladores controlador in cRetorno)
            {
                controlador.Lista_Lectores_Conectados = lectores.Where(x => x.Id_Controlador == controlador.Id_Controlador).ToList();
            }
            return cRetorno;
        }

        /// <summary>
        /// Lista blanca de los accesos indicados, separados por coma (ej: "3,7")
        /// </summary>
        public List<ListasBlancas> TraerListasBlancasPOST(ConfiguracionesApp pObjConfigApp, string pListado_Id_Accesos)
        {
            return EnviarPOSTLista<ListasBlancas>("CP_SCA_Listas_Blancas", @"{""pListado_Id_Accesos"":""" + ValorJson(pListado_Id_Accesos) + @"""}", pObjConfigApp, "TraerListasBlancasPOST");
        }

        /// <summary>
        /// Validacion externa del socio: true si puede pasar. La respuesta es {"data":{"habilitado":1},...}
        /// </summary>
        public bool API_Welvilor_Validar_SocioPOST(int pId_Cliente, ConfiguracionesApp pObjConfigApp)
        {
            string responseString = EnviarPOST("API_Welvilor_Validar_Socio", @"{""pId_Cliente"":""" + pId_Cliente.ToString() + @"""}", pObjConfigApp, "API_Welvilor_Validar_SocioPOST");
            return JsonConvert.DeserializeAnonymousType(responseString.Split(',')[0], new { habilitado = 0 }).habilitado == 1;
        }

        /// <summary>
        /// Clientes activos con su credencial, teniendo como ambito de ejecucion la BD
        /// </summary>
        public DataTable TraerClientes()
        {
            DataTable dtRetorno = new DataTable();
            string sSQL = @"SELECT Id_Cliente, Razon_Social, Doc_Nro, Credencial_Nro FROM Clientes WHERE Activo = @pActivo ORDER BY Razon_Social";

            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(sSQL, cn);
            cmd.Parameters.AddWithValue("@pActivo", 1);

            try
            {
                cn.Open();
                dtRetorno.Load(cmd.ExecuteReader());
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: TraerClientes. Detalle: " + ex.Message);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
            return dtRetorno;
        }

        /// <summary>
        /// true si se puede abrir una conexion con Conexion.strConexion
        /// </summary>
        public bool ProbarConexion()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(Conexion.strConexion))
                {
                    cn.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
